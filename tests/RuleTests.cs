/*
 * Pins the rules the jobs depend on, each through a short play from a fresh game or a Resume save,
 * often repeating a job's moves with one condition changed. Play resets shared static state only
 * once per test, so a test that alters Screen restores it, and a test that rebuilds a Player
 * clears PlayerPrefs itself.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: touches, the puzzles' checks, saving, the information menu and the hints.
/// </summary>
public class RuleTests : Play {
	[Fact]
	public void TouchesAreScaledToTheReferenceScreenWithStrictEdgesAndNoSceneTapsBelow410(){
		UnityEngine.Screen.width = 1080;
		UnityEngine.Screen.height = 1920;
		Player p = new Player();
		// Scaled per axis to 600x1024, a tap at 900,1080 on a 1080x1920 screen lands at 500,576,
		// in the spring area that 500,600 opens in J3.
		p.Tap(900, 1080);
		Assert.Equal("CloseUp/SPRING_CAMERA", p.Layer(0));
		p.Press("return");
		UnityEngine.Screen.width = 600;
		UnityEngine.Screen.height = 1024;
		p.Tap(360, 600);
		Assert.Equal("Room/1N", p.Layer(0));
		Assert.Equal("1N", p.game.directionName);
		p.Tap(100, 600);
		// Scenes take no taps below y 410, so three taps at y 400 leave the view on the close-up
		// that 100,600 opened.
		Taps(p, 3, 300, 400);
		Assert.Equal("CloseUp/SOIL_SWORD", p.Layer(0));
	}

	[Fact]
	public void AWrongDoorStartsTheCountAgainAndTheLastDoorNeedsBothBooks(){
		Player p = Resume("1N", "", "REDBOOK=1");
		Doors(p, "1N 1W");
		// The doors 1N then 1W count 2; a second 1N restarts the count at 1, and 1S then drops it
		// to 0.
		Assert.Equal(2, p.game.gimmickTrigger);
		Doors(p, "1N");
		Assert.Equal(1, p.game.gimmickTrigger);
		Doors(p, "1S");
		Assert.Equal(0, p.game.gimmickTrigger);
		Doors(p, "1N 1W 1S 1N 1W 1S 1E");
		// With only the red book, the same seven doors that reach Room/2R in J10 end on Room/1W,
		// and doorGimmick stays false.
		Assert.Equal("Room/1W", p.Layer(0));
		Assert.False(p.game.doorGimmick);
	}

	[Fact]
	public void AWrongOrderDropsTheStepsAndOneTapReturnsThemAll(){
		Player p = Resume("1W", "CAGELOCK", "REDSTEP=1 ORANGESTEP=1 MAGENTASTEP=1 BLUESTEP=1");
		p.Tap(100, 800);
		PlaceSteps(p, "REDSTEP", "BLUESTEP", "ORANGESTEP", "MAGENTASTEP");
		// Placing red first drops every step onto 1W's floor and empties the boxes; one tap at
		// 100,470 returns all four in ITEMS order.
		Assert.Equal(new[] { "Room/1W", "Room/1W_FALLENSTEPS" }, new[] { p.Layer(0), p.Layer(1) });
		Assert.Equal("BLANK", Boxes(p)[0]);
		Assert.True(p.game.cageLock);
		p.Tap(100, 470);
		Assert.Equal("Room/1W", p.Layer(0));
		Assert.Equal(new[] { "REDSTEP", "ORANGESTEP", "MAGENTASTEP", "BLUESTEP" }, Boxes(p)[..4]);
	}

	[Fact]
	public void AFrameTappedEmptyHandedGivesItsBookBackAndAHeldBookSwapsIn(){
		Player p = Resume("3S", "DOORGIMMICK DRAGONDOORGIMMICK", "REDBOOK=1 PURPLEBOOK=1");
		p.Tap(160, 780);
		Hold(p, "PURPLEBOOK");
		p.Tap(300, 900);
		Assert.Equal("CloseUp/FRAME_PURPLE", p.Layer(1));
		Hold(p, "REDBOOK");
		p.Tap(300, 900);
		Assert.Equal("CloseUp/FRAME_RED", p.Layer(1));
		// A held book swaps with the one in the frame; an empty-handed tap takes the framed book
		// back.
		Assert.Equal(new[] { "PURPLEBOOK", "BLANK" }, Boxes(p)[..2]);
		p.Tap(300, 900);
		Assert.Null(p.Layer(1));
		Assert.Equal(new[] { "REDBOOK", "PURPLEBOOK" }, Boxes(p)[..2]);
	}

	[Fact]
	public void TheRightCageCodeBeforeTheNumbersWereSeenOnlyClicks(){
		Player p = Resume("1E", "CAGELOCK", "EYEGLASS=1");
		CageCode(p);
		Assert.Equal("CloseUp/CAGELOCK", p.Layer(0));
		Assert.True(p.game.cageLock);
	}

	[Fact]
	public void TheClockStaysShutBeforeTheBooksPageAndItsHandsWrapAt12(){
		Player p = Resume("1S", "CLOCKLOCK", "REDBOOK=1");
		p.Tap(140, 750);
		Taps(p, 4, 375, 500);
		Taps(p, 6, 225, 500);
		// Without CHECKCLOCK, J9's taps give S9 and L4, yet the clock stays shut; eight more taps
		// on L make 4+8=12, which shows as L0.
		Assert.Equal(new[] { "CloseUp/CLOCK", "CloseUp/S9", "CloseUp/L4" }, new[] { p.Layer(0), p.Layer(1), p.Layer(2) });
		Taps(p, 8, 375, 500);
		Assert.Equal("CloseUp/L0", p.Layer(2));
	}

	[Fact]
	public void WhileTheCageIsLockedTheKeyHopsFourTimesThenVanishes(){
		Player p = Resume("2N", "DOORGIMMICK CAGELOCK", "KEYPOSITION=1");
		List<int> hops = new List<int>();
		foreach(var (wall, x) in new[] { ("2N", 100), ("2E", 500), ("2W", 500), ("2S", 100) }){
			Face(p, wall);
			p.Tap(x, 600);
			Assert.Equal("CloseUp/DISPLAY_KEY", p.Layer(0));
			p.Tap(300, 700);
			hops.Add(p.game.keyPosition);
			p.Press("return");
		}
		// With the cage locked, each display tap hops the key from 1 to 4, 8, 5 and then 0, where
		// it is gone.
		Assert.Equal(new[] { 4, 8, 5, 0 }, hops);
	}

	[Fact]
	public void OnceTheCageIsOpenTheDragonDoorsMoveTheKeyRoundTheFullCycle(){
		Player p = Resume("2N", "DOORGIMMICK", "KEYPOSITION=1");
		List<int> hops = new List<int>();
		foreach(string wall in "2N 2S 2E 2W 2S 2N 2E 2W".Split(' ')){
			Doors(p, wall);
			hops.Add(p.game.keyPosition);
		}
		// With the cage open, eight dragon doors take the key round and back to 1, and
		// dragonDoorGimmick ends up false.
		Assert.Equal(new[] { 5, 3, 8, 6, 2, 4, 7, 1 }, hops);
		Assert.False(p.game.dragonDoorGimmick);
	}

	[Fact]
	public void TheKeyTrapsWithoutTheSwordAndOnAnySlotButTheFourth(){
		Player p = Resume("3N", "DOORGIMMICK DRAGONDOORGIMMICK BOOKSGIMMICK");
		p.Tap(300, 700);
		p.Tap(300, 700);
		Assert.Equal("Room/1N_LAST", p.Layer(0));
		Assert.True(p.game.firstTrap);
		// Resume only adds keys, so the first game's saves are cleared before the second game
		// starts.
		PlayerPrefs.DeleteAll();
		p = Resume("3N", "DOORGIMMICK DRAGONDOORGIMMICK BOOKSGIMMICK FIRSTTRAP", "SWORD=1");
		p.Tap(300, 700);
		Hold(p, "SWORD");
		p.Tap(100, 700);
		Assert.Equal("Room/1N_LAST", p.Layer(0));
		Assert.Equal("SWORD", Boxes(p)[0]);
	}

	[Fact]
	public void SavesStoreBooleansAsTrueOrFalseAndAnythingElseReadsFalse(){
		// Building a game writes its save at once, with booleans stored as True or False.
		new Player();
		Assert.Equal("True", PlayerPrefs.GetString("CAGELOCK"));
		Assert.Equal("False", PlayerPrefs.GetString("DOORGIMMICK"));
		Assert.Equal("1N", PlayerPrefs.GetString("DIRECTION"));
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("CLOCKLOCK", "true");
		// The lower-case true and the missing CAGELOCK both read false, so 1E shows the cage open.
		Player p = Resume("1E", "FALLENSTEPS");
		Assert.True(p.game.fallenSteps);
		Assert.False(p.game.clockLock);
		Assert.False(p.game.cageLock);
		Assert.Equal("Room/1E_CAGEOPEN_BOOK", p.Layer(1));
	}

	[Fact]
	public void HowToCannotBeClosedAndTheFirstTapAfterReopeningOnlyRedraws(){
		Player p = new Player();
		p.Press("info");
		p.Tap(230, 600);
		// A tap at 500,880 steps HOW1 to HOW2 instead of closing; four taps then reach HOW5 and
		// the list, where 500,880 does close the window.
		p.Tap(500, 880);
		Assert.Contains("window: ETC/HOW2", p.Screen());
		Taps(p, 4, 300, 500);
		p.Tap(500, 880);
		Assert.DoesNotContain("window:", p.Screen());
		p.Press("info");
		p.Tap(230, 600);
		Assert.Contains("window: ETC/INFOLIST", p.Screen());
		// After the menu is reopened, the first tap only redraws the list.
		p.Tap(230, 600);
		Assert.Contains("window: ETC/HOW1", p.Screen());
	}

	[Fact]
	public void InEnglishTheSpringOffersNoHint(){
		Player p = Resume("1N", "FALLENSTEPS CAGELOCK CLOCKLOCK");
		p.Tap(500, 600);
		p.Tap(300, 900);
		Assert.DoesNotContain("alert:", p.Screen());
		Assert.Null(p.Layer(1));
	}

	[Fact]
	public void TheSpringAndTheTreeHintTheFirstUnsolvedStageWithAnswersOnlyForSome(){
		Player p = Resume("1N", "JAPANMODE STEPSGIMMICK DOORGIMMICK CAGELOCK CLOCKLOCK", "REDBOOK=1 BLACKBOOK=1");
		p.Tap(500, 600);
		p.Tap(300, 900);
		p.Press("yes");
		p.Tap(300, 500);
		Assert.Contains("window: Tips/TIPS3", p.Screen());
		// The hint here is TIPS3, and viewing it sets checkClock; stage 3 has no answer page, so
		// 200,450 keeps TIPS3.
		Assert.True(p.game.checkClock);
		p.Tap(200, 450);
		Assert.Contains("window: Tips/TIPS3", p.Screen());
		PlayerPrefs.DeleteAll();
		p = Resume("3S", "JAPANMODE STEPSGIMMICK DOORGIMMICK USEGLASS DRAGONDOORGIMMICK BOOKSGIMMICK FIRSTTRAP", "PURPLEBOOK=2 REDBOOK=3 BLACKBOOK=4");
		p.Tap(200, 900);
		Assert.Equal("CloseUp/TREE_BIRD", p.Layer(0));
		p.Tap(300, 700);
		p.Press("yes");
		p.Tap(300, 500);
		Assert.Contains("window: Tips/TIPS9", p.Screen());
		p.Tap(200, 450);
		// Answer pages are 100 higher than their stage: stage 9 gives TIPS109, as stage 1 gives
		// TIPS101 in J16.
		Assert.Contains("window: Tips/TIPS109", p.Screen());
	}
}
