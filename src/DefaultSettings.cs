/*
 * Seeds first-run preferences: it turns music on and applies the stored level to the global
 * listener volume. If no dog is saved as kept, it saves the first dog.
 */
using UnityEngine;

//デフォルトの設定値を入れるクラス
public class DefaultSettings : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		//背景音楽を初回起動時は鳴らす設定にする
		if (!PlayerPrefs.HasKey ("Setting:BGM")) {
			PlayerPrefs.SetFloat ("Setting:BGM", 1f);
		}
		//音量を調整
		AudioListener.volume = PlayerPrefs.GetFloat ("Setting:BGM", 0.5f);

		//飼っている犬が登録されていない場合は最初の犬を持たせる
		if (!PlayerPrefs.HasKey(Const.prefKeepDogs)) {
			// Const.dogs must hold at least one dog.
			InventoryControl.SaveKeepDog(Const.dogs[0]);
		}
	}
}
