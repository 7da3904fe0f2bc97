/// <summary>
/// A dog's item; ownerId is the dog's id (or Const.shopItemKey for shop items) and rank is 1 to 3.
/// </summary>
public class Item {
	public string id;
	public string name;
	public string content;
	public string ownerId;
	public int rank;

	public Item (string itmId, string itmName, string itmContent, string owner, int r){
		id = itmId;
		name = itmName;
		content = itmContent;
		ownerId = owner;
		rank = r;
	}
}
