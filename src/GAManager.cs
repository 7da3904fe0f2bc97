using UnityEngine;

/// <summary>
/// Sits on the main camera and logs the game's events through the GoogleAnalyticsV3 on its child
/// "GAv3". The child is looked up on each call, so the log works before this Start has run.
/// </summary>
public class GAManager : MonoBehaviour {

	//ゲーム終了時のスコア
	public void GaEventLog (int score){
		LogEvent ("Game", "Finish", "Score", score);
	}

	//犬の取得
	public void GaGetDogLog (string name, int count){
		LogEvent ("Dog", "Get", name, count);
	}

	//アイテムの取得
	public void GaGetItemLog (string name, int count){
		LogEvent ("Item", "Get", name, count);
	}

	//ショップアイテムの購入
	public void GaGetShopItemLog (string name, int count){
		LogEvent ("ShopItem", "Purchase", name, count);
	}

	//背景の購入
	public void GaGetBackGroundLog (string name, int count){
		LogEvent ("BackGround", "Purchase", name, count);
	}

	//リワードポータルを開いた時のバッジ数
	public void GaRakutenLog (int badgeCount){
		LogEvent ("Rakuten", "ShowPortal", "Badge", badgeCount);
	}

	private void LogEvent (string category, string action, string label, long value){
		transform.Find ("GAv3").GetComponent<GoogleAnalyticsV3> ().LogEvent (category, action, label, value);
	}
}
