/*
 * Drives the example Scene through Engine frames and its one-line screen to check the dressing
 * scene: start-up, the sliding sub grid, trying and buying items, refused buys, completing
 * dressing, tooltips and the video ad dialogue. Each test builds a new Scene, which resets coins,
 * purchases and the ad state, and some redirect standard output to read the sound lines the stub
 * AudioSource writes.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using VideoAds;
using Xunit;

// The tests share the engine's static state, so they run one after another.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class DressingSceneTests
{
	[Fact]
	public void StartShowsCharacterAndCoinsPulsesMainGridAndCachesVideo()
	{
		Scene scene = new Scene ();
		Assert.Equal ("character", scene.manager.character.GetComponent<Image> ().sprite.name);
		Assert.Equal ("coins 0 | wears:  | items: ", scene.Screen ());
		// Child 5 is GlassesButton; a scale other than one after the first second shows it
		// pulsing.
		Assert.NotEqual (Vector3.one, scene.mainPanel.GetChild (5).localScale);
		Assert.True (RewardedVideo.IsReady ());
	}

	[Fact]
	public void ChoosingATypeRebuildsTheSubGridOnlyOnceItIsOut()
	{
		Scene scene = new Scene ();
		RectTransform grid = scene.subGrid.GetComponent<RectTransform> ();
		scene.manager.OnClickMainGridButton (scene.mainPanel.GetChild (0));
		// Half a second in, the content already holds 11 items while the grid still sits at x 400,
		// its width, and the cap button is back at scale one.
		Engine.Run (0.5f);
		Assert.Equal (11, scene.content.childCount);
		Assert.Equal (new Vector2 (grid.sizeDelta.x, 0), grid.anchoredPosition);
		Assert.Equal (Vector3.one, scene.mainPanel.GetChild (0).localScale);
		// By one second the grid is home at zero and has a downward scroll velocity of 2000.
		Engine.Run (0.5f);
		Assert.Equal (Vector2.zero, grid.anchoredPosition);
		Assert.Equal (Vector2.down * 2000, scene.subGrid.GetComponent<ScrollRect> ().velocity);
		Assert.Contains ("items: 0, 1 $5, 2 $10, 3 $15, 4 $20, 5 $25, 6 $30, 7 $35, 8 $40, 9 $45, 10 $50", scene.Screen ());
	}

	[Fact]
	public void TryingAnOwnedItemWearsItAndOnlyTheFirstInATypeEarnsCoins()
	{
		Scene scene = new Scene ();
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		scene.Click ("CapButton");
		string screen = scene.Click ("item 0");
		// Item 0 is free, so it is owned; wearing it as the first of its type pays 3 coins, from 0
		// to 3, with the coins sound.
		Assert.StartsWith ("coins 3 | wears: cap 0 |", screen);
		Assert.Contains ("sound: coins", output.ToString ());
		// A second try in the same type pays nothing, so coins stay at 3.
		Assert.StartsWith ("coins 3 |", scene.Click ("item 0"));
		Assert.Single (scene.Find<Tooltip> (), t => t.transform.GetChild (0).GetComponent<Text> ().text.StartsWith ("Drag"));
	}

	[Fact]
	public void BuyingAnItemTakesItsPriceHidesTheBadgeAndWearsIt()
	{
		Scene scene = new Scene ();
		InventoryController.AddCoins (12);
		scene.Click ("DressButton");
		// 12 coins less 10 for item 2 leaves 2; item 2 loses its price badge while item 3 keeps
		// its $15.
		Assert.StartsWith ("coins 2 | wears: dress 2 | items: 0, 1 $5, 2, 3 $15", scene.Click ("item 2"));
		Assert.True (InventoryController.isItemPurchased (DressingCharacter.DressType.DRESS, 2));
	}

	[Fact]
	public void TooFewCoinsShowsTheTooltipAndRecordsNothing()
	{
		Scene scene = new Scene ();
		scene.Click ("CapButton");
		string screen = scene.Click ("item 1");
		Assert.StartsWith ("coins 0 | wears:  |", screen);
		Assert.Contains ("tooltip: You don't have enough coins to buy this item.", screen);
		Assert.False (InventoryController.isItemPurchased (DressingCharacter.DressType.CAP, 1));
		// The refused click did not count the type as tried, so its first owned item still pays.
		Assert.StartsWith ("coins 3 |", scene.Click ("item 0"));
	}

	[Fact]
	public void TryingFiveOfTheSixTypesCompletesDressing()
	{
		Scene scene = new Scene ();
		// The grids stay in until the fifth type has had an item tried.
		foreach (string button in new[] { "CapButton", "DressButton", "ShoesButton", "DecorationButton", "MaskButton" }) {
			Assert.DoesNotContain ("grid out", scene.Screen ());
			scene.Click (button);
			scene.Click ("item 0");
		}
		Assert.EndsWith ("| sub grid out | main grid out", scene.Screen ());
	}

	[Fact]
	public void TooltipAppearsWhereAskedThenHidesItselfAndIsDestroyed()
	{
		Scene scene = new Scene ();
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		Tooltip tooltip = Tooltip.getInstance (scene.canvas).Configure ("Hello", Tooltip.Orientation.TOP_LEFT);
		tooltip.Show (new Vector3 (4, 5, 0), 0.1f, true);
		Engine.Run (1f);
		// After a second the tooltip sits at the asked point, TOP_LEFT shows as scale (-1, -1, 1),
		// and only the appear sound has played.
		Assert.Equal (new Vector3 (4, 5, 0), tooltip.transform.position);
		Assert.Equal (new Vector3 (-1, -1, 1), tooltip.transform.localScale);
		Assert.Equal ("sound: appear", output.ToString ().Trim ());
		// By 5.5 s after Show it has played the disappear sound and left the tree.
		Engine.Run (4.5f);
		Assert.Contains ("sound: disappear", output.ToString ());
		Assert.Empty (scene.Find<Tooltip> ());
	}

	[Fact]
	public void VideoDialogueClosesOrPlaysAVideoWorthTenCoins()
	{
		Scene scene = new Scene ();
		Assert.Contains ("video dialogue", scene.Click ("plus"));
		Assert.DoesNotContain ("video dialogue", scene.Click ("close"));
		Assert.Contains ("video dialogue", scene.Click ("plus"));
		// The closed one was destroyed 2 s after the close.
		Assert.Single (scene.Find<VideoAdDialogue> ());
		string screen = scene.Click ("watch");
		// Watching to the end adds AdController's 10 coins to 0 and closes the dialogue.
		Assert.StartsWith ("coins 10 |", screen);
		Assert.DoesNotContain ("video dialogue", screen);
		// AdController loads the next video after paying out.
		Assert.True (RewardedVideo.IsReady ());
	}
}
