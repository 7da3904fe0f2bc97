/*
 * Watches the Android back key and app resume events, and uses the scene index and the
 * GameMaster's countdown and finish state to decide what happens. The back key quits from scene 0,
 * is ignored during a running game, and otherwise returns to scene 0. On resume it may show an
 * interstitial ad, gated by two static fields that are shared by every instance and kept across
 * scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainController : MonoBehaviour {

    /// <summary>
    /// When false, the next resume shows no ad and only resets this to true, so each false setting
    /// suppresses exactly one resume.
    /// </summary>
    public static bool insteOK = true;

    /// <summary>
    /// Counts only up to 1: the first qualifying resume raises it from 0 and shows no ad, and every
    /// later qualifying resume shows one.
    /// </summary>
    public static int showCount = 0;

    private void Start() {

    }

    private void Update() {

        //バックキー監視
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {

            // Build index 0 is treated as the top screen, and it is also where the back key
            // returns from any other scene.
            var tran = SceneManager.GetActiveScene().buildIndex;

            //トップ画面の時はアプリを終了さめる
            if (tran == 0) {
                Application.Quit();
                return;
            } else {
                //ゲームシーンの際の挙動（スコアが0になるのを避けるため）
                var gm = FindObjectOfType<GameMaster>();

                // A running game means the countdown has started but Finish has not been reached.
                // In that state the key is ignored so the game is not left part-way through.
                if (gm) {
                    //ゲーム中
                    if (gm.IsStartCountDown() && gm.IsFinished() == false) {
                        return;
                    }
                }
            }

            //バックキーでトップ画面に戻る
            SceneManager.LoadScene(0);

            return;
        }
    }

    //ポーズ時の時の挙動
    void OnApplicationPause(bool pause) {

        //ポーズ解除時
        if (pause == false) {

            //普通にゲームを立ち上げた時と、インステッド表示時のポーズ解除時の挙動を分ける
            if (insteOK) {

                //ゲームシーンの際はインタースティシャル広告を出さない
                var gm = FindObjectOfType<GameMaster>();

                if (gm) {
                    //ゲーム中
                    if (gm.IsStartCountDown() && gm.IsFinished() == false) {
                        return;
                    }
                }

                //初回はインタースティシャル広告を表示しない
                if (showCount == 0) {
                    showCount++;
                    return;
                }

                //インタースティシャル広告を出す
                if (Application.platform == RuntimePlatform.Android) {

                    // Android uses one ad utility, and every other platform uses the other ad
                    // manager. If the component is not in the scene, nothing is shown.
                    var adfurikun = FindObjectOfType<AdfurikunUtility>();

                    if (adfurikun) {
                        adfurikun.showIntersAd(gameObject, 1);
                    }
                }
                else {
                    var admob = FindObjectOfType<GoogleMobileAdManager>();

                    if (admob) {
                        admob.ShowInterstitial();
                    }
                }
            }
            else {
                // No GameMaster or game-state check runs in this branch, so the reset happens even
                // mid-game.
                insteOK = true;
            }
        }
    }
}
