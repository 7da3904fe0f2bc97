/*
 * Stores the player's collection in PlayerPrefs as JSON: kept dogs, owned items with counts, shop
 * items with counts and remaining uses, backgrounds, placed item positions and per-dog tap counts.
 * Each getter reads one key, treats a missing or empty value as nothing owned and maps saved ids
 * back to entries of the Const tables. Each save method reads the list, changes it and writes it
 * back whole, storing an empty string when the list is empty. First acquisitions are also reported
 * through the GAManager on the main camera.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Wrapper classes give JsonUtility an object with public fields to serialize, since it cannot take
/// a bare list at top level.
/// </summary>
[System.Serializable]
public class KeepDogs{
	[SerializeField]
	public List<string> dogIds = new List<string>();
}

[System.Serializable]
public class OwnItems{
	[SerializeField]
	public List<ItemAndCount> itemIds = new List<ItemAndCount>();
}

[System.Serializable]
public class ItemAndCount{
	public string itemId;
	public int count;

	public ItemAndCount (string itmId, int c){
		itemId = itmId;
		count = c;
	}
}

[System.Serializable]
public class OwnShopItems{
	[SerializeField]
	public List<ShopItemAndCount> itemIds = new List<ShopItemAndCount>();
}

/// <summary>
/// useCount is the number of uses left on the arranged copy, kept apart from count, the copies
/// still in stock.
/// </summary>
[System.Serializable]
public class ShopItemAndCount:ItemAndCount{
	public int useCount;

	public ShopItemAndCount (string itmId, int c,int u):base(itmId,c){
		useCount = u;
	}
}

[System.Serializable]
public class OwnBackGrounds{
	[SerializeField]
	public List<string> itemIds = new List<string>();
}

[System.Serializable]
public class ItemAndPosList{
	[SerializeField]
	public List<ItemAndPos> itemPoss = new List<ItemAndPos>();
}

[System.Serializable]
public class ItemAndPos{
	public int no;
	public string itemId;
	[SerializeField]
	public Vector2 pos;

	public ItemAndPos(int n, string itmId,Vector2 p){
		no = n;
		itemId = itmId;
		pos = p;
	}
}

[System.Serializable]
public class DogTapCount{
	[SerializeField]
	public List<DogAndTap> dogTaps = new List<DogAndTap>();
}

[System.Serializable]
public class DogAndTap{
	public string dogId;
	public int tap;

	public DogAndTap (string dId, int t){
		dogId = dId;
		tap = t;
	}
}


public class InventoryControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Returns every dog in Const.dogs, in table order, whose id is not in the saved kept list;
	/// with nothing saved that is all dogs.
	/// </summary>
	public static List<Dog> GetNotKeepDogs(){
		List<Dog> keepDogs = new List<Dog>();

		string dogKeys = PlayerPrefs.GetString(Const.prefKeepDogs,string.Empty);
		if (dogKeys != string.Empty) {
			KeepDogs dogIds = JsonUtility.FromJson<KeepDogs> (dogKeys);
			keepDogs = setDogsById (dogIds.dogIds);
		}

		List<Dog> notKeepDogs = new List<Dog>();
		foreach (Dog dog in Const.dogs) {
			int ind = keepDogs.FindIndex (c => c.id == dog.id);
			if (ind < 0) {
				notKeepDogs.Add(dog);
			}
		}
		return notKeepDogs;
	}

	public static List<Dog> GetKeepDogs(){
		List<Dog> keepDogs = new List<Dog>();

		string dogKeys = PlayerPrefs.GetString(Const.prefKeepDogs,string.Empty);
		if (dogKeys != string.Empty) {
			KeepDogs dogIds = JsonUtility.FromJson<KeepDogs> (dogKeys);
			keepDogs = setDogsById (dogIds.dogIds);
		}
		return keepDogs;
	}

	/// <summary>
	/// An id that no longer exists in Const.dogs is skipped.
	/// </summary>
	private static List<Dog> setDogsById(List<string> ids){
		List<Dog> dogs = new List<Dog> ();
		foreach (string dName in ids) {
			dogs.AddRange(System.Array.FindAll<Dog>(Const.dogs, c => c.id == dName));
		}
		return dogs;
	}

	/// <summary>
	/// Appends the dog to the stored list and reports its name with the new number of kept dogs.
	/// </summary>
	public static void SaveKeepDog(Dog dog){
		List<Dog> dogs = GetKeepDogs ();
		dogs.Add (dog);
		SaveKeepDogs (dogs);
		Camera.main.GetComponent<GAManager>().GaGetDogLog(dog.name,dogs.Count);
	}

	private static void SaveKeepDogs(List<Dog> dogs){
		KeepDogs keepDogs = new KeepDogs ();
		foreach (Dog dog in dogs) {
			keepDogs.dogIds.Add (dog.id);
		}
		string dogKeysJson = JsonUtility.ToJson (keepDogs);
		// An empty list is stored as an empty string, which every getter reads as nothing saved.
		if (dogs.Count == 0) {
			dogKeysJson = string.Empty;
		}
		PlayerPrefs.SetString (Const.prefKeepDogs, dogKeysJson);
	}

	/// <summary>
	/// Keys come from Const.items through setItemsById, so ContainsKey matches the same entries
	/// this loop walks.
	/// </summary>
	public static List<Item> GetNotOwnItems(){
		Dictionary<Item ,int> items = new Dictionary<Item, int>();

		string dogKeys = PlayerPrefs.GetString(Const.prefOwnItems,string.Empty);
		if (dogKeys != string.Empty) {
			OwnItems dogIds = JsonUtility.FromJson<OwnItems> (dogKeys);
			items = setItemsById (dogIds.itemIds);
		}

		List<Item> notOwnItems = new List<Item>();
		foreach (Item item in Const.items) {
			if (!items.ContainsKey(item)) {
				notOwnItems.Add(item);
			}
		}
		return notOwnItems;
	}

	public static Dictionary<Item, int> GetOwnItems(){
		Dictionary<Item,int> items = new Dictionary<Item,int>();

		string dogKeys = PlayerPrefs.GetString(Const.prefOwnItems,string.Empty);
		if (dogKeys != string.Empty) {
			OwnItems itemIds = JsonUtility.FromJson<OwnItems> (dogKeys);
			items = setItemsById (itemIds.itemIds);
		}
		return items;
	}

	/// <summary>
	/// Returns the deserialized list, which SaveOwnItem changes in place before writing it back.
	/// </summary>
	public static List<ItemAndCount> GetOwnItemIdsAndCount(){
		List<ItemAndCount> itms = new List<ItemAndCount>();

		string itemsJson = PlayerPrefs.GetString(Const.prefOwnItems,string.Empty);
		if (itemsJson != string.Empty) {
			OwnItems items = JsonUtility.FromJson<OwnItems> (itemsJson);
			itms = items.itemIds;
		}
		return itms;
	}

	/// <summary>
	/// Maps each saved id to its entry in Const.items with its count; each id must appear once,
	/// since Dictionary.Add throws on a repeated key.
	/// </summary>
	private static Dictionary<Item,int> setItemsById(List<ItemAndCount> ids){
		Dictionary<Item,int> items = new Dictionary<Item,int> ();
		foreach (ItemAndCount dName in ids) {
			items.Add(System.Array.Find<Item>(Const.items, c => c.id == dName.itemId),dName.count);
		}
		return items;
	}

	/// <summary>
	/// A known id gets its count raised by one. A new id is added with count 1, and only that case
	/// is reported, with the number of distinct items owned.
	/// </summary>
	public static void SaveOwnItem(Item item){
		List<ItemAndCount> itms = GetOwnItemIdsAndCount ();

		if (itms.FindIndex (c => c.itemId == item.id) >= 0) {
			itms.Find (c => c.itemId == item.id).count++;
			SaveOwnItems (itms);
		} else {
			itms.Add (new ItemAndCount (item.id, 1));
			SaveOwnItems (itms);
			Camera.main.GetComponent<GAManager>().GaGetItemLog(item.name,itms.Count);
		}
	}

	private static void SaveOwnItems(List<ItemAndCount> items){
		OwnItems iid = new OwnItems ();
		iid.itemIds = items;
		string itemsJson = JsonUtility.ToJson (iid);
		if (items.Count == 0) {
			itemsJson = string.Empty;
		}
		PlayerPrefs.SetString (Const.prefOwnItems, itemsJson);
	}
	//ショップアイテムの取得
	public static Dictionary<ShopItem, int> GetOwnShopItems(){
		Dictionary<ShopItem,int> items = new Dictionary<ShopItem,int>();

		string dogKeys = PlayerPrefs.GetString(Const.prefOwnShopItems,string.Empty);
		if (dogKeys != string.Empty) {
			OwnShopItems itemIds = JsonUtility.FromJson<OwnShopItems> (dogKeys);
			items = setShopItemsById (itemIds.itemIds);
		}
		return items;
	}
	//ショップアイテムの取得
	public static List<ShopItemAndCount> GetOwnShopItemIdsAndCount(){
		List<ShopItemAndCount> itms = new List<ShopItemAndCount>();

		string itemsJson = PlayerPrefs.GetString(Const.prefOwnShopItems,string.Empty);
		if (itemsJson != string.Empty) {
			OwnShopItems items = JsonUtility.FromJson<OwnShopItems> (itemsJson);
			itms = items.itemIds;
		}
		return itms;
	}

	private static Dictionary<ShopItem,int> setShopItemsById(List<ShopItemAndCount> ids){
		Dictionary<ShopItem,int> items = new Dictionary<ShopItem,int> ();
		foreach (ShopItemAndCount sName in ids) {
			items.Add(System.Array.Find<ShopItem>(Const.shopItems, c => c.id == sName.itemId),sName.count);
		}
		return items;
	}

	/// <summary>
	/// Spends count uses of an owned shop item. Returns false when the item is not owned or has no
	/// uses left. When uses reach zero they are clamped to 0 and every saved placement of that item
	/// is removed. Example: useCount 2 and count 3 give -1, stored as 0, and the placements are
	/// deleted.
	/// </summary>
	public static bool UpdateOwnShopItemUseCount(ShopItem item,int count = 1){
		List<ShopItemAndCount> itms = GetOwnShopItemIdsAndCount ();

		if (itms.FindIndex (c => c.itemId == item.id) >= 0) {
			ShopItemAndCount itm = itms.Find (c => c.itemId == item.id);
			if (itm.useCount <= 0) {
				return false;
			}
			itm.useCount-=count;
			if (itm.useCount <= 0) {
				itm.useCount = 0;
				List<ItemAndPos> itmPoss = GetItemPoss ();
				itmPoss.RemoveAll (c => c.itemId == item.id);
				SaveItemPoss (itmPoss);
			}
			SaveOwnShopItems (itms);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Takes one copy from stock and refills its uses to item.usableCount. Returns false with
	/// nothing saved when stock is 0 or the uses are already full, so the stored stock stays
	/// unchanged on those paths.
	/// </summary>
	public static bool ArrangeShopItem(ShopItem item){
		List<ShopItemAndCount> itms = GetOwnShopItemIdsAndCount ();

		if (itms.FindIndex (c => c.itemId == item.id) >= 0) {
			ShopItemAndCount itm = itms.Find (c => c.itemId == item.id);
			if (itm.count > 0) {
				itm.count--;
			} else {
				return false;
			}
			if (itm.useCount == item.usableCount) {
				return false;
			}
			itm.useCount = item.usableCount;
			SaveOwnShopItems (itms);
			return true;
		}
		return false;
	}

	/// <summary>
	/// A new shop item starts with count 1 and no uses; unlike SaveOwnItem, every purchase is
	/// reported, with the item's current count.
	/// </summary>
	public static void SaveOwnShopItem(ShopItem item){
		List<ShopItemAndCount> itms = GetOwnShopItemIdsAndCount ();

		if (itms.FindIndex (c => c.itemId == item.id) >= 0) {
			itms.Find (c => c.itemId == item.id).count++;
			SaveOwnShopItems (itms);
		} else {
			itms.Add (new ShopItemAndCount (item.id, 1,0));
			SaveOwnShopItems (itms);
		}
		Camera.main.GetComponent<GAManager>().GaGetShopItemLog(item.name,itms.Find(c => c.itemId == item.id).count);
	}

	private static void SaveOwnShopItems(List<ShopItemAndCount> items){
		OwnShopItems iid = new OwnShopItems ();
		iid.itemIds = items;
		string itemsJson = JsonUtility.ToJson (iid);
		if (items.Count == 0) {
			itemsJson = string.Empty;
		}
		PlayerPrefs.SetString (Const.prefOwnShopItems, itemsJson);
	}

	//背景の取得
	public static List<BackGround> GetOwnBackGrounds(){
		List<BackGround> backgrounds = new List<BackGround>();

		string bgs = PlayerPrefs.GetString(Const.prefOwnBackGrounds,string.Empty);
		if (bgs != string.Empty) {
			OwnBackGrounds bgIds = JsonUtility.FromJson<OwnBackGrounds> (bgs);
			backgrounds = setBackGroundsById (bgIds.itemIds);
		}
		return backgrounds;
	}

	//背景の取得
	public static List<string> GetOwnBackGroundIds(){
		OwnBackGrounds bgIds = new OwnBackGrounds ();
		string bgs = PlayerPrefs.GetString(Const.prefOwnBackGrounds,string.Empty);
		if (bgs != string.Empty) {
			bgIds = JsonUtility.FromJson<OwnBackGrounds> (bgs);
			return bgIds.itemIds;
		}
		return bgIds.itemIds;
	}

	/// <summary>
	/// An id with no match in Const.backgroundItems adds the default value to the list rather than
	/// being skipped.
	/// </summary>
	private static List<BackGround> setBackGroundsById(List<string> ids){
		List<BackGround> items = new List<BackGround> ();
		foreach (string sName in ids) {
			items.Add(System.Array.Find<BackGround>(Const.backgroundItems, c => c.id == sName));
		}
		return items;
	}

	/// <summary>
	/// Ignores a background already owned, so each id is stored once and only new ones are
	/// reported.
	/// </summary>
	public static void SaveOwnBackGround(BackGround item){
		List<string> itms = GetOwnBackGroundIds ();

		if (itms.Contains (item.id)) {
			return;
		}
		itms.Add (item.id);
		SaveOwnBackGrounds (itms);
		Camera.main.GetComponent<GAManager>().GaGetBackGroundLog(item.name,itms.Count);
	
	}

	private static void SaveOwnBackGrounds(List<string> items){
		OwnBackGrounds iid = new OwnBackGrounds ();
		iid.itemIds = items;
		string itemsJson = JsonUtility.ToJson (iid);
		if (items.Count == 0) {
			itemsJson = string.Empty;
		}
		PlayerPrefs.SetString (Const.prefOwnBackGrounds, itemsJson);
	}

	/// <summary>
	/// Returns null, not an empty object, when no tap counts are saved, so callers must check
	/// before reading dogTaps.
	/// </summary>
	public static DogTapCount GetDogTapCount(){
		DogTapCount dogTapCount = null;
		string dogTapCountJson = PlayerPrefs.GetString(Const.prefDogTapCount,string.Empty);
		if (dogTapCountJson != string.Empty) {
			dogTapCount = JsonUtility.FromJson<DogTapCount> (dogTapCountJson);
		}
		return dogTapCount;
	}

	/// <summary>
	/// Returns the stored list itself, so a caller can change it and pass it to SaveItemPoss, as
	/// UpdateOwnShopItemUseCount does.
	/// </summary>
	public static List<ItemAndPos> GetItemPoss(){
		List<ItemAndPos> itms = new List<ItemAndPos>();

		string itemsJson = PlayerPrefs.GetString(Const.prefItemPoss,string.Empty);
		if (itemsJson != string.Empty) {
			ItemAndPosList items = JsonUtility.FromJson<ItemAndPosList> (itemsJson);
			itms = items.itemPoss;
		}
		return itms;
	}

	public static void SaveItemPoss(List<ItemAndPos> items){
		ItemAndPosList iid = new ItemAndPosList ();
		iid.itemPoss = items;
		string itemsJson = JsonUtility.ToJson (iid);
		if (items.Count == 0) {
			itemsJson = string.Empty;
		}
		PlayerPrefs.SetString (Const.prefItemPoss, itemsJson);
	}
}
