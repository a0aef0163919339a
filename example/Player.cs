using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: builds the game's scene in code, calls Awake and Start, runs frames,
/// and turns commands into taps and button presses.
/// </summary>
public class Player {
	const float FRAME = 1f / 60f;
	static readonly string[] ITEMS = { "CAMERA", "SWORD", "REDBOOK", "BLACKBOOK", "PURPLEBOOK", "REDSTEP", "ORANGESTEP", "MAGENTASTEP", "BLUESTEP", "EYEGLASS" };

	public readonly GameController game;
	readonly SpriteRenderer[] layers;
	readonly SpriteRenderer endScene;
	/// <summary>The seven item boxes, in order; the game holds them as itemBox1 to itemBox7.</summary>
	public readonly ItemBox[] boxes = new ItemBox[7];
	readonly Dictionary<string, (Component part, Action press)> buttons = new Dictionary<string, (Component, Action)>();

	public Player(){
		MonoBehaviour.StopAllCoroutinesEverywhere();
		GameObject controller = new GameObject("GameController");
		for(int i = 0; i < 27; i++){
			controller.AddComponent<AudioSource>();
		}
		game = controller.AddComponent<GameController>();

		SceneLayers sceneLayers = new GameObject("SceneLayers").AddComponent<SceneLayers>();
		layers = new SpriteRenderer[10];
		GameObject[] layerObjects = new GameObject[10];
		for(int i = 0; i < 10; i++){
			layerObjects[i] = new GameObject(i == 0 ? "BASE" : "OVERLAY" + i);
			layers[i] = layerObjects[i].AddComponent<SpriteRenderer>();
		}
		sceneLayers.baseLayer = layerObjects[0];
		sceneLayers.overLay1 = layerObjects[1];
		sceneLayers.overLay2 = layerObjects[2];
		sceneLayers.overLay3 = layerObjects[3];
		sceneLayers.overLay4 = layerObjects[4];
		sceneLayers.overLay5 = layerObjects[5];
		sceneLayers.overLay6 = layerObjects[6];
		sceneLayers.overLay7 = layerObjects[7];
		sceneLayers.overLay8 = layerObjects[8];
		sceneLayers.overLay9 = layerObjects[9];
		game.currentScene = sceneLayers;
		game.fadingMask = SceneObject<SpriteRenderer>("FADINGMASK");
		game.thankYou = SceneObject<SpriteRenderer>("THANKYOU");
		game.informationWindow = SceneObject<SpriteRenderer>("INFORMATION");
		game.alert = SceneObject<Image>("ALERT");
		GameObject end = new GameObject("EndScene");
		end.transform.position = new Vector3(0f, -1100f, 0f);
		endScene = end.AddComponent<SpriteRenderer>();
		new GameObject("INFOBASE");

		game.goRightButton = AddButton("right", game.OnGoRightButtonClicked);
		game.goLeftButton = AddButton("left", game.OnGoLeftButtonClicked);
		game.returnButton = AddButton("return", game.OnReturnButtonClicked);
		game.informationButton = AddButton("info", game.OnInformationButtonClicked);
		game.leftButton = AddButton("yes", game.OnLeftButtonClicked);
		game.rightButton = AddButton("no", game.OnRightButtonClicked);
		Action[] boxHandlers = { game.OnItemBox1Clicked, game.OnItemBox2Clicked, game.OnItemBox3Clicked, game.OnItemBox4Clicked, game.OnItemBox5Clicked, game.OnItemBox6Clicked, game.OnItemBox7Clicked };
		Image[] boxImages = new Image[7];
		for(int i = 0; i < 7; i++){
			boxes[i] = new GameObject("ITEMBOX" + (i + 1)).AddComponent<ItemBox>();
			boxImages[i] = new GameObject("ITEMBOXIMAGE" + (i + 1)).AddComponent<Image>();
			buttons["box " + (i + 1)] = (boxes[i], boxHandlers[i]);
		}
		game.itemBox1 = boxes[0]; game.itemBox2 = boxes[1]; game.itemBox3 = boxes[2]; game.itemBox4 = boxes[3];
		game.itemBox5 = boxes[4]; game.itemBox6 = boxes[5]; game.itemBox7 = boxes[6];
		game.itemBoxImage1 = boxImages[0]; game.itemBoxImage2 = boxImages[1]; game.itemBoxImage3 = boxImages[2]; game.itemBoxImage4 = boxImages[3];
		game.itemBoxImage5 = boxImages[4]; game.itemBoxImage6 = boxImages[5]; game.itemBoxImage7 = boxImages[6];

		game.item = ITEMS.Select(NewItem).ToArray();
		game.blankItem = NewItem("BLANK");
		game.leftArrow = NewItem("LeftArrow");
		game.rightArrow = NewItem("RightArrow");
		game.ownItem = new Item[12];

		// The inspector values a new game starts from; LoadData replaces them from a save.
		game.directionName = "1N";
		game.fallenSteps = true;
		game.cageLock = true;
		game.clockLock = true;

		game.SendMessage("Awake");
		game.SendMessage("Start");
		RunFrames();
	}

	static Scene SceneObject<T>(string name) where T : Component, new() {
		GameObject gameObject = new GameObject(name);
		gameObject.AddComponent<T>();
		return gameObject.AddComponent<Scene>();
	}

	static Item NewItem(string name){
		return new Item { itemName = name, itemImageSmall = Resources.Load<Sprite>("ItemSmall/" + name) };
	}

	Button AddButton(string command, Action press){
		Button button = new GameObject(command.ToUpper() + "BUTTON").AddComponent<Button>();
		button.gameObject.AddComponent<Image>();
		buttons[command] = (button, press);
		return button;
	}

	/// <summary>Runs frames until no coroutine waits, at most 10 s of game time.</summary>
	public void RunFrames(){
		for(int frame = 0; frame < 600 && MonoBehaviour.CoroutinesWaiting; frame++){
			Frame();
		}
	}

	/// <summary>One frame: Update, then the coroutines that are due.</summary>
	public void Frame(){
		game.SendMessage("Update");
		MonoBehaviour.AdvanceFrame(FRAME);
	}

	/// <summary>A touch released at screen pixel x, y (y from the bottom), then frames until the game is idle.</summary>
	public void Tap(float x, float y){
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.mouseButtonUp = true;
		Frame();
		Input.mouseButtonUp = false;
		RunFrames();
	}

	/// <summary>Presses a button (left, right, return, info, yes, no, box N); a hidden one can't be pressed.</summary>
	public bool Press(string command){
		var (part, press) = buttons[command];
		if(!part.gameObject.activeSelf){
			return false;
		}
		press();
		RunFrames();
		return true;
	}

	/// <summary>Carries out one typed command and returns what to print; null for quit.</summary>
	public string Command(string line){
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words[0] == "quit"){
			Quit();
			return null;
		}
		if(words[0] == "tap" && words.Length == 3){
			Tap(float.Parse(words[1]), float.Parse(words[2]));
		}else if(buttons.ContainsKey(line.Trim())){
			if(!Press(line.Trim())){
				return line.Trim() + " is hidden and can't be pressed\n" + Screen();
			}
		}else{
			return "unknown command: " + line;
		}
		return Screen();
	}

	/// <summary>As Unity does on quit: the game saves, then PlayerPrefs are written to disk.</summary>
	public void Quit(){
		game.SendMessage("OnApplicationQuit");
		PlayerPrefs.Save();
	}

	/// <summary>The resource path of layer i's sprite (0 the base, 1 to 9 the overlays), or null.</summary>
	public string Layer(int i){
		return layers[i].sprite?.name;
	}

	public string Screen(){
		List<string> lines = new List<string>();
		lines.Add("layers: " + string.Join(" ", Enumerable.Range(0, 10).Where(i => Layer(i) != null).Select(i => i + ":" + Layer(i))));
		if(game.informationWindow.gameObject.activeSelf){
			lines.Add("window: " + game.informationWindow.GetComponent<SpriteRenderer>().sprite?.name);
		}
		if(game.alert.gameObject.activeSelf){
			lines.Add("alert: " + game.alert.GetComponent<Image>().sprite?.name);
		}
		lines.Add("boxes: " + string.Join(" ", boxes.Select(b => b.isSelected ? "[" + b.itemName + "]" : b.itemName)));
		lines.Add("buttons: " + string.Join(" ", buttons.Where(b => b.Value.part is Button && b.Value.part.gameObject.activeSelf).Select(b => b.Key)));
		if(game.endFlag){
			SpriteRenderer thankYou = game.thankYou.GetComponent<SpriteRenderer>();
			lines.Add("end: " + endScene.sprite?.name + (thankYou.material.color.a > 0f ? ", " + thankYou.sprite?.name + " shown" : ""));
		}
		return string.Join("\n", lines);
	}
}
