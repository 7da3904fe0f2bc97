/*
 * Places objects at random positions that do not overlap. ShuffleImage moves one UI element within
 * a canvas, taking the other elements as they are. Shuffle places a whole group in world space
 * within the camera view. Shuffle needs Start to have run first, because it uses the view bounds
 * computed there.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShuffleController : MonoBehaviour {
	float minX, maxX, minY, maxY;
	private float objInterval = 4.5f;
    //真面目モードのフラグ
    private float modeFactor = 1;

	void Start () {
		// These are half-extents in world units. For example, an orthographic size of 10 on a
		// 1920x1080 screen gives a width of about 17.78 and a height of 10.
		float width = Camera.main.orthographicSize * Screen.width / Screen.height;
		float height = Camera.main.orthographicSize;
		minX = -width;
		maxX = width;
		minY = -height;
		maxY = height;
	}

    public bool ShuffleImage(GameObject[] shuffleObjs , GameObject sObj , GameObject canvus) {

        // The spacing is the larger side of the first element, so the array must not be empty.
        var interval = shuffleObjs[0].GetComponent<RectTransform>().sizeDelta.x;

        if (shuffleObjs[0].GetComponent<RectTransform>().sizeDelta.x < shuffleObjs[0].GetComponent<RectTransform>().sizeDelta.y) {
            interval = shuffleObjs[0].GetComponent<RectTransform>().sizeDelta.y;
        }

        objInterval = interval;

		// These locals use the canvas size and hide the camera-based fields of the same names.
		float minX = -1 * (canvus.GetComponent<RectTransform>().sizeDelta.x) / 2.0f;
		float maxX =  1 * (canvus.GetComponent<RectTransform>().sizeDelta.x) / 2.0f;
		float minY = -1 * (canvus.GetComponent<RectTransform>().sizeDelta.y) / 2.0f;
		float maxY =  1 * (canvus.GetComponent<RectTransform>().sizeDelta.y) / 2.0f;

		//10回繰り返すが、距離がとれなかったらfalseを返す
		Vector3 ret;
		int loopCount = 0;
		bool testResult = false;
        var edgePercentage = 0.1f;
		while(true){
			// A 10% margin is kept inside each edge. For a 1000-wide canvas, x is drawn from -450
			// to 450.
			ret = new Vector3(Random.Range(minX * (1-edgePercentage), maxX * (1-edgePercentage) ), Random.Range(minY * ( 1 - edgePercentage) , maxY * (1 - edgePercentage) ), 0);
			bool result = false;
			if (shuffleObjs.Length > 0) {
				foreach (GameObject shuffleObj in shuffleObjs) {

					Vector2 shuffleObjPos = shuffleObj.GetComponent<RectTransform>().localPosition;

					// A candidate is rejected when it falls within the spacing on both axes of any
					// other element's current position. The element being moved is excluded, so
					// its old spot does not block it.
					if ((shuffleObjPos.x + objInterval > ret.x && shuffleObjPos.x - objInterval < ret.x) && (shuffleObjPos.y + objInterval > ret.y && shuffleObjPos.y - objInterval < ret.y) && sObj!=shuffleObj) {

                        result = true;
						break;
					}
				}
			}
			if(!result){
				testResult = true;
				break;
			}
			loopCount++;
			// This allows 10 candidates in total. If all fail, the method returns false and sObj
			// stays where it was.
			if(loopCount>=10) break;
		}
		if (testResult) {
			sObj.GetComponent<RectTransform>().localPosition = ret;
		} else {
			return false;
		}
		return true;
	}

	public bool Shuffle (GameObject[] shuffleObj){

        //以下のオブジェクトがスプライトを使っている場合
        //サイズが狂ってくるので一度コライダを使ってサイズの値をきちんと確定させる
        var previousState = shuffleObj[0].GetComponentInChildren<BoxCollider2D>().enabled;
        // The collider is enabled only while its bounds are read, and its earlier enabled state is
        // restored afterwards.
        shuffleObj[0].GetComponentInChildren<BoxCollider2D>().enabled = true;
        // The larger side of the world bounds.
        float xVal = shuffleObj[0].GetComponentInChildren<BoxCollider2D>().bounds.size.x;
        if(shuffleObj[0].GetComponentInChildren<BoxCollider2D>().bounds.size.x < shuffleObj[0].GetComponentInChildren<BoxCollider2D>().bounds.size.y){
            xVal = shuffleObj[0].GetComponentInChildren<BoxCollider2D>().bounds.size.y;
        }
        shuffleObj[0].GetComponentInChildren<BoxCollider2D>().enabled = previousState;
        // modeFactor scales both this spacing and the margins below.
        objInterval = xVal * modeFactor;
        //上記生成値ここまで

        List<Vector3> shuffleObjPos = new List<Vector3>();

		foreach (GameObject obj in shuffleObj){
			//10000回繰り返すが、重なったらfalseを返す
			Vector3 ret;
            int loopCount = 0;
            bool testResult = false;

			while(true){

				// Margins shrink the view: 2.5 on each side, 5 at the bottom and 7.5 at the top.
				// With the 17.78 by 10 example, x runs from -15.28 to 15.28 and y from -5 to 2.5.
				ret = new Vector3 (Random.Range(minX + 2.5f * modeFactor, maxX - 2.5f * modeFactor), Random.Range(minY + 5f * modeFactor, maxY - 7.5f * modeFactor), 0);

				bool result = false;

				if (shuffleObjPos.Count > 0) {
					foreach (Vector3 pos in shuffleObjPos) {
						// Only positions placed earlier in this same call are checked, not where
						// the objects stood before.
						if ((pos.x + objInterval > ret.x && pos.x - objInterval < ret.x) && (pos.y + objInterval > ret.y && pos.y - objInterval < ret.y)) {
							result = true;
							break;
						}
					}
				}

				if(!result){
					testResult = true;
					shuffleObjPos.Add(ret);
					break;
				}

				loopCount++;

				// Each object gets up to 10000 tries.
				if (loopCount >= 10000) {
					//10000回やってダメなやつチーン
					break;
				}
			}
			if (testResult) {
				obj.transform.localPosition = ret;
			} else {
				// Objects placed before the failing one stay at their new positions.
				return false;
			}
		}
		return true;
	}

}
