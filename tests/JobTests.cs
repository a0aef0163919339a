/*
 * Plays each job from a fresh start or from a save built by Resume, then checks what Player
 * reports: layer sprites, box contents, flags and PlayerPrefs. xUnit builds a new instance for
 * each test, so Play's constructor clears PlayerPrefs, resets the 600x1024 screen and captures
 * console output before any Player exists. Tap and Press run frames until no coroutine waits, for
 * 600 frames at most, so asserts see the state after timed steps end. Coordinates are screen
 * pixels with y from the bottom.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test for each of the game's jobs (J1 to J16).
/// </summary>
public class JobTests : Play {
	[Fact]
	public void J1_StartAndResume(){
		Player p = new Player();
		Assert.Equal("Room/1N", p.Layer(0));
		Assert.Equal("Room/1N_SWORD", p.Layer(1));
		Assert.Equal(1, PlayerPrefs.GetInt("CHAPTERNUM"));
		p.Tap(100, 600);
		Taps(p, 3, 300, 700);
		p.Press("return");
		p.Press("return");
		p.Press("info");
		p.Tap(370, 750);
		p.Tap(300, 680);
		p.Tap(500, 880);
		p.Press("left");
		// Quit saves, and the second Player loads the same static PlayerPrefs, so the resumed game
		// is the one left here.
		p.Quit();

		p = new Player();
		Assert.Equal("Room/1W", p.Layer(0));
		Assert.Null(p.Layer(5));
		Assert.Equal("SWORD", p.game.itemBox1.itemName);
		Assert.True(p.game.japanMode);
		// Both flags are also true in Player's defaults, so these asserts pass only because the
		// save holds them true as well.
		Assert.True(p.game.fallenSteps);
		Assert.True(p.game.cageLock);
	}

	[Fact]
	public void J2_LookAround(){
		Player p = new Player();
		List<string> walls = new List<string>();
		for(int i = 0; i < 4; i++){
			p.Press("left");
			walls.Add(p.Layer(0));
		}
		Assert.Equal(new[] { "Room/1W", "Room/1S", "Room/1E", "Room/1N" }, walls);
		p.Press("right");
		Assert.Equal("Room/1E", p.Layer(0));
		p.Tap(500, 720);
		// The left button is hidden in a close-up, so Press returns false and the view stays.
		Assert.False(p.Press("left"));
		Assert.Equal("CloseUp/BIRDCAGE", p.Layer(0));
	}

	[Fact]
	public void J3_SearchAndGoBack(){
		Player p = new Player();
		p.Tap(300, 900);
		Assert.Equal("Room/1N", p.Layer(0));
		// Index 21 counts the controller's AudioSources in the order Player added them.
		Assert.True(Sound(p, 21).isPlaying);
		p.Tap(500, 600);
		Assert.Equal("CloseUp/SPRING_CAMERA", p.Layer(0));
		p.Tap(500, 680);
		Assert.Equal("CloseUp/OKE", p.Layer(0));
		p.Press("return");
		Assert.Equal("CloseUp/SPRING_CAMERA", p.Layer(0));
		p.Press("return");
		Assert.Equal("Room/1N", p.Layer(0));
	}

	[Fact]
	public void J4_PickUpItems(){
		Player p = new Player();
		p.Tap(100, 600);
		Taps(p, 2, 300, 700);
		Assert.Equal("CloseUp/SOIL_SWORD", p.Layer(0));
		p.Tap(300, 700);
		Assert.Equal("Item/SWORD", p.Layer(0));
		p.Press("return");
		p.Press("return");
		p.Tap(500, 600);
		p.Tap(275, 660);
		Assert.Equal("Item/CAMERA", p.Layer(0));
		// The sword was taken first, yet CAMERA leads: boxes follow ITEMS order, not the order of
		// pick-up.
		Assert.Equal(new[] { "CAMERA", "SWORD", "BLANK" }, Boxes(p)[..3]);
	}

	[Fact]
	public void J5_Inventory(){
		Player p = Resume("1N", "", "CAMERA=1 SWORD=1 REDBOOK=1 BLACKBOOK=1 REDSTEP=1 ORANGESTEP=1 MAGENTASTEP=1 BLUESTEP=1");
		// Eight owned items and seven boxes: six show, and box 7 becomes a RightArrow to the next
		// page.
		Assert.Equal(new[] { "CAMERA", "SWORD", "REDBOOK", "BLACKBOOK", "REDSTEP", "ORANGESTEP", "RightArrow" }, Boxes(p));
		p.Press("box 7");
		Assert.Equal(new[] { "LeftArrow", "MAGENTASTEP", "BLUESTEP", "BLANK" }, Boxes(p)[..4]);
		// A first press selects a box, which Screen shows in brackets; a second press opens the
		// item's view.
		p.Press("box 3");
		Assert.Contains("[BLUESTEP]", p.Screen());
		p.Press("box 3");
		Assert.Equal("Item/BLUESTEP", p.Layer(0));
		p.Press("return");
		Assert.Equal("Room/1N", p.Layer(0));
		p.Press("box 1");
		Assert.Equal("CAMERA", Boxes(p)[0]);
	}

	[Fact]
	public void J6_Camera(){
		Player p = Resume("1N", "FALLENSTEPS", "CAMERA=1 SWORD=1");
		p.Press("box 1");
		p.Tap(300, 900);
		p.Press("left");
		p.Press("box 1");
		p.Tap(300, 900);
		p.Press("box 1");
		p.Press("box 1");
		Assert.Equal("Item/CAMERA", p.Layer(0));
		p.Tap(300, 700);
		// The photo views come 1W first, then 1N, each framed on layer 9 with the wall's overlays
		// kept; a third tap returns to the camera.
		Assert.Equal(new[] { "Room/1W", "Room/1W_FALLENSTEPS", "Item/PHOTOFRAME" }, new[] { p.Layer(0), p.Layer(1), p.Layer(9) });
		p.Tap(300, 700);
		Assert.Equal(new[] { "Room/1N", "Item/PHOTOFRAME" }, new[] { p.Layer(0), p.Layer(9) });
		p.Tap(300, 700);
		Assert.Equal("Item/CAMERA", p.Layer(0));
	}

	[Fact]
	public void J7_ReadBook(){
		Player p = Resume("1S", "CLOCKLOCK", "REDBOOK=1");
		p.Press("box 1");
		p.Press("box 1");
		p.Tap(300, 900);
		Assert.Equal("Item/OPENREDBOOK", p.Layer(0));
		p.Tap(300, 900);
		Assert.Equal("Item/OPENREDBOOK", p.Layer(0));
		p.Tap(120, 660);
		Assert.Equal("Item/BOOKDOOR", p.Layer(0));
		// Reaching the door page alone leaves checkClock false; the next page sets it and writes
		// CHECKCLOCK at once, without Quit.
		Assert.False(p.game.checkClock);
		p.Tap(300, 900);
		Assert.Equal("Item/BOOKROOM", p.Layer(0));
		Assert.Equal("True", PlayerPrefs.GetString("CHECKCLOCK"));
		p.Tap(300, 900);
		Assert.Equal("Item/BOOKCLOCK", p.Layer(0));
	}

	[Fact]
	public void J8_StepsPuzzle(){
		Player p = new Player();
		p.Press("left");
		p.Tap(100, 470);
		p.Tap(300, 900);
		p.Press("return");
		p.Press("return");
		p.Tap(100, 800);
		Assert.Equal("CloseUp/STEPS", p.Layer(0));
		// This top-down order holds; RuleTests shows that another order drops the steps.
		PlaceSteps(p, "BLUESTEP", "REDSTEP", "ORANGESTEP", "MAGENTASTEP");
		Assert.Equal("CloseUp/STEPS4_M", p.Layer(4));
		p.Tap(300, 700);
		Assert.Equal("CloseUp/UPPERSTEPS_BOOK", p.Layer(0));
	}

	[Fact]
	public void J9_ClockPuzzle(){
		Player p = Resume("1S", "CLOCKLOCK CHECKCLOCK", "REDBOOK=1");
		p.Tap(140, 750);
		Assert.Equal(new[] { "CloseUp/S3", "CloseUp/L0" }, new[] { p.Layer(1), p.Layer(2) });
		// From S3 and L0, four taps at 375,500 make L4 and six taps at 225,500 make S9.
		Taps(p, 4, 375, 500);
		Taps(p, 6, 225, 500);
		Assert.Equal("CloseUp/CLOCK_OPEN_GLASS", p.Layer(0));
		p.Tap(300, 700);
		Assert.Equal("Item/EYEGLASS", p.Layer(0));
	}

	[Fact]
	public void J10_DoorSequence(){
		Player p = Resume("1N", "", "REDBOOK=1 BLACKBOOK=1");
		// The 1N door leads to 1S; with both books, the seven doors that follow reach Room/2R.
		Doors(p, "1N");
		Assert.Equal("1S", p.game.directionName);
		Doors(p, "1W 1S 1N 1W 1S 1E");
		Assert.Equal(new[] { "Room/2R", "Room/2E" }, new[] { p.Layer(0), p.Layer(2) });
	}

	[Fact]
	public void J11_CageLock(){
		Player p = Resume("2E", "DOORGIMMICK CAGELOCK", "EYEGLASS=1");
		p.Press("box 1");
		p.Tap(300, 900);
		// The numbers seen through the eyeglass are what let CageCode open the cage; RuleTests
		// shows that the same code only clicks before they are seen.
		Assert.Equal("Room/2E_NUM", p.Layer(4));
		p.Tap(300, 600);
		CageCode(p);
		Assert.Equal("CloseUp/BIRDCAGE_OPEN_BOOK", p.Layer(0));
		Assert.Equal(9, PlayerPrefs.GetInt("EYEGLASS"));
		p.Tap(300, 900);
		Assert.Equal("Item/PURPLEBOOK", p.Layer(0));
	}

	[Fact]
	public void J12_KeyAndDragonDoor(){
		Player p = Resume("2E", "DOORGIMMICK", "PURPLEBOOK=1 KEYPOSITION=1");
		Face(p, "2N");
		Assert.Equal("Room/2R_KEY_L", p.Layer(3));
		p.Tap(300, 600);
		Assert.Equal("Room/2R_OPEN4", p.Layer(0));
		Doors(p, "2S 2E 2W");
		// dragonDoorGimmick is set after the doors 2S, 2E and 2W; after that, the 2N door leads to
		// Room/3N.
		Assert.True(p.game.dragonDoorGimmick);
		Doors(p, "2N");
		Assert.Equal("Room/3N", p.Layer(0));
	}

	[Fact]
	public void J13_BooksInFrames(){
		Player p = Resume("3S", "DOORGIMMICK DRAGONDOORGIMMICK", "REDBOOK=1 BLACKBOOK=1 PURPLEBOOK=1");
		string[] books = { "PURPLEBOOK", "REDBOOK", "BLACKBOOK" };
		float[] frames = { 160, 300, 440 };
		for(int i = 0; i < 3; i++){
			// The result of return is ignored: on the first pass the view is the room, where the
			// button may be hidden.
			p.Press("return");
			p.Tap(frames[i], 780);
			Hold(p, books[i]);
			p.Tap(300, 900);
		}
		Assert.Equal("Room/3N_OPEN4", p.Layer(0));
		Assert.True(Sound(p, 1).isPlaying);
	}

	[Fact]
	public void J14_TheKeyAndTheEnding(){
		Player p = Resume("3N", "DOORGIMMICK DRAGONDOORGIMMICK BOOKSGIMMICK", "SWORD=1");
		p.Tap(300, 700);
		Assert.Equal("CloseUp/THEKEY", p.Layer(0));
		Hold(p, "SWORD");
		// The first try at 400,700 traps back to 1N and keeps the sword; the same move after the
		// trap succeeds and uses the sword up.
		p.Tap(400, 700);
		Assert.Equal("Room/1N_LAST", p.Layer(0));
		Assert.Equal("SWORD", Boxes(p)[0]);
		p.Tap(300, 600);
		p.Tap(300, 700);
		Hold(p, "SWORD");
		p.Tap(400, 700);
		Assert.Equal("Room/3N_LASTSWORD1", p.Layer(0));
		Assert.Equal("BLANK", Boxes(p)[0]);
		p.Tap(300, 700);
		Assert.Contains("buttons: info\nend: ETC/ENDSCENE1, ETC/THANKYOU shown", p.Screen());
		HashSet<string> seen = new HashSet<string>();
		// 120 frames are 2 s at 1/60 s each; four distinct end images must show in that time.
		for(int i = 0; i < 120; i++){
			p.Frame();
			seen.Add(Regex.Match(p.Screen(), @"ETC/ENDSCENE\d").Value);
		}
		Assert.Equal(4, seen.Count);
	}

	[Fact]
	public void J15_InformationMenu(){
		Player p = new Player();
		p.Press("info");
		Assert.Contains("window: ETC/INFOLIST", p.Screen());
		p.Tap(230, 600);
		Taps(p, 4, 300, 500);
		Assert.Contains("window: ETC/HOW5", p.Screen());
		// A tap past HOW5 goes back to the list, where 370,750 opens the language choice.
		p.Tap(300, 500);
		p.Tap(370, 750);
		Assert.Contains("window: ETC/SELECTLANGUAGE", p.Screen());
		p.Tap(300, 680);
		Assert.Equal("True", PlayerPrefs.GetString("JAPANMODE"));
		p.Tap(230, 600);
		Assert.Contains("window: ETC/HOW1_J", p.Screen());
		// Five taps run HOW1_J to HOW5_J and back to the list; the list's 370,600 and 230,750 then
		// write to the captured console.
		Taps(p, 5, 300, 500);
		p.Tap(370, 600);
		Assert.Contains("would open the URL https://", output.ToString());
		p.Tap(230, 750);
		Assert.Contains("would load the scene Title", output.ToString());
		p.Tap(500, 880);
		Assert.DoesNotContain("window:", p.Screen());
		Assert.Contains("an interstitial ad is shown", output.ToString());
	}

	[Fact]
	public void J16_Hints(){
		Player p = Resume("1N", "JAPANMODE FALLENSTEPS CAGELOCK CLOCKLOCK");
		p.Tap(500, 600);
		p.Tap(300, 900);
		Assert.Contains("alert: ETC/TIPSSELECT_J", p.Screen());
		p.Press("no");
		Assert.DoesNotContain("alert:", p.Screen());
		Assert.Equal("CloseUp/SPRING_CAMERA", p.Layer(0));
		p.Tap(300, 900);
		p.Press("yes");
		// Yes shows a rewarded ad, then TIPS0; 300,500 opens TIPS1, and 200,450 opens its answer,
		// TIPS101.
		Assert.Contains("a rewarded ad is shown", output.ToString());
		Assert.Contains("window: Tips/TIPS0", p.Screen());
		p.Tap(300, 500);
		Assert.Contains("window: Tips/TIPS1", p.Screen());
		p.Tap(200, 450);
		Assert.Contains("window: Tips/TIPS101", p.Screen());
		p.Tap(500, 880);
		Assert.DoesNotContain("window:", p.Screen());
		// Closing a hint shows no interstitial, unlike closing the information menu in J15.
		Assert.DoesNotContain("interstitial", output.ToString());
	}
}
