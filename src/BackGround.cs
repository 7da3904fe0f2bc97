/// <summary>
/// A room background sold in the shop; owned at most once.
/// </summary>
public class BackGround : ShopItem {

	// A background names no dog, so its effect never matches and it is never used up.
	public BackGround (string itmId, string itmName, string itmContent, int p)
		: base (itmId, itmName, itmContent, p, ITEM_EFFECT.LOVE_LEVEL, string.Empty, 0f, 0){
	}
}
