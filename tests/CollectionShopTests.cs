/*
 * Drives the game through the Player harness from a save written before start, clicking, tapping
 * and waiting. It checks the printed screen and the saved prefs for the dog collection, a dog's
 * detail panel and the shop.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class CollectionShopTests
{
	// A save written before the start: coins, kept dogs ("3,1") and more strings.
	static Player Seed (int money, string dogs, string more = "")
	{
		string d = Directory.CreateTempSubdirectory ("game").FullName;
		// Triple braces interpolate in this raw string. Each comma in dogs becomes an escaped
		// quote-comma-quote inside the KeepDogs string, so 3,1 saves ["3","1"], and more, which
		// opens with a comma, adds further string keys.
		File.WriteAllText (Path.Combine (d, "PlayerPrefs.json"), $$$"""{"ints":{"PossesionMoney":{{{money}}}},"floats":{},"strings":{"KeepDogs":"{\"dogIds\":[\"{{{dogs.Replace (",", "\\\",\\\"")}}}\"]}"{{{more}}}}}""");
		return new Player (d);
	}

	static Player Detail ()
	{
		// Dog 1 gets 1234 taps and items 1_1 (twice) and 1_3; dog 3 gets 45 taps and item 3_2.
		var p = Seed (0, "1,3", ""","OwnItems":"{\"itemIds\":[{\"itemId\":\"1_1\",\"count\":2},{\"itemId\":\"1_3\",\"count\":1},{\"itemId\":\"3_2\",\"count\":1}]}","DogTapCount":"{\"dogTaps\":[{\"dogId\":\"1\",\"tap\":1234},{\"dogId\":\"3\",\"tap\":45}]}" """);
		p.Do ("click CollectionButton");
		p.Do ("wait 1");
		return p;
	}

	[Fact]
	public void DogListShowsKeptDogsInOrderThenPlaceholders ()
	{
		var p = Seed (0, "3,1");
		p.Do ("click CollectionButton");
		// Although the save lists 3,1, dog 1 still comes before dog 3, with a NoDog entry for dog
		// 2 and four more after dog 3.
		Assert.Matches (@"ポチ\nNoDog[^\n]*\n\[DogButton\(Clone\)\]\nDogName: コタロウ\n(NoDog[^\n]*\n){4}\[BackButton", p.Do ("wait 1"));
	}

	[Fact]
	public void DogDetailShowsMetersItemsTutorialAndReactsToTaps ()
	{
		var p = Detail ();
		string o = p.Do ("click DogButton(Clone)");
		// The icon slot follows the second number of the item id, and slots are 300 px apart, so
		// dog 1's slot 2 stays empty.
		Assert.Contains ("TapCount: 1,234", o);
		Assert.Contains ("Mark5", o);
		Assert.Contains ("ItemIcon1 (240, 500) 1_1", o);
		Assert.DoesNotContain ("ItemIcon2", o);
		Assert.Contains ("ItemIcon3 (840, 500) 1_3", o);
		Assert.DoesNotContain ("DetailTutorial", p.Do ("wait 0.4"));
		// The tutorial appears between 0.4 and 0.6 s after the panel opens and, once seen, does
		// not appear on a later visit.
		Assert.Contains ("DetailTutorial", p.Do ("wait 0.2"));
		p.Do ("click DetailTutorialClose");
		o = p.Do ("tap 540 960");
		Assert.Contains ("sound: voice1", o);
		Assert.Contains ("Dog1(Clone) (540, 1070) Default action loop", o);
		Assert.DoesNotContain ("loop", p.Do ("wait 0.1"));
		o = p.Do ("click ItemButton1");
		Assert.Contains ("ItemName: テニスボール", o);
		Assert.Contains ("ItemCount: 2", o);
		Assert.DoesNotContain ("ItemName", p.Do ("tap 100 100"));
		p.Do ("click DetailClose");
		Assert.Single (Regex.Matches (p.Do ("click DogButton(Clone)"), "Dog1"));
		p.Do ("click BackButton");
		p.Do ("wait 1");
		p.Do ("click CollectionButton");
		p.Do ("wait 1");
		p.Do ("click DogButton(Clone)");
		Assert.DoesNotContain ("DetailTutorial", p.Do ("wait 1"));
	}

	[Fact]
	public void NextDogShowsOnlyItsOwnItemsAndMetersAndControlsDoNotTouchIt ()
	{
		var p = Detail ();
		p.Do ("click DogButton(Clone)");
		p.Do ("click DetailClose");
		string o = p.Do ("click DogButton(Clone) 2");
		Assert.Contains ("TapCount: 45", o);
		Assert.Contains ("Mark2", o);
		Assert.Contains ("Meter3 (540, 1350) meter 50%", o);
		Assert.DoesNotContain ("Mark3", o);
		Assert.Contains ("ItemIcon2 (540, 500) 3_2", o);
		Assert.DoesNotContain ("ItemIcon1", o);
		Assert.DoesNotContain ("ItemIcon3", o);
		Assert.DoesNotContain ("voice", p.Do ("tap 900 1780"));
	}

	[Fact]
	public void ShopListsAndSellsForCoinsOrShowsTheError ()
	{
		var p = Seed (350, "1,3");
		p.Do ("click ShopButton");
		string o = p.Do ("wait 1");
		// With 350 coins, the 300-coin background, third in the list, sells. After that the
		// 500-coin one moves to third place and raises the error.
		Assert.Matches (@"ポチのおやつ\nPrice: 100\n[^\]]*\]\nItemName: コタロウのおやつ\n[^\]]*\]\nItemName: こうえん\nPrice: 300\n[^\]]*\]\nItemName: うみ\nPrice: 500\n[^\n]*\nMoney: 350", o);
		Assert.Contains ("PurchaseImage (540, 1000) bg1", p.Do ("click ShopItemButton(Clone) 3"));
		o = p.Do ("click BuyButton");
		Assert.Contains ("Money: 50", o);
		Assert.DoesNotContain ("ItemName: こうえん", o);
		Assert.DoesNotContain ("BuyButton", p.Do ("wait 0.3"));
		Assert.Contains ("PurchaseName: うみ", p.Do ("click ShopItemButton(Clone) 3"));
		Assert.Contains ("ErrorText", p.Do ("click BuyButton"));
		Assert.DoesNotContain ("Purchase", p.Do ("tap 10 10"));
		Assert.Contains ("\"PossesionMoney\": 50", p.Prefs ());
		Assert.Contains ("{\\\"itemIds\\\":[\\\"bg1\\\"]}", p.Prefs ());
	}

	[Fact]
	public void LoveItemsOnlyForKeptDogsStayListedAndCountUpToTheLastCoin ()
	{
		var p = Seed (200, "2");
		p.Do ("click ShopButton");
		// Only kept dog 2's treat is listed. Two buys take all 200 coins, and the treat stays
		// listed, saved with count 2.
		Assert.Matches (@"--\n\[ShopItemButton\(Clone\)\]\nItemName: ハナのおやつ\n[^\]]*\]\nItemName: こうえん", p.Do ("wait 1"));
		for (int i = 0; i < 2; i++) {
			p.Do ("click ShopItemButton(Clone)");
			p.Do ("click BuyButton");
			p.Do ("wait 0.3");
		}
		Assert.Contains ("ItemName: ハナのおやつ", p.screen);
		Assert.Contains ("Money: 0", p.screen);
		Assert.Contains ("love2\\\",\\\"count\\\":2", p.Prefs ());
	}
}
