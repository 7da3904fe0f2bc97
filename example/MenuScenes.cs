/*
 * Builds the collection scene (2) and the shop scene (3). Each builds a button template through
 * Prefab and hands it to a list manager (DogListManager or ShopManager) together with the content
 * rectangle. Each also prepares a hidden panel that the list's buttons open: in the collection,
 * the dog detail and the item popup; in the shop, the purchase panel.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {

	static void Collection () {
		MakeCamera ();
		Common ();
		Transform canvas = MakeCanvas ();
		// DogButton.Click calls SetDog and Disp on its panel. A copy made from this template
		// therefore needs SetDog and SetDetailPanel called before it is clicked.
		GameObject dogButton = Prefab (Btn ("DogButton", null, 0, 0));
		DogButton db = dogButton.AddComponent<DogButton> ();
		db.nameText = Txt ("DogName", dogButton.transform, 0, -100, "");
		On (dogButton, db.Click);
		DogListManager list = Obj ("DogList").AddComponent<DogListManager> ();
		list.dogButton = dogButton;
		// A second template, an image rather than a button, with the "nodog" sprite at 250 by 250.
		list.notGetButton = Prefab (Img ("NoDog", null, 0, 0, 250, 250, "nodog").gameObject);
		list.content = UI ("DogListContent", canvas, 540, 1100, 1000, 1200);
		LoadButton ("BackButton", canvas, 0, 180, 1780);

		//the detail panel: the model shows in world space, the rest on backPanel
		GameObject back = Panel ("DetailBack", canvas, null, false);
		DogDetailPanel dp = Obj ("DogDetail").AddComponent<DogDetailPanel> ();
		// The detail object starts inactive, and its back panel starts hidden as well.
		dp.gameObject.SetActive (false);
		list.dogDetailPanel = dp;
		dp.backPanel = back;
		dp.dNametxt = Txt ("DogNameText", back.transform, 540, 1650, "");
		dp.personarityTxt = Txt ("Personality", back.transform, 540, 1550, "");
		dp.tapCountTxt = Txt ("TapCount", back.transform, 540, 1450, "");
		dp.attachedMeters = new Image[5];
		for (int i = 0; i < dp.attachedMeters.Length; i++) {
			// Five meters sit 180 apart, at x = 180, 360, 540, 720 and 900. That matches the five
			// thresholds in Const.AttachedMeterTable. Each meter's "Mark" child starts hidden.
			dp.attachedMeters [i] = Img ("Meter" + (i + 1), back.transform, 180 + 180 * i, 1350, 160, 40, "meter");
			Img ("Mark" + (i + 1), dp.attachedMeters [i].transform, 180 + 180 * i, 1350, 40, 40, "mark").gameObject.SetActive (false);
		}
		ItemsController items = Obj ("Items", back.transform).AddComponent<ItemsController> ();
		dp.itemsCtrl = items;
		items.itemImageButton = new ItemButton[3];
		for (int i = 0; i < items.itemImageButton.Length; i++) {
			// The three item buttons sit at x = 240, 540 and 840. Each one's ItemIcon child sits
			// at the same point.
			GameObject b = Btn ("ItemButton" + (i + 1), back.transform, 240 + 300 * i, 500, "click");
			ItemButton ib = b.AddComponent<ItemButton> ();
			ib.backImage = b.GetComponent<Image> ();
			ib.itemImage = Img ("ItemIcon" + (i + 1), b.transform, 240 + 300 * i, 500, 200, 200, null);
			On (b, ib.DispDetail);
			items.itemImageButton [i] = ib;
		}
		GameObject close = Btn ("DetailClose", back.transform, 900, 1780);
		// This button carries the same tag as the tutorial's close button below.
		close.tag = "NoTouchControl";
		On (close, dp.Close);
		dp.tutorialPanel = Panel ("DetailTutorial", canvas, "tutorial_detail", false);
		// CloseParent hides the button's parent, which here is the tutorial panel it was built
		// under.
		TutorialClose ("DetailTutorialClose", dp.tutorialPanel, "DogDetail").tag = "NoTouchControl";

		//the item popup; the next tap closes it
		GameObject popup = Img ("ItemDetail", canvas, 540, 960, 800, 900, null).gameObject;
		ItemDetail detail = popup.AddComponent<ItemDetail> ();
		detail.nameTxt = Txt ("ItemName", popup.transform, 540, 1250, "");
		detail.contentTxt = Txt ("ItemContent", popup.transform, 540, 1150, "");
		detail.countTxt = Txt ("ItemCount", popup.transform, 540, 1050, "");
		detail.itemImage = Img ("ItemPicture", popup.transform, 540, 800, 300, 300, null);
		popup.SetActive (false);
		items.itemDetailPanel = popup;
	}

	static void Shop () {
		MakeCamera ();
		Common ();
		Transform canvas = MakeCanvas ();
		// The template's parts are placed relative to its root at (0, 0): the name at (60, 30),
		// the price at (60, -30) and the image at (-100, 0).
		GameObject itemButton = Prefab (Btn ("ShopItemButton", null, 0, 0, "click"));
		ShopItemButton sib = itemButton.AddComponent<ShopItemButton> ();
		sib.nameText = Txt ("ItemName", itemButton.transform, 60, 30, "");
		sib.priceText = Txt ("Price", itemButton.transform, 60, -30, "");
		sib.shopItemImage = Img ("ItemImage", itemButton.transform, -100, 0, 100, 100, null);
		On (itemButton, sib.ClickShopItem);
		ShopManager shop = Obj ("ShopManager").AddComponent<ShopManager> ();
		shop.shopItemButton = itemButton;
		shop.content = UI ("ShopContent", canvas, 540, 1000, 1000, 1400);
		// The money text sits top right, level with the back button at the top left.
		shop.possesionMoneyTxt = Txt ("Money", canvas, 800, 1780, "");
		LoadButton ("BackButton", canvas, 0, 180, 1780);

		//the purchase panel: its Start (on first opening) hides the error dialog
		GameObject panel = Img ("PurchasePanel", canvas, 540, 960, 900, 1000, null).gameObject;
		panel.AddComponent<AudioSource> ();
		PurchaseController pc = panel.AddComponent<PurchaseController> ();
		shop.purchaseCtrl = pc;
		pc.nameText = Txt ("PurchaseName", panel.transform, 540, 1300, "");
		pc.contentText = Txt ("PurchaseContent", panel.transform, 540, 1200, "");
		pc.shopItemImage = Img ("PurchaseImage", panel.transform, 540, 1000, 300, 300, null);
		// The lambdas below capture both clips, and the purchase panel passes each one on.
		AudioClip buy = C ("buy"), cancel = C ("cancel");
		On (Btn ("BuyButton", panel.transform, 360, 700), () => pc.Purchase (buy));
		On (Btn ("PurchaseClose", panel.transform, 720, 700), () => pc.Close (cancel));
		// The error dialog is a child of the purchase panel, so it can show only while the panel
		// is active.
		pc.errorDialog = Img ("ErrorDialog", panel.transform, 540, 960, 800, 400, null).gameObject;
		Txt ("ErrorText", pc.errorDialog.transform, 540, 960, "コインが たりないよ");
		// The panel is hidden only after all its buttons are added. Until it is shown, FindButton
		// cannot find BuyButton or PurchaseClose, because they are not active in the hierarchy.
		panel.SetActive (false);
	}
}
