using UnityEngine;
using UnityEngine.UI;

//##TutorialControlクラス##
//チュートリアルの表示に使用する
//使い方。ヒエラルキービュー、一階層目。パネルを追加。このスクリプトをアタッチ。
//レイアウトはdispkeepdogを参考にしてください
public class TutorialControl : MonoBehaviour
{

	public string tutorialName=string.Empty;

	// Use this for initialization
	void Awake()
	{
		//すでに表示済みの場合
		if(PlayerPrefs.HasKey(Const.prefTurorial+tutorialName) )
		{
			// Once the tutorial has been seen, the parent panel is hidden.
			transform.parent.gameObject.SetActive (false);
		}
		// Calling close in Awake sets the seen flag on first display, so the tutorial shows only
		// once.
		CloseTurorial ();
	}

	void Start()
	{
		GetComponent<CloseParent>().SetCloseEvent(()=>
			{

				CloseTurorial();

			});
	}

	// Update is called once per frame
	void Update()
	{

	}

	//チュートリアルを閉じるイベント
	public void CloseTurorial()
	{

		//初回フラグを立てる
		PlayerPrefs.SetInt (Const.prefTurorial + tutorialName, 1);

	}


}
