/// <summary>
/// One dog the player can keep; the id also names its prefab ("Dog/ID") and sprites.
/// </summary>
public class Dog {
	public string id;
	public string name;
	public string personality;

	public Dog (string dId, string dName, string dPersonality){
		id = dId;
		name = dName;
		personality = dPersonality;
	}
}
