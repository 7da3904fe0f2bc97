/*
 * Sets the SDK's service region on the class before activating the assigned SDK object, so the
 * region is already in place when that object's components start up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenSessionM : MonoBehaviour {
    public SessionM sessionM;

    // Use this for initialization
    void Awake() {

        //日本リージョンに設定
        SessionM.SetServiceRegion(ServiceRegion.Japan);

        sessionM.gameObject.SetActive(true);
    }
}
