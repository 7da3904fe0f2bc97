/// <summary>
/// An item sold in the shop. A LOVE_LEVEL item raises the fondness level of the dog whose id is
/// effectParam to effectValue, for usableCount rounds once it is placed.
/// </summary>
public class ShopItem : Item {

	public enum ITEM_EFFECT {
		LOVE_LEVEL
	}

	public int price;
	public ITEM_EFFECT itemEffect;
	public string effectParam;
	public float effectValue;
	public int usableCount;

	public ShopItem (string itmId, string itmName, string itmContent, int p, ITEM_EFFECT effect, string param, float value, int usable)
		: base (itmId, itmName, itmContent, Const.shopItemKey, 0){
		price = p;
		itemEffect = effect;
		effectParam = param;
		effectValue = value;
		usableCount = usable;
	}
}
