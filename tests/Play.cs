using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game through example/'s Player and plays it as a player would.
/// </summary>
public abstract class Play {
	protected readonly StringWriter output = new StringWriter();

	protected Play(){
		PlayerPrefs.DeleteAll();
		UnityEngine.Screen.width = 600;
		UnityEngine.Screen.height = 1024;
		Console.SetOut(output);
	}

	/// <summary>Starts from a save that LoadData reads: the wall, the flags saved as "True", and ints such as item statuses ("SWORD=1").</summary>
	protected static Player Resume(string wall, string flags, string ints = ""){
		PlayerPrefs.SetInt("CHAPTERNUM", 1);
		PlayerPrefs.SetString("DIRECTION", wall);
		foreach(string flag in flags.Split(' ', StringSplitOptions.RemoveEmptyEntries)){
			PlayerPrefs.SetString(flag, "True");
		}
		foreach(string pair in ints.Split(' ', StringSplitOptions.RemoveEmptyEntries)){
			string[] keyValue = pair.Split('=');
			PlayerPrefs.SetInt(keyValue[0], int.Parse(keyValue[1]));
		}
		return new Player();
	}

	protected static string[] Boxes(Player p){
		return p.boxes.Select(b => b.itemName).ToArray();
	}

	/// <summary>Holds an item: presses the box that shows it.</summary>
	protected static void Hold(Player p, string item){
		int box = Array.IndexOf(Boxes(p), item);
		Assert.True(box >= 0, item + " is in no box");
		Assert.True(p.Press("box " + (box + 1)));
	}

	/// <summary>Turns left until the wall is in view.</summary>
	protected static void Face(Player p, string wall){
		for(int i = 0; i < 4 && p.game.directionName != wall; i++){
			p.Press("left");
		}
		Assert.Equal(wall, p.game.directionName);
	}

	/// <summary>On each wall in turn, taps its door.</summary>
	protected static void Doors(Player p, string walls){
		foreach(string wall in walls.Split(' ')){
			Face(p, wall);
			p.Tap(300, 600);
		}
	}

	protected static void Taps(Player p, int count, float x, float y){
		for(int i = 0; i < count; i++){
			p.Tap(x, y);
		}
	}

	/// <summary>On the staircase, places the held steps from the top slot down.</summary>
	protected static void PlaceSteps(Player p, params string[] order){
		float[] slots = { 840, 700, 560, 450 };
		for(int i = 0; i < 4; i++){
			Hold(p, order[i]);
			p.Tap(300, slots[i]);
		}
	}

	/// <summary>On 1E: opens the cage's lock, sets 2 3 4 1 and presses its button.</summary>
	protected static void CageCode(Player p){
		p.Tap(500, 720);
		p.Tap(275, 600);
		Taps(p, 2, 210, 720);
		Taps(p, 3, 315, 720);
		Taps(p, 4, 420, 720);
		Taps(p, 1, 525, 720);
		p.Tap(80, 720);
	}

	protected static AudioSource Sound(Player p, int index){
		return p.game.GetComponents<AudioSource>()[index];
	}
}
