using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using I = InventoryControl;

// These tests call the game's classes in the default load context; they share the engine's
// statics, so they stay in this one class (xunit runs its tests one after another).
public class CallTests
{
	/// <summary>
	/// Gives each test an empty save folder. The camera and its analytics children are built only
	/// once, because Camera.main outlives a test in the shared statics.
	/// </summary>
	static void NewSave ()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory ("calls").FullName;
		if (Camera.main == null) {
			var cam = new GameObject ("Main Camera") { tag = "MainCamera" };
			cam.AddComponent<Camera> ();
			cam.AddComponent<GAManager> ();
			new GameObject ("GAv3").AddComponent<GoogleAnalyticsV3> ().transform.SetParent (cam.transform);
		}
	}

	// The stand-in reads the file again when the path changes.
	static void Reload ()
	{
		// Moving the path away and back, with a prefs read in between, makes the next read come
		// from the file, so the checks see what reached disk.
		string path = Application.persistentDataPath;
		Application.persistentDataPath = path + "x";
		PlayerPrefs.HasKey ("");
		Application.persistentDataPath = path;
	}

	static string Ids<T> (IEnumerable<T> items, Func<T, string> id)
	{
		return string.Join (",", System.Linq.Enumerable.Select (items, id));
	}

	[Fact]
	public void StoreReadsBackAfterReload ()
	{
		NewSave ();
		ShopItem love = Const.shopItems [1];
		// The saved id matches no dog, and only dog 3, saved next, reads back, so unknown ids are
		// dropped.
		PlayerPrefs.SetString (Const.prefKeepDogs, "{\"dogIds\":[\"gone\"]}");
		I.SaveKeepDog (Const.dogs [2]);
		I.SaveOwnItem (Const.items [0]);
		// A repeated save raises the count: 1_1 reads back as 2, while 2_2, saved once, reads as
		// 1.
		I.SaveOwnItem (Const.items [0]);
		I.SaveOwnItem (Const.items [4]);
		I.SaveOwnShopItem (love);
		I.SaveOwnShopItem (love);
		Assert.True (I.ArrangeShopItem (love));
		I.SaveItemPoss (new List<ItemAndPos> { new ItemAndPos (0, "love2", new Vector2 (1, 2)), new ItemAndPos (1, "1_1", new Vector2 (3, 4)) });
		// Two purchases and one placement leave a count of 1. This use ends with useCount 0 and
		// removes the love2 placement, while the 1_1 placement stays.
		Assert.True (I.UpdateOwnShopItemUseCount (love, 3));
		I.SaveOwnBackGround (Const.backgroundItems [1]);
		I.SaveOwnBackGround (Const.backgroundItems [1]);
		GameMaster gm = new GameObject ().AddComponent<GameMaster> ();
		// Each call adds one tap for dog 3 whatever the score, so two calls read back as 3=2.
		gm.PlusScore (5, "3");
		gm.PlusScore (5, "3");
		Reload ();
		Assert.Equal ("3", Ids (I.GetKeepDogs (), d => d.id));
		Assert.Equal ("1,2,4", Ids (I.GetNotKeepDogs (), d => d.id));
		Assert.Equal ("1_1=2,2_2=1", Ids (I.GetOwnItems (), e => e.Key.id + "=" + e.Value));
		Assert.Equal (10, I.GetNotOwnItems ().Count);
		Assert.DoesNotContain (Const.items [4], I.GetNotOwnItems ());
		Assert.Equal ("love2=1/0", Ids (I.GetOwnShopItemIdsAndCount (), s => s.itemId + "=" + s.count + "/" + s.useCount));
		Assert.Equal (1, I.GetOwnShopItems () [love]);
		ItemAndPos pos = Assert.Single (I.GetItemPoss ());
		Assert.Equal (("1_1", new Vector2 (3, 4)), (pos.itemId, pos.pos));
		Assert.Equal ("bg2", Ids (I.GetOwnBackGrounds (), b => b.id));
		Assert.Equal ("3=2", Ids (I.GetDogTapCount ().dogTaps, t => t.dogId + "=" + t.tap));
	}

	// Refusals save nothing; a use that leaves uses keeps the placements; a fresh save owns nothing.
	[Fact]
	public void ShopItemRefusalsAndPartialUse ()
	{
		NewSave ();
		Assert.Null (I.GetDogTapCount ());
		Assert.Equal (4, I.GetNotKeepDogs ().Count);
		Assert.Empty (I.GetOwnBackGroundIds ());
		ShopItem love = Const.shopItems [0];
		// An unowned item can be neither placed nor used. Once owned, use is still refused until
		// it is placed, and a second placement is refused even after another purchase.
		Assert.False (I.ArrangeShopItem (love));
		Assert.False (I.UpdateOwnShopItemUseCount (love));
		I.SaveOwnShopItem (love);
		Assert.False (I.UpdateOwnShopItemUseCount (love));
		Assert.True (I.ArrangeShopItem (love));
		Assert.False (I.ArrangeShopItem (love));
		I.SaveOwnShopItem (love);
		Assert.False (I.ArrangeShopItem (love));
		I.SaveItemPoss (new List<ItemAndPos> { new ItemAndPos (0, "love1", Vector2.zero) });
		Assert.True (I.UpdateOwnShopItemUseCount (love));
		Reload ();
		Assert.Single (I.GetItemPoss ());
		Assert.Equal ("love1=1/2", Ids (I.GetOwnShopItemIdsAndCount (), s => s.itemId + "=" + s.count + "/" + s.useCount));
		// A use of 5 ends the item: the placements clear, useCount drops to 0 and any further use
		// is refused.
		Assert.True (I.UpdateOwnShopItemUseCount (love, 5));
		Assert.Empty (I.GetItemPoss ());
		Assert.Equal (0, I.GetOwnShopItemIdsAndCount () [0].useCount);
		Assert.False (I.UpdateOwnShopItemUseCount (love));
	}

	static int Count (Func<bool> draw, int n = 20000)
	{
		int hits = 0;
		for (int i = 0; i < n; i++) {
			hits += draw () ? 1 : 0;
		}
		return hits;
	}

	[Fact]
	public void ProbabilityDraws ()
	{
		Assert.Equal (0, Count (() => ProbabilityCalclator.DetectFromPercent (0)));
		Assert.Equal (20000, Count (() => ProbabilityCalclator.DetectFromPercent (100)));
		Assert.InRange (Count (() => ProbabilityCalclator.DetectFromPercent (0.5f)), 50, 150);
		var weights = new Dictionary<string, int> { { "a", 0 }, { "b", 1 }, { "c", 3 } };
		// Weights 0, 1 and 3 give c three quarters of the draws, about 15000, and never give a.
		Assert.InRange (Count (() => ProbabilityCalclator.DetermineFromDict (weights) == "c"), 14000, 16000);
		Assert.Equal (0, Count (() => ProbabilityCalclator.DetermineFromDict (weights) == "a"));
		var whole = new Dictionary<string, float> { { "a", 0f }, { "b", 100f } };
		// Shares that add up to the total leave nothing missing, so b is always drawn.
		Assert.Equal (20000, Count (() => ProbabilityCalclator.DetermineFromDictIncludeMissing (whole, 100f) == "b"));
	}

	// A share below the total often gives no key.
	[Fact]
	public void MissingShareOftenGivesNoKey ()
	{
		var part = new Dictionary<string, float> { { "a", 10f } };
		Assert.InRange (Count (() => ProbabilityCalclator.DetermineFromDictIncludeMissing (part, 100f) == "a"), 1600, 2400);
	}

	[Fact]
	public void UnixTimeBothWays ()
	{
		// The 999 ms are dropped rather than rounded up, and half a second before the epoch gives
		// 0 rather than -1, so the fraction is cut toward zero.
		Assert.Equal (946684800L, TimeUtil.GetUnixTime (new DateTime (2000, 1, 1, 0, 0, 0, 999)));
		Assert.Equal (new DateTime (2000, 1, 1, 0, 0, 1), TimeUtil.GetDateTime (946684801L));
		Assert.Equal (0L, TimeUtil.GetUnixTime (new DateTime (1969, 12, 31, 23, 59, 59, 500)));
	}

	/// <summary>
	/// Each quad has its first two vertices at y 10 and its last two at y 0; each vertex prints as
	/// y:red,blue.
	/// </summary>
	static string Gradient (float offset, int quads = 1, bool active = true)
	{
		var g = new GameObject ().AddComponent<GradientColor> ();
		g.TopColor = new Color32 (200, 0, 0, 255);
		g.BottomColor = new Color32 (0, 0, 100, 255);
		g.Offset = offset;
		g.gameObject.SetActive (active);
		var vh = new VertexHelper ();
		for (int i = 0; i < 4 * quads; i++) {
			vh.AddVert (new UIVertex { position = new Vector3 (0, i % 4 < 2 ? 10 : 0, 0) });
		}
		g.ModifyMesh (vh);
		var v = new UIVertex ();
		string s = "";
		for (int i = 0; i < vh.currentVertCount; i++) {
			vh.PopulateUIVertex (ref v, i);
			s += v.position.y + ":" + v.color.r + "," + v.color.b + " ";
		}
		return s;
	}

	[Fact]
	public void GradientTopToBottom ()
	{
		Assert.Equal ("10:200,0 10:200,0 0:0,100 0:0,100 ", Gradient (0f));
		// Offset 0.5 moves the bottom vertices halfway, to red 100 and blue 50; the -0.5 below
		// does the same to the top vertices.
		Assert.Equal ("10:200,0 10:200,0 0:100,50 0:100,50 ", Gradient (0.5f));
	}

	// Each quad starts again at its top; an inactive object leaves the mesh alone.
	[Fact]
	public void GradientPerQuadAndInactive ()
	{
		Assert.Equal ("10:100,50 10:100,50 0:0,100 0:0,100 10:100,50 10:100,50 0:0,100 0:0,100 ", Gradient (-0.5f, 2));
		Assert.Equal ("10:0,0 10:0,0 0:0,0 0:0,0 ", Gradient (0f, 1, false));
	}
}
