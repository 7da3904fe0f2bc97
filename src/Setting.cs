using UnityEngine;

public class Setting : MonoBehaviour
{
	public GameObject SettingPanel;

	// Use this for initialization
	void Awake()
	{
		// The panel starts hidden no matter how it was saved in the scene.
		SettingPanel.SetActive(false);


	}

	/// <summary>
	/// 設定ダイアログを表示する
	/// </summary>
	public void DispSetting()
	{
		SettingPanel.SetActive(true);
	}

	/// <summary>
	/// 設定ダイアログを閉じる
	/// </summary>
	public void CloseSetting()
	{
		SettingPanel.SetActive(false);
	}
}
