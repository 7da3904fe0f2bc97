/// <summary>
/// The game's fixed data and its PlayerPrefs keys.
/// </summary>
public static class Const {

	//ショップアイテムの持ち主
	public const string shopItemKey = "shop";

	//PlayerPrefsのキー
	public const string prefKeepDogs = "KeepDogs";
	/// <summary>
	/// Saved data is found only by these exact strings, so changing one leaves anything already
	/// stored under the old key unread.
	/// </summary>
	public const string prefOwnItems = "OwnItems";
	public const string prefOwnShopItems = "OwnShopItems";
	public const string prefOwnBackGrounds = "OwnBackGrounds";
	/// <summary>
	/// GameMaster.PlusScore writes the whole DogTapCount here as JSON after every tap. It adds an
	/// entry at 0 taps the first time a dog is tapped.
	/// </summary>
	public const string prefDogTapCount = "DogTapCount";
	public const string prefItemPoss = "ItemPoss";
	public const string prefHightScoreKey = "HighScore";
	public const string prefPossesionMoney = "PossesionMoney";
	/// <summary>
	/// GameMaster.Finish adds one to the int stored here at the end of each round. It starts from 0
	/// when the key is unset.
	/// </summary>
	public const string prefPlayCount = "PlayCount";
	/// <summary>
	/// The key sits beside prefPlayCount as one more value stored by the game.
	/// </summary>
	public const string prefFeverScore = "FeverScore";
	// Each tutorial appends its own name to this prefix.
	public const string prefTurorial = "Tutorial:";

	// Taps needed for fondness levels 1 to 5; a level is reached above its count.
	public static int[] AttachedMeterTable = new int[] { 10, 30, 60, 100, 150 };

	//犬
	public static Dog[] dogs = new Dog[] {
		new Dog ("1", "ポチ", "げんきいっぱい。\nボールあそびが だいすき。"),
		new Dog ("2", "ハナ", "おっとりさん。\nひなたぼっこが だいすき。"),
		new Dog ("3", "コタロウ", "くいしんぼう。\nおやつの じかんを わすれない。"),
		new Dog ("4", "モモ", "あまえんぼう。\nなでられると すぐ ねちゃう。"),
	};

	//犬ごとのアイテム（ランク1〜3）
	public static Item[] items = new Item[] {
		new Item ("1_1", "テニスボール", "ポチが いつも くわえている ボール。", "1", 1),
		new Item ("1_2", "あかいくびわ", "ポチの おきにいりの くびわ。", "1", 2),
		new Item ("1_3", "きんのメダル", "ポチが かけっこで もらった メダル。", "1", 3),
		new Item ("2_1", "ちいさなクッション", "ハナが ひるねに つかう クッション。", "2", 1),
		new Item ("2_2", "はなかざり", "ハナに よくにあう はなかざり。", "2", 2),
		new Item ("2_3", "ひだまりのもうふ", "ハナの たからものの もうふ。", "2", 3),
		new Item ("3_1", "ほね", "コタロウが かくしていた ほね。", "3", 1),
		new Item ("3_2", "ごはんのおさら", "コタロウ せんようの おさら。", "3", 2),
		new Item ("3_3", "とくせいジャーキー", "コタロウが いちばん すきな おやつ。", "3", 3),
		new Item ("4_1", "リボン", "モモの みみに つける リボン。", "4", 1),
		new Item ("4_2", "ぬいぐるみ", "モモが だいて ねる ぬいぐるみ。", "4", 2),
		new Item ("4_3", "ハートのペンダント", "モモの だいじな ペンダント。", "4", 3),
	};

	//ショップアイテム（なかよしレベルアップ）
	public static ShopItem[] shopItems = new ShopItem[] {
		new ShopItem ("love1", "ポチのおやつ", "3かいの あいだ ポチの なかよしレベルが 3になる。", 100, ShopItem.ITEM_EFFECT.LOVE_LEVEL, "1", 3f, 3),
		new ShopItem ("love2", "ハナのおやつ", "3かいの あいだ ハナの なかよしレベルが 3になる。", 100, ShopItem.ITEM_EFFECT.LOVE_LEVEL, "2", 3f, 3),
		new ShopItem ("love3", "コタロウのおやつ", "3かいの あいだ コタロウの なかよしレベルが 3になる。", 100, ShopItem.ITEM_EFFECT.LOVE_LEVEL, "3", 3f, 3),
		new ShopItem ("love4", "モモのおやつ", "3かいの あいだ モモの なかよしレベルが 3になる。", 100, ShopItem.ITEM_EFFECT.LOVE_LEVEL, "4", 3f, 3),
	};

	//背景
	public static BackGround[] backgroundItems = new BackGround[] {
		new BackGround ("bg1", "こうえん", "みどりの いっぱいな こうえんの はいけい。", 300),
		new BackGround ("bg2", "うみ", "なみの おとが きこえる うみの はいけい。", 500),
	};
}
