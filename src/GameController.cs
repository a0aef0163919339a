/*
 * Runs a tap-driven room-escape game from one Unity MonoBehaviour. Update reads each button
 * release and passes it to CheckAction, which tests the tap against TouchPoint rectangles defined
 * in a 600x1024 reference space and changes puzzle flags, item statuses or the current view.
 * SetScene then rebuilds the picture from that state: one base sprite and up to nine overlay
 * sprites, loaded from Resources by path, then the navigation buttons and the item bar. The shared
 * state is directionName (room digit plus compass letter), sceneName (a close-up, or "BLANK" for
 * the room view), itemMode (viewing a held item) and the itemStatus of each entry in the item
 * array. Coroutines play timed animations while disabledUI blocks input, SaveData writes progress
 * to PlayerPrefs and LoadData restores it in Start; an information window, a hint flow gated on
 * Maio.CanShow, and AdMob interstitials run alongside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

#region -----Field-----
	/// <summary>
	/// Rebuilt by RequestInterstitial each time the information window opens; CheckInformation
	/// shows it on close if it has loaded and the window was not on the tips page.
	/// </summary>
	private InterstitialAd interstitial;
	private AdRequest request;
	/// <summary>
	/// Reset to false by every RequestInterstitial and set to true by HandleAdClosed when the
	/// current ad is dismissed.
	/// </summary>
	private bool is_close_interstitial = false;

	/// <summary>
	/// Reference screen size in which every TouchPoint rectangle is expressed; AdjustTouchPoint
	/// divides these by the real screen size so taps can be scaled into this space.
	/// </summary>
	const float refWidth = 600f;
	const float refHeight = 1024f;
	private float adjustWidth;
	private float adjustHeight;
	
	/// <summary>
	/// Values of informationStatus; they pick the image DisplayInformation loads and the set of
	/// rectangles CheckInformation tests.
	/// </summary>
	const int COVER = 0;
	const int HOWTO = 1;
	const int LANGUAGE = 2;
	const int TIPS = 3;
	
	/// <summary>
	/// Values of alertNum given to ShowAlert. Both load the same images; only TIPS_SELECT leads
	/// anywhere when the left button is pressed.
	/// </summary>
	const int TIPS_SELECT = 1;
	const int TIPS_ERROR = 2;
	
	/// <summary>
	/// Values stored in Item.itemStatus and persisted as ints. ORIGIN means the item still shows in
	/// its room or close-up (GetItemStatus also returns it for unknown names), OWNED puts it in the
	/// item bar, PLACED1 to PLACED5 name the slot it occupies in a frame, step or sword puzzle, and
	/// DISPOSED means it is used up and drawn nowhere.
	/// </summary>
	const int ORIGIN = 0;
	const int OWNED = 1;
	const int PLACED1 = 2;
	const int PLACED2 = 3;
	const int PLACED3 = 4;
	const int PLACED4 = 5;
	const int PLACED5 = 6;
	const int DISPOSED = 9;
	/// <summary>
	/// Supplies the base layer and nine overlay objects whose SpriteRenderers Start caches;
	/// SetScene and the animations draw only through those cached renderers.
	/// </summary>
	public SceneLayers currentScene;
	public Scene fadingMask;
	public Scene thankYou;
	public Scene informationWindow;
	Vector3 touchPos;
	/// <summary>
	/// Two characters: room digit, then N, E, S or W. It doubles as the room sprite name, so "2E"
	/// draws Room/2R with Room/2E on top. The turn buttons, SetScene and RoomChangeAnime use
	/// Substring on both positions, so a shorter value would throw.
	/// </summary>
	public string directionName;
	public string sceneName;
	/// <summary>
	/// hotItemName is the item selected once in the bar, ready to use on the scene; currentItemName
	/// is the item opened full-screen while itemMode is true. "BLANK" means none.
	/// </summary>
	public string hotItemName;
	public string currentItemName;
	/// <summary>
	/// While true, Update ignores taps and the buttons return early; each animation sets it at its
	/// start and clears it at its end.
	/// </summary>
	public bool disabledUI;
	public bool itemMode;
	public bool gotItem;
	public bool japanMode = false;
	public bool endFlag = false;
	public bool buttonStat = true;
	/// <summary>
	/// 0 (or no saved value) marks a fresh game in LoadData, which then starts it at 1; EndAnime
	/// sets 2.
	/// </summary>
	public int chapterNum;
	public int alertNum;
	public float fadingAlpha;
	public float overWrapAlpha;
	public float fadeTime;
	public float counter;
	public Button goRightButton;
	public Button goLeftButton;
	public Button returnButton;
	public Button informationButton;
	SpriteRenderer baseSprite;
	SpriteRenderer ol1Sprite;
	SpriteRenderer ol2Sprite;
	SpriteRenderer ol3Sprite;
	SpriteRenderer ol4Sprite;
	SpriteRenderer ol5Sprite;
	SpriteRenderer ol6Sprite;
	SpriteRenderer ol7Sprite;
	SpriteRenderer ol8Sprite;
	SpriteRenderer ol9Sprite;
	SpriteRenderer fadingSprite;
	SpriteRenderer thankYouSprite;
	SpriteRenderer informationSprite;
	SpriteRenderer endSceneSprite;
	GameObject endScene;
	GameObject infoBase;
	public Button leftButton;
	public Button rightButton;
	public Scene alert;
	Image leftButtonImage;
	Image rightButtonImage;
	Image alertImage;
	/// <summary>
	/// Fade clock shared by every fade loop: time counts down (or up in EndAnimeNext) and alpha is
	/// time divided by fadetime, so fadetime is the fade length in seconds.
	/// </summary>
	float time;
	public float fadetime;
	/// <summary>
	/// Master list of items. GetItemStatus and SetItemStatus match on itemName and use the first
	/// match; the array order also sets the order in the item bar.
	/// </summary>
	public Item[] item;
	public ItemBox itemBox1;
	public ItemBox itemBox2;
	public ItemBox itemBox3;
	public ItemBox itemBox4;
	public ItemBox itemBox5;
	public ItemBox itemBox6;
	public ItemBox itemBox7;
	public Image itemBoxImage1;
	public Image itemBoxImage2;
	public Image itemBoxImage3;
	public Image itemBoxImage4;
	public Image itemBoxImage5;
	public Image itemBoxImage6;
	public Image itemBoxImage7;
	Image itemImage1;
	Image itemImage2;
	Image itemImage3;
	Image itemImage4;
	Image itemImage5;
	Image itemImage6;
	Image itemImage7;
	/// <summary>
	/// ClearOwnItems fills ownItem with this entry and ListUpOwnItems looks for free slots by
	/// itemName == "BLANK", so the bar fills only if this entry's itemName is "BLANK".
	/// </summary>
	public Item blankItem;
	public Item leftArrow;
	public Item rightArrow;
	/// <summary>
	/// Owned items in bar order. DisplayItems reads indices 0 to 11, so the array needs at least
	/// twelve entries.
	/// </summary>
	public Item[] ownItem;
	/// <summary>
	/// True shows the first bar page, false the second; the arrow boxes flip it, and it only
	/// matters when eight or more items are owned.
	/// </summary>
	bool itemBoxPage;
	bool informationMode;
	/// <summary>
	/// One of COVER, HOWTO, LANGUAGE or TIPS while the information window is open.
	/// </summary>
	public int informationStatus;
	public int howtoPage;
	/// <summary>
	/// Full resource paths of the ten layers from the last SetScene, with "BLANK" for an empty
	/// layer; CameraFlashAnime copies them as a photo.
	/// </summary>
	string baseStr;
	string ol1Str;
	string ol2Str;
	string ol3Str;
	string ol4Str;
	string ol5Str;
	string ol6Str;
	string ol7Str;
	string ol8Str;
	string ol9Str;
	/// <summary>
	/// photoImg0 to photoImg8 hold the newest photo and photoImg10 to photoImg18 the one before, as
	/// layer paths with "BLANK" for empty layers. SaveData does not write them and Start resets
	/// them, so photos last only for the session.
	/// </summary>
	string photoImg0;
	string photoImg1;
	string photoImg2;
	string photoImg3;
	string photoImg4;
	string photoImg5;
	string photoImg6;
	string photoImg7;
	string photoImg8;
	string photoImg10;
	string photoImg11;
	string photoImg12;
	string photoImg13;
	string photoImg14;
	string photoImg15;
	string photoImg16;
	string photoImg17;
	string photoImg18;
	/// <summary>
	/// sceneLook marks the clock shelf as open in the CLOCK close-up; itemLook marks a book as
	/// opened in item view. Turning resets sceneLook, and leaving item view resets itemLook.
	/// </summary>
	public bool sceneLook = false;
	public bool sceneLook2 = false;
	public bool itemLook = false;
	public bool itemLook2 = false;
	/// <summary>
	/// Stack of scene names: StockScene pushes onto sceneStock1 and the Return button pops it. Only
	/// the SPRING-to-OKE move pushes, so Return from any other close-up finds "BLANK" and goes back
	/// to the room view.
	/// </summary>
	public string sceneStock1 = "BLANK";
	public string sceneStock2 = "BLANK";
	public string sceneStock3 = "BLANK";
	public string sceneStock4 = "BLANK";
	/// <summary>
	/// dragonDoorOpen draws the room-2 door open until the next turn. correctDoor makes the next
	/// RoomChangeAnime play the chime and wait an extra 0.8 seconds, once.
	/// </summary>
	public bool dragonDoorOpen = false;
	public bool correctDoor = false;
	/// <summary>
	/// gimmickTrigger counts progress through the room-1 door sequence (0 to 6), and later the
	/// dragon-door openings in room 2. gimmickTrigger2 counts taps on the soil close-up.
	/// </summary>
	public int gimmickTrigger;
	public int gimmickTrigger2;
	/// <summary>
	/// Item-view page of the camera: 0 is the camera itself, 1 the newest photo, 2 the older one.
	/// </summary>
	public int nowPhoto = 0;
	/// <summary>
	/// In CAGELOCK these are the four dials, each 0 to 9. In CLOCK, num1 and num2 are hand
	/// positions from 0 to 11.
	/// </summary>
	public int num1 = 0;
	public int num2 = 0;
	public int num3 = 0;
	public int num4 = 0;
	/// <summary>
	/// Red book page, 0 to 3, as drawn by SetScene.
	/// </summary>
	public int bookPage;
	/// <summary>
	/// Where the key is in room 2: 1/2 are the left/right displays on 2N, 3/4 on 2E, 5/6 on 2S and
	/// 7/8 on 2W; odd means left. 0 shows the key nowhere.
	/// </summary>
	public int keyPosition;
	/// <summary>
	/// Hint page in the tips window: 0 is the cover, 1 to 9 a hint, and hint+100 its answer.
	/// CheckInformation sets -1 on close; Update then answers the first tap after the window
	/// reopens by resetting to 0 and redrawing, not by checking the tap.
	/// </summary>
	public int tipsNum;
	/// <summary>
	/// Hint number chosen on SPRING or TREE; the tips cover opens this page.
	/// </summary>
	public int nowTips;
	public bool swordLock;
	/// <summary>
	/// True while the four steps lie fallen in 1W; SetScene then draws them on the floor in place
	/// of the step overlays.
	/// </summary>
	public bool fallenSteps;
	public bool cageLock;
	public bool clockLock;
	/// <summary>
	/// One flag per step slot, true while a step sits in it; CheckSteps judges the order only when
	/// all four are true.
	/// </summary>
	public bool step1;
	public bool step2;
	public bool step3;
	public bool step4;
	/// <summary>
	/// Set when the red book reaches its clock page or hint 3 is chosen; the clock does not unlock
	/// without it.
	/// </summary>
	public bool checkClock = false;
	/// <summary>
	/// Set the first time a room-2 wall is drawn while EYEGLASS is selected; the cage combination
	/// is refused until then.
	/// </summary>
	public bool useGlass = false;
	/// <summary>
	/// Set after the first TrapAnime; from then on, placing the sword in slot 4 runs LastAnime, and
	/// the room-3 bird is drawn again.
	/// </summary>
	public bool firstTrap = false;
	/// <summary>
	/// Set after the first climb; from then on, the steps in 1W open UPPERSTEPS directly.
	/// </summary>
	public bool firstSteps = false;
	/// <summary>
	/// Stage flags, each set when its puzzle is solved. The hint chooser on SPRING and TREE tests
	/// them in the order the stages are played.
	/// </summary>
	public bool stepsGimmick = false;
	public bool doorGimmick = false;
	public bool dragonDoorGimmick = false;
	public bool booksGimmick = false;
	public bool lastGimmick = false;
	/// <summary>
	/// Assigned in SetSound by index from this GameObject's AudioSource components.
	/// </summary>
	private AudioSource airlockSound;
	private AudioSource bossSound;
	private AudioSource breakSound;
	private AudioSource cameraSound;
	private AudioSource clickSound;
	private AudioSource doorCloseSound;
	private AudioSource lockedSound;
	private AudioSource fallSound;
	private AudioSource getSound;
	private AudioSource howlSound;
	private AudioSource howl2Sound;
	private AudioSource ironDoorSound;
	private AudioSource dropSound;
	private AudioSource keyChainSound;
	private AudioSource ladderSound;
	private AudioSource metallicSound;
	private AudioSource moveSound;
	private AudioSource paperSound;
	private AudioSource pingpongSound;
	private AudioSource popBGMSound;
	private AudioSource sceneChangeSound;
	private AudioSource searchSound;
	private AudioSource shelfOpenSound;
	private AudioSource throwSound;
	private AudioSource unlockSound;
	private AudioSource unlock2Sound;
	private AudioSource walkSound;

	//Position
	private TouchPoint allPos;
	/// <summary>
	/// Tap rectangles in reference units, built in SetPos and tested by CheckTouchPos.
	/// </summary>
	private TouchPoint windowClosePos;
	private TouchPoint titlePos;
	private TouchPoint howtoPos;
	private TouchPoint languagePos;
	private TouchPoint windowAllPos;
	private TouchPoint japanesePos;
	private TouchPoint englishPos;
	private TouchPoint morePos;
	private TouchPoint resultPos;
	private TouchPoint doorPos;
	private TouchPoint dragonDoorPos;
	private TouchPoint leftPos;
	private TouchPoint rightPos;
	private TouchPoint keyLeftPos;
	private TouchPoint keyRightPos;
	private TouchPoint leftFloorPos;
	private TouchPoint rightFloorPos;
	private TouchPoint cameraPos;
	private TouchPoint redbookPos;
	private TouchPoint stepPos;
	private TouchPoint allStepPos;
	private TouchPoint step0Pos;
	private TouchPoint step1Pos;
	private TouchPoint step2Pos;
	private TouchPoint step3Pos;
	private TouchPoint step4Pos;
	private TouchPoint okePos;
	private TouchPoint blackbookPos;
	private TouchPoint buttonPos;
	private TouchPoint num1Pos;
	private TouchPoint num2Pos;
	private TouchPoint num3Pos;
	private TouchPoint num4Pos;
	private TouchPoint keyPos;
	private TouchPoint cagePos;
	private TouchPoint lockPos;
	private TouchPoint frame1Pos;
	private TouchPoint frame2Pos;
	private TouchPoint frame3Pos;
	private TouchPoint sword1Pos;
	private TouchPoint sword2Pos;
	private TouchPoint sword3Pos;
	private TouchPoint sword4Pos;
	private TouchPoint sword5Pos;
	private TouchPoint escapeDoorPos;
	private TouchPoint glassPos;
	private TouchPoint bookHousePos;
	private TouchPoint clockPos;
	private TouchPoint leftButtonPos;
	private TouchPoint rightButtonPos;
	private TouchPoint birdPos;
	private TouchPoint bird2Pos;

	/// <summary>
	/// Passed to Maio.Start at launch.
	/// </summary>
	public const string MEDIA_ID = "YOUR_MAIO_MEDIA_ID";
#endregion

#region -----Initialize-----
	void Start () {
		// The Maio handlers only write to the log; the ad flow itself runs through Maio.CanShow
		// and Maio.Show in CheckAction and ShowTips.
		Maio.OnInitialized += () => Debug.Log("Maio.OnInitialized");

        Maio.OnChangedCanShow += (zoneId, newValue) => Debug.Log(string.Format("Maio.OnChangedCanShow('{0}', {1})", zoneId, newValue));
        Maio.OnStartAd += (zoneId) => Debug.Log(string.Format("Maio.OnStartAd('{0}')", zoneId));
        Maio.OnFinishedAd += (zoneId, playtime, skipped, rewardParam) =>
        {
            Debug.Log(string.Format("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneId, playtime, skipped, rewardParam));
            if (!skipped)
            {
            }
        };
        Maio.OnClickedAd += (zoneId) => Debug.Log(string.Format("Maio.OnClickedAd('{0}')", zoneId));
        Maio.OnClosedAd += (zoneId) => Debug.Log(string.Format("Maio.OnClosedAd('{0}')", zoneId));
        Maio.OnFailed += (zoneId, reason) => Debug.Log(string.Format("Maio.OnFailed('{0}', {1}", zoneId, reason));

        Maio.Start(MEDIA_ID);

		// Cached once here because SetScene and every animation draw through these renderers many
		// times.
		baseSprite = currentScene.baseLayer.GetComponent<SpriteRenderer>();
		ol1Sprite = currentScene.overLay1.GetComponent<SpriteRenderer>();
		ol2Sprite = currentScene.overLay2.GetComponent<SpriteRenderer>();
		ol3Sprite = currentScene.overLay3.GetComponent<SpriteRenderer>();
		ol4Sprite = currentScene.overLay4.GetComponent<SpriteRenderer>();
		ol5Sprite = currentScene.overLay5.GetComponent<SpriteRenderer>();
		ol6Sprite = currentScene.overLay6.GetComponent<SpriteRenderer>();
		ol7Sprite = currentScene.overLay7.GetComponent<SpriteRenderer>();
		ol8Sprite = currentScene.overLay8.GetComponent<SpriteRenderer>();
		ol9Sprite = currentScene.overLay9.GetComponent<SpriteRenderer>();
		fadingSprite = fadingMask.GetComponent<SpriteRenderer>();
		thankYouSprite = thankYou.GetComponent<SpriteRenderer>();
		informationSprite = informationWindow.GetComponent<SpriteRenderer>();
		// GameObject.Find returns only active objects, so EndScene and INFOBASE must be active
		// when Start runs; they are hidden just below.
		endScene = GameObject.Find("EndScene");
		endSceneSprite = endScene.GetComponent<SpriteRenderer>();
		infoBase = GameObject.Find("INFOBASE");

		leftButtonImage = leftButton.GetComponent<Image>();
		rightButtonImage = rightButton.GetComponent<Image>();
		alertImage = alert.GetComponent<Image>();

		fadingAlpha = 0f;
		// The thank-you image starts fully transparent; EndAnimeNext fades it in at the end of the
		// game.
		thankYouSprite.material.color = new Color(1f,1f,1f,0f);

		informationWindow.gameObject.SetActive(false);
		infoBase.gameObject.SetActive(false);
		disabledUI = false;
		informationMode = false;
		itemImage1 = itemBoxImage1.GetComponent<Image>();
		itemImage2 = itemBoxImage2.GetComponent<Image>();
		itemImage3 = itemBoxImage3.GetComponent<Image>();
		itemImage4 = itemBoxImage4.GetComponent<Image>();
		itemImage5 = itemBoxImage5.GetComponent<Image>();
		itemImage6 = itemBoxImage6.GetComponent<Image>();
		itemImage7 = itemBoxImage7.GetComponent<Image>();
		// Order matters. Sounds must exist before the redraw in SwitchButtons(true), which touches
		// bossSound and getSound. The touch scale and rectangles come next. LoadData must run
		// before that first redraw so it uses the saved direction and statuses.
		SetSound();
		AdjustTouchPoint();
		SetPos();
		LoadData();
		SwitchButtons(true);
		ClearSelectedItemBox();
		ClearAlert();
		// Resets runtime-only state. sceneName is forced to "BLANK" even though LoadData restored
		// it, so every session resumes in the room view of the saved direction.
		itemBoxPage = true;
		informationMode = false;
		howtoPage = 0;
		gotItem = false;
		endFlag = false;
		currentItemName = hotItemName = "BLANK";
		sceneStock1 = sceneStock2 = sceneStock3 = sceneStock4 = "BLANK";
		sceneName = "BLANK";
		itemMode = false;
		sceneLook = sceneLook2 = itemLook = itemLook2 = false;
		gimmickTrigger = gimmickTrigger2 = nowPhoto = 0;
		num1 = num2 = num3 = num4 = 0;
		dragonDoorOpen = correctDoor = false;
		bookPage = 0;
		photoImg0 = photoImg1 = photoImg2 = photoImg3 = photoImg4 = photoImg5 = photoImg6 = photoImg7 = photoImg8 = "BLANK";
		photoImg10 = photoImg11 = photoImg12 = photoImg13 = photoImg14 = photoImg15 = photoImg16 = photoImg17 = photoImg18 = "BLANK";
		// Started by name, so it can be stopped with StopCoroutine("EntryProcedure").
		StartCoroutine("EntryProcedure");
	}
	
	/// <summary>
	/// Sets a white mask and draws the room behind it, waits 0.3 seconds, then FadeIn makes the
	/// mask opaque and fades it out over 0.2 seconds.
	/// </summary>
	IEnumerator EntryProcedure(){
		fadingSprite.sprite = Resources.Load<Sprite>("ETC/WHITE");
		SetScene();
		yield return new WaitForSeconds(0.3f);
		sceneChangeSound.Play();
		StartCoroutine("FadeIn",0.2f);
	}
#endregion 

#region -----Update-----

	/// <summary>
	/// Acts on release of the primary mouse button (or a tap). An open information window gets
	/// every tap; otherwise CheckAction gets it unless an animation or dialog has set disabledUI.
	/// </summary>
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			touchPos = Input.mousePosition;
			Debug.Log("X= "+touchPos.x+" Y= "+touchPos.y);
			if(informationMode){
				if(tipsNum < 0){
					tipsNum = 0;
					DisplayInformation();
				}else{
					CheckInformation();
				}
			}else if(!disabledUI){
				CheckAction();
			}
		}
	}

	void Awake()
	{
		// Runs before Start, so the first interstitial starts loading as early as possible.
		RequestInterstitial();
	}

	//アプリケーション終了時
	private void OnApplicationQuit(){
		// Music is stopped and progress written on quit, in addition to the saves made after each
		// change.
		popBGMSound.Stop();
		bossSound.Stop();
		SaveData();
	}

	public void RequestInterstitial()
	{
		string AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

		// A new interstitial is created each time the info menu opens, so the previous one is
		// destroyed first, whether or not it was shown and closed.
		if (interstitial != null)
		{
			interstitial.Destroy();
		}

		interstitial = new InterstitialAd(AD_UNIT_ID);
		request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		// The close handler is attached to each new ad object, since the previous one was
		// destroyed above.
		interstitial.OnAdClosed += HandleAdClosed;
		is_close_interstitial = false;
	}

	void HandleAdClosed(object sender, System.EventArgs e)
	{
		is_close_interstitial = true;
	}

	/// <summary>
	/// Holds disabledUI for 0.3 seconds so taps in that window are ignored.
	/// </summary>
	IEnumerator MomentStop(){
		disabledUI = true;
		yield return new WaitForSeconds(0.3f);
		disabledUI = false;
	}
#endregion

#region -----Go Button Event-----
	/// <summary>
	/// Turns clockwise (N to E to S to W to N) and keeps the room digit, so "2W" becomes "2N"; an
	/// unknown letter is kept as it is. The clock shelf and the room-2 door are closed again on
	/// every turn.
	/// </summary>
	public void OnGoRightButtonClicked(){
		if(disabledUI)return;
		searchSound.Play();
		string nowDirection = directionName.Substring(1,1);
		if(nowDirection == "N"){
			nowDirection = "E";
		}else if(nowDirection == "E"){
			nowDirection = "S";
		}else if(nowDirection == "S"){
			nowDirection = "W";
		}else if(nowDirection == "W"){
			nowDirection = "N";
		}
		
		sceneLook = sceneLook2 = false;
		dragonDoorOpen = false;
		directionName = directionName.Substring(0,1) + nowDirection;
		SetScene();
	}
    
	/// <summary>
	/// Turns counterclockwise (N to W to S to E to N), so "1N" becomes "1W"; otherwise it works
	/// like OnGoRightButtonClicked.
	/// </summary>
	public void OnGoLeftButtonClicked(){
		if(disabledUI)return;
		searchSound.Play();
		string nowDirection = directionName.Substring(1,1);
		if(nowDirection == "N"){
			nowDirection = "W";
		}else if(nowDirection == "W"){
			nowDirection = "S";
		}else if(nowDirection == "S"){
			nowDirection = "E";
		}else if(nowDirection == "E"){
			nowDirection = "N";
		}
		
		sceneLook = sceneLook2 = false;
		dragonDoorOpen = false;
		directionName = directionName.Substring(0,1) + nowDirection;
		SetScene();
	}
#endregion

#region -----Setting Button Event-----
	/// <summary>
	/// In item view, leaves it and resets the selection, photo page and book state. Otherwise pops
	/// the scene stack: from OKE entered via SPRING, the first press returns to SPRING and the next
	/// to the room view, since the stack then holds only "BLANK". The lock dials are reset as well.
	/// </summary>
	public void OnReturnButtonClicked(){
		if(disabledUI)return;
		if(itemMode){
			itemMode = false;
			hotItemName = currentItemName = "BLANK";
			nowPhoto = 0;
			itemLook = false;
			bookPage = 0;
			ClearSelectedItemBox();
		}else{
			sceneName = sceneStock1;
			sceneStock1 = sceneStock2;
			sceneStock2 = sceneStock3;
			sceneStock3 = sceneStock4;
			sceneStock4 = "BLANK";
			num1 = num2 = num3 = num4 = 0;
		}
		searchSound.Play();
		SetScene();
	}
#endregion

#region -----Scene Control-----
	/// <summary>
	/// Rebuilds the whole view from state. It clears all ten layers, picks paths into baseStr and
	/// ol1Str to ol9Str ("BLANK" meaning empty), prefixes "Room/" or "CloseUp/" (item-view paths
	/// are already complete), then loads each non-blank path into its layer. It is called after
	/// nearly every change, and the only puzzle state it writes is useGlass.
	/// </summary>
	public void SetScene(){
		for(int i = 0; i <= 9; i++){
			ClearSceneImage(i);
		}
		// Every layer starts as "BLANK" so each branch names only the layers it needs.
		baseStr = ol1Str = ol2Str = ol3Str = ol4Str = ol5Str = ol6Str = ol7Str = ol8Str = ol9Str = "BLANK";
		if(itemMode){
			// Item view base is "Item/" plus the item name, for example "Item/CAMERA".
			baseStr = "Item/"+currentItemName;
			if(currentItemName == "CAMERA"){
				// The photo pages show stored layer paths. With no photo yet, photoImg0 is "BLANK"
				// and the page shows a dark background; page 2 needs no fallback because
				// CheckAction skips it while photoImg10 is "BLANK".
				if(nowPhoto == 1){
					if(photoImg0 == "BLANK"){
						baseStr = "ETC/DARK";
					}else{
						baseStr = photoImg0;
					}
					ol1Str = photoImg1;
					ol2Str = photoImg2;
					ol3Str = photoImg3;
					ol4Str = photoImg4;
					ol5Str = photoImg5;
					ol6Str = photoImg6;
					ol7Str = photoImg7;
					ol8Str = photoImg8;
					ol9Str = "Item/PHOTOFRAME";
				}else if(nowPhoto == 2){
					baseStr = photoImg10;
					ol1Str = photoImg11;
					ol2Str = photoImg12;
					ol3Str = photoImg13;
					ol4Str = photoImg14;
					ol5Str = photoImg15;
					ol6Str = photoImg16;
					ol7Str = photoImg17;
					ol8Str = photoImg18;
					ol9Str = "Item/PHOTOFRAME";
				}
			}
			
			if(currentItemName == "REDBOOK" && itemLook){
				// Opened red book pages 0 to 3; the page turns in CheckAction only while clockLock
				// is true.
				switch(bookPage){
					case 0:
						baseStr = "Item/OPENREDBOOK";
					break;
					case 1:
						baseStr = "Item/BOOKDOOR";
					break;
					case 2:
						baseStr = "Item/BOOKROOM";
					break;
					case 3:
						baseStr = "Item/BOOKCLOCK";
					break;
				}
				ol1Str = "BLANK";
			}
			
			if(currentItemName == "BLACKBOOK" && itemLook){
				baseStr = "Item/OPENBLACKBOOK";
				ol1Str = "Item/BLANK";
			}
			
			if(currentItemName == "PURPLEBOOK" && itemLook){
				baseStr = "Item/OPENPURPLEBOOK";
				ol1Str = "BLANK";
			}
		}else if(sceneName == "BLANK"){
			// The room sprite is the direction itself, so "1E" loads Room/1E before overlays are
			// added.
			baseStr = directionName;
			if(directionName == "1N"){
				if(GetItemStatus("SWORD") == ORIGIN){
					ol1Str = "1N_SWORD";
				}
				if(dragonDoorGimmick){
					baseStr = "1N_LAST";
				}
			}else if(directionName == "1E"){
				if(cageLock){
					ol1Str = "1E_CAGE";
				}else if(GetItemStatus("PURPLEBOOK") == ORIGIN){
					ol1Str = "1E_CAGEOPEN_BOOK";
				}else{
					ol1Str = "1E_CAGEOPEN";
				}
			}else if(directionName == "1W"){
				if(GetItemStatus("SWORD") == ORIGIN){
					ol5Str = "1W_SWORD";
				}
				if(fallenSteps){
					ol1Str = "1W_FALLENSTEPS";
				}else{
					// Each step is drawn in the overlay of the slot it occupies. SortSteps keeps
					// at most one step per slot, so these switches never compete for the same
					// layer.
					switch(GetItemStatus("REDSTEP")){
						case PLACED1:	ol1Str = "1W_STEP1_R";	break;
						case PLACED2:	ol2Str = "1W_STEP2_R";	break;
						case PLACED3:	ol3Str = "1W_STEP3_R";	break;
						case PLACED4:	ol4Str = "1W_STEP4_R";	break;
					}
					switch(GetItemStatus("ORANGESTEP")){
						case PLACED1:	ol1Str = "1W_STEP1_O";	break;
						case PLACED2:	ol2Str = "1W_STEP2_O";	break;
						case PLACED3:	ol3Str = "1W_STEP3_O";	break;
						case PLACED4:	ol4Str = "1W_STEP4_O";	break;
					}
					switch(GetItemStatus("MAGENTASTEP")){
						case PLACED1:	ol1Str = "1W_STEP1_M";	break;
						case PLACED2:	ol2Str = "1W_STEP2_M";	break;
						case PLACED3:	ol3Str = "1W_STEP3_M";	break;
						case PLACED4:	ol4Str = "1W_STEP4_M";	break;
					}
					switch(GetItemStatus("BLUESTEP")){
						case PLACED1:	ol1Str = "1W_STEP1_B";	break;
						case PLACED2:	ol2Str = "1W_STEP2_B";	break;
						case PLACED3:	ol3Str = "1W_STEP3_B";	break;
						case PLACED4:	ol4Str = "1W_STEP4_B";	break;
					}
				}
			}else if(directionName == "1S"){
				if(GetItemStatus("REDBOOK") == ORIGIN){
					ol1Str = "1S_BOOK";
				}
				if(!clockLock){
					ol2Str = "1S_FIX";
				}
			}
			// ROOM 2
			if(directionName == "2N"){
				// All four room-2 walls share the base 2R (or 2R_OPEN4 while the door is open)
				// with the wall picture on ol2. The key is drawn when keyPosition is this wall's
				// pair: on 2N, 1 shows it left and 2 right.
				if(dragonDoorOpen){
					baseStr = "2R_OPEN4";
				}else{
					baseStr = "2R";
				}
				ol2Str = "2N";
				if(keyPosition == 1){
					ol3Str = "2R_KEY_L";
				}else if(keyPosition == 2){
					ol3Str = "2R_KEY_R";
				}
				// Holding the eyeglass reveals the number overlay; useGlass is saved only on its
				// first change, not on every redraw.
				if(hotItemName == "EYEGLASS"){
					if(!useGlass){
						useGlass = true;
						SaveData();
					}
					ol4Str = "2N_NUM";
				}
			}else if(directionName == "2E"){
				if(dragonDoorOpen){
					baseStr = "2R_OPEN4";
				}else{
					baseStr = "2R";
				}
				ol2Str = "2E";
				if(keyPosition == 3){
					ol3Str = "2R_KEY_L";
				}else if(keyPosition == 4){
					ol3Str = "2R_KEY_R";
				}
				if(hotItemName == "EYEGLASS"){
					if(!useGlass){
						useGlass = true;
						SaveData();
					}
					ol4Str = "2E_NUM";
				}
			}else if(directionName == "2W"){
				if(dragonDoorOpen){
					baseStr = "2R_OPEN4";
				}else{
					baseStr = "2R";
				}
				ol2Str = "2W";
				if(keyPosition == 7){
					ol3Str = "2R_KEY_L";
				}else if(keyPosition == 8){
					ol3Str = "2R_KEY_R";
				}
				if(hotItemName == "EYEGLASS"){
					if(!useGlass){
						useGlass = true;
						SaveData();
					}
					ol4Str = "2W_NUM";
				}
			}else if(directionName == "2S"){
				if(dragonDoorOpen){
					baseStr = "2R_OPEN4";
				}else{
					baseStr = "2R";
				}
				ol2Str = "2S";
				if(keyPosition == 5){
					ol3Str = "2R_KEY_L";
				}else if(keyPosition == 6){
					ol3Str = "2R_KEY_R";
				}
				if(hotItemName == "EYEGLASS"){
					if(!useGlass){
						useGlass = true;
						SaveData();
					}
					ol4Str = "2S_NUM";
				}
			}
			// ROOM 3
			if(directionName == "3N"){
				// Room-3 north: the final sword picture once the sword is disposed; otherwise,
				// after the books puzzle, the open door with the sword drawn in the slot it was
				// placed in.
				if(GetItemStatus("SWORD") == DISPOSED){
					baseStr = "3N_LASTSWORD1";
				}else if(booksGimmick){
					baseStr = "3N_OPEN4";
					switch(GetItemStatus("SWORD")){
						case PLACED1:	ol2Str = "3N_SWORD1";	break;
						case PLACED2:	ol2Str = "3N_SWORD2";	break;
						case PLACED3:	ol2Str = "3N_SWORD3";	break;
						case PLACED4:	ol2Str = "3N_SWORD4";	break;
						case PLACED5:	ol2Str = "3N_SWORD5";	break;
					}
				}
			}else if(directionName == "3E"){
				// The bird is drawn until the books puzzle is solved and again after the first
				// trap; the same condition gates the TREE close-up.
				if(!booksGimmick){
					baseStr = "3E_BIRD";
				}else if(firstTrap){
					baseStr = "3E_BIRD";
				}
			}else if(directionName == "3W"){
				if(booksGimmick){
					baseStr = "3W_OPEN";
				}
			}else if(directionName == "3S"){
				if(!booksGimmick){
					baseStr = "3S_BIRD";
				}else if(firstTrap){
					baseStr = "3S_BIRD";
				}
			// These book switches sit inside the 3S branch, so the shelf books are drawn only when
			// facing 3S; a book in frame slot n shows in its n-th picture.
			switch(GetItemStatus("REDBOOK")){
				case PLACED1:	ol1Str = "3S_RED1";	break;
				case PLACED2:	ol1Str = "3S_RED2";	break;
				case PLACED3:	ol1Str = "3S_RED3";	break;
			}
			switch(GetItemStatus("BLACKBOOK")){
				case PLACED1:	ol2Str = "3S_BLACK1";	break;
				case PLACED2:	ol2Str = "3S_BLACK2";	break;
				case PLACED3:	ol2Str = "3S_BLACK3";	break;
			}
			switch(GetItemStatus("PURPLEBOOK")){
				case PLACED1:	ol3Str = "3S_PURPLE1";	break;
				case PLACED2:	ol3Str = "3S_PURPLE2";	break;
				case PLACED3:	ol3Str = "3S_PURPLE3";	break;
			}
			}
				// Room paths get their folder here; "BLANK" stays unprefixed so the load step
				// below can skip it.
				if(baseStr != "BLANK"){
					baseStr = "Room/"+baseStr;
				}
				if(ol1Str != "BLANK"){
					ol1Str = "Room/"+ol1Str;
				}
				if(ol2Str != "BLANK"){
					ol2Str = "Room/"+ol2Str;
				}
				if(ol3Str != "BLANK"){
					ol3Str = "Room/"+ol3Str;
				}
				if(ol4Str != "BLANK"){
					ol4Str = "Room/"+ol4Str;
				}
				if(ol5Str != "BLANK"){
					ol5Str = "Room/"+ol5Str;
				}
				if(ol6Str != "BLANK"){
					ol6Str = "Room/"+ol6Str;
				}
				if(ol7Str != "BLANK"){
					ol7Str = "Room/"+ol7Str;
				}
				if(ol8Str != "BLANK"){
					ol8Str = "Room/"+ol8Str;
				}
				if(ol9Str != "BLANK"){
					ol9Str = "Room/"+ol9Str;
				}
		}else{
			// Close-up sprites are named after the scene, so "SOIL" loads CloseUp/SOIL unless a
			// branch below replaces it.
			baseStr = sceneName;
			if(sceneName == "TREASUREROOM"){
				
			}
			if(sceneName == "THEKEY"){
					switch(GetItemStatus("SWORD")){
						case PLACED1:	ol1Str = "THEKEY_SWORD1";	break;
						case PLACED2:	ol1Str = "THEKEY_SWORD2";	break;
						case PLACED3:	ol1Str = "THEKEY_SWORD3";	break;
						case PLACED4:	ol1Str = "THEKEY_SWORD4";	break;
						case PLACED5:	ol1Str = "THEKEY_SWORD5";	break;
					}
			}
			// The left display shows the key only when keyPosition is the odd value for the
			// current wall (1 on 2N, 3 on 2E, 5 on 2S, 7 on 2W), so keyPosition 3 while facing 2E
			// draws DISPLAY_KEY. DISPLAY_R below does the same with the even values.
			if(sceneName == "DISPLAY_L"){
				baseStr = "DISPLAY";
				switch(keyPosition){
					case 1:
						if(directionName == "2N"){
							baseStr = "DISPLAY_KEY";
						}
						break;
					case 3:
						if(directionName == "2E"){
							baseStr = "DISPLAY_KEY";
						}
						break;
					case 5:
						if(directionName == "2S"){
							baseStr = "DISPLAY_KEY";
						}
						break;
					case 7:
						if(directionName == "2W"){
							baseStr = "DISPLAY_KEY";
						}
						break;
				}
			}
			if(sceneName == "DISPLAY_R"){
				baseStr = "DISPLAY";
				switch(keyPosition){
					case 2:
						if(directionName == "2N"){
							baseStr = "DISPLAY_KEY";
						}
						break;
					case 4:
						if(directionName == "2E"){
							baseStr = "DISPLAY_KEY";
						}
						break;
					case 6:
						if(directionName == "2S"){
							baseStr = "DISPLAY_KEY";
						}
						break;
					case 8:
						if(directionName == "2W"){
							baseStr = "DISPLAY_KEY";
						}
						break;
				}
			}
			// Each frame shows the book whose status equals its slot, tested red, black, then
			// purple; SortBook keeps at most one book per slot.
			if(sceneName == "FRAME1"){
				if(GetItemStatus("REDBOOK") == PLACED1){
					ol1Str = "FRAME_RED";
				}else if(GetItemStatus("BLACKBOOK") == PLACED1){
					ol1Str = "FRAME_BLACK";
				}else if(GetItemStatus("PURPLEBOOK") == PLACED1){
					ol1Str = "FRAME_PURPLE";
				}
			}
			if(sceneName == "FRAME2"){
				if(GetItemStatus("REDBOOK") == PLACED2){
					ol1Str = "FRAME_RED";
				}else if(GetItemStatus("BLACKBOOK") == PLACED2){
					ol1Str = "FRAME_BLACK";
				}else if(GetItemStatus("PURPLEBOOK") == PLACED2){
					ol1Str = "FRAME_PURPLE";
				}
			}
			if(sceneName == "FRAME3"){
				if(GetItemStatus("REDBOOK") == PLACED3){
					ol1Str = "FRAME_RED";
				}else if(GetItemStatus("BLACKBOOK") == PLACED3){
					ol1Str = "FRAME_BLACK";
				}else if(GetItemStatus("PURPLEBOOK") == PLACED3){
					ol1Str = "FRAME_PURPLE";
				}
			}
			if(sceneName == "BIRDCAGE" && !cageLock){
				if(GetItemStatus("PURPLEBOOK") == ORIGIN){
					baseStr = "BIRDCAGE_OPEN_BOOK";
				}else{
					baseStr = "BIRDCAGE_OPEN";
				}
			}
			// Dial digits become overlay names, so num1 = 2 loads CloseUp/NUM1_2.
			if(sceneName == "CAGELOCK"){
				ol1Str = "NUM1_"+num1;
				ol2Str = "NUM2_"+num2;
				ol3Str = "NUM3_"+num3;
				ol4Str = "NUM4_"+num4;
			}
			if(sceneName == "SPRING"){
				if(dragonDoorGimmick){
					if(GetItemStatus("CAMERA") == ORIGIN){
						baseStr = "SPRING_LAST_CAMERA";
					}else{
						baseStr = "SPRING_LAST";
					}
				}else{
					if(GetItemStatus("CAMERA") == ORIGIN){
						baseStr = "SPRING_CAMERA";
					}
				}
				if(japanMode){
					ol1Str = "SPRING_PANEL";
				}
			}
			if(sceneName == "TREE"){
				if(japanMode){
					if(!booksGimmick){
						baseStr = "TREE_BIRD";
					}else if(firstTrap){
						baseStr = "TREE_BIRD";
					}
				}
			}
			// The locked clock draws its hands as overlays named from num1 and num2, for example
			// "L4" and "S9"; once unlocked, sceneLook switches between the repaired face and the
			// open shelf.
			if(sceneName == "CLOCK"){
				if(sceneLook){
					if(GetItemStatus("EYEGLASS") == ORIGIN){
						baseStr = "CLOCK_OPEN_GLASS";
					}else{
						baseStr = "CLOCK_OPEN";
					}
				}else{
					if(clockLock){
						ol2Str = "L"+num1;
						ol1Str = "S"+num2;
					}else{
						baseStr = "CLOCK_FIX";
					}
				}
			}
			if(sceneName == "SOIL"){
				if(GetItemStatus("SWORD") == ORIGIN){
					baseStr = "SOIL_SWORD";
				}
			}
			if(sceneName == "FLOORAXE"){
				if(GetItemStatus("REDBOOK") == ORIGIN){
					baseStr = "FLOORAXE_BOOK";
				}
			}
			if(sceneName == "FLOORSTEPS"){
				if(fallenSteps){
					baseStr = "FLOORSTEPS_STEPS";
				}
			}
			if(sceneName == "UPPERSTEPS"){
				if(GetItemStatus("BLACKBOOK") == ORIGIN){
					baseStr = "UPPERSTEPS_BOOK";
				}
			}
			if(sceneName == "STEPS"){
				switch(GetItemStatus("REDSTEP")){
					case PLACED1:	ol1Str = "STEPS1_R";	break;
					case PLACED2:	ol2Str = "STEPS2_R";	break;
					case PLACED3:	ol3Str = "STEPS3_R";	break;
					case PLACED4:	ol4Str = "STEPS4_R";	break;
				}
				switch(GetItemStatus("ORANGESTEP")){
					case PLACED1:	ol1Str = "STEPS1_O";	break;
					case PLACED2:	ol2Str = "STEPS2_O";	break;
					case PLACED3:	ol3Str = "STEPS3_O";	break;
					case PLACED4:	ol4Str = "STEPS4_O";	break;
				}
				switch(GetItemStatus("MAGENTASTEP")){
					case PLACED1:	ol1Str = "STEPS1_M";	break;
					case PLACED2:	ol2Str = "STEPS2_M";	break;
					case PLACED3:	ol3Str = "STEPS3_M";	break;
					case PLACED4:	ol4Str = "STEPS4_M";	break;
				}
				switch(GetItemStatus("BLUESTEP")){
					case PLACED1:	ol1Str = "STEPS1_B";	break;
					case PLACED2:	ol2Str = "STEPS2_B";	break;
					case PLACED3:	ol3Str = "STEPS3_B";	break;
					case PLACED4:	ol4Str = "STEPS4_B";	break;
				}
			}
				if(baseStr != "BLANK"){
					baseStr = "CloseUp/"+baseStr;
				}
				if(ol1Str != "BLANK"){
					ol1Str = "CloseUp/"+ol1Str;
				}
				if(ol2Str != "BLANK"){
					ol2Str = "CloseUp/"+ol2Str;
				}
				if(ol3Str != "BLANK"){
					ol3Str = "CloseUp/"+ol3Str;
				}
				if(ol4Str != "BLANK"){
					ol4Str = "CloseUp/"+ol4Str;
				}
				if(ol5Str != "BLANK"){
					ol5Str = "CloseUp/"+ol5Str;
				}
				if(ol6Str != "BLANK"){
					ol6Str = "CloseUp/"+ol6Str;
				}
				if(ol7Str != "BLANK"){
					ol7Str = "CloseUp/"+ol7Str;
				}
				if(ol8Str != "BLANK"){
					ol8Str = "CloseUp/"+ol8Str;
				}
				if(ol9Str != "BLANK"){
					ol9Str = "CloseUp/"+ol9Str;
				}
		}
			// Only non-blank layers are loaded; layers cleared at the top stay empty.
			if(baseStr != "BLANK"){
				SetSceneImage(baseStr,0);
			}
			if(ol1Str != "BLANK"){
				SetSceneImage(ol1Str,1);
			}
			if(ol2Str != "BLANK"){
				SetSceneImage(ol2Str,2);
			}
			if(ol3Str != "BLANK"){
				SetSceneImage(ol3Str,3);
			}
			if(ol4Str != "BLANK"){
				SetSceneImage(ol4Str,4);
			}
			if(ol5Str != "BLANK"){
				SetSceneImage(ol5Str,5);
			}
			if(ol6Str != "BLANK"){
				SetSceneImage(ol6Str,6);
			}
			if(ol7Str != "BLANK"){
				SetSceneImage(ol7Str,7);
			}
			if(ol8Str != "BLANK"){
				SetSceneImage(ol8Str,8);
			}
			if(ol9Str != "BLANK"){
				SetSceneImage(ol9Str,9);
			}
		// gotItem is set by GotItemProcedure, so the pickup sound plays during the redraw that
		// follows the status change, then is cleared so it plays once.
		if(gotItem){
			getSound.Play();
			gotItem = false;
		}
		Debug.Log("BASE="+baseStr);
		// Boss music plays only in room 3, after the books puzzle and before the sword is
		// disposed. The isPlaying check keeps each redraw from restarting it, and leaving room 3
		// stops it.
		if(directionName.Substring(0,1) == "3"){
			if(!bossSound.isPlaying){
				if(booksGimmick && GetItemStatus("SWORD") != DISPOSED){
					bossSound.Play();
				}
			}else{
				if(!booksGimmick){
					bossSound.Stop();
				}
			}
		}else{
			bossSound.Stop();
		}
		ChangeDirectionButton();
		DisplayItems();
		// Every redraw loads sprites by path, so this frees the ones no longer shown.
		Resources.UnloadUnusedAssets();
	}
#endregion

#region -----Check Actions-----
	/// <summary>
	/// Dispatches a tap by mode: item view, camera selected, room view by direction, or close-up by
	/// sceneName. Branches that redraw or animate on their own return at once. The rest fall
	/// through to the end, where a tap in allPos plays the search sound and SetScene shows any new
	/// sceneName.
	/// </summary>
	public void CheckAction(){
		if(itemMode){
			if(currentItemName == "CAMERA"){
				if(CheckTouchPos(allPos)){
					// Cycles 0 to 1 to 2 to 0. With only one photo taken, the step to 2 is turned
					// back to 0, so taps alternate between the camera and that photo.
					nowPhoto++;
					if(nowPhoto == 2 && photoImg10 == "BLANK"){
						nowPhoto = 0;
					}else if(nowPhoto >= 3){
						nowPhoto = 0;
					}
				}
			}
			if(currentItemName == "REDBOOK"){
				if(CheckTouchPos(allPos)){
					// The first tap opens the book and returns. After that, pages turn only while
					// clockLock is true: page 0 needs a tap on bookHousePos, and moving from page
					// 1 to 2 records checkClock.
					if(itemLook){
						if(clockLock){
							switch(bookPage){
								case 0:
									if(CheckTouchPos(bookHousePos)){
										bookPage++;
									}
								break;
								case 1:
									bookPage++;
									if(!checkClock){
										checkClock = true;
										SaveData();
									}
								break;
								case 2:
									bookPage++;
								break;
								case 3:
									bookPage = 0;
								break;
							}
						}
					}else{
						itemLook = true;
						paperSound.Play();
						SetScene();
						return;
					}
				}
			}
			if(currentItemName == "BLACKBOOK"){
				if(CheckTouchPos(allPos) && !itemLook){
					paperSound.Play();
					itemLook = true;
					SetScene();
					return;
				}
			}
			if(currentItemName == "PURPLEBOOK"){
				if(CheckTouchPos(allPos) && !itemLook){
					paperSound.Play();
					itemLook = true;
					SetScene();
					return;
				}
			}
			
		}else{
			// With the camera selected, any tap in the play area takes a photo of the view as it
			// stands.
			if(hotItemName == "CAMERA"){
				if(CheckTouchPos(allPos)){
					StartCoroutine("CameraFlashAnime");
					return;
				}
			}
			if(sceneName == "BLANK"){
				if(directionName == "1N"){
					// Door taps in room 1 drive a sequence in gimmickTrigger before the door
					// animation: N sets 1 (or 4 after 3), W moves 1 to 2 or 4 to 5, S moves 2 to 3
					// or 5 to 6, and other taps reset to 0. The order N, W, S, N, W, S reaches 6,
					// and E then sets doorGimmick if the red and black books are both taken.
					if(CheckTouchPos(doorPos)){
						if(!doorGimmick){
							if(gimmickTrigger == 0 || gimmickTrigger == 1){
								gimmickTrigger = 1;
							}else if(gimmickTrigger == 3){
								gimmickTrigger = 4;
							}else{
								gimmickTrigger = 1;
							}
						}
						StartCoroutine(RoomChangeAnime("1N"));
						return;
					}
					// SOIL is open only while the sword is still there, and gimmickTrigger2 is
					// reset so the sword again needs three taps.
					if(CheckTouchPos(rightPos)){
						sceneName = "SPRING";
					}else if(CheckTouchPos(leftPos)){
						if(GetItemStatus("SWORD") == ORIGIN){
							gimmickTrigger2 = 0;
							sceneName = "SOIL";
						}
					}
				}else if(directionName == "1E"){
					if(CheckTouchPos(doorPos)){
						if(!doorGimmick){
							if(gimmickTrigger == 6 && !doorGimmick
								 && GetItemStatus("REDBOOK") != ORIGIN && GetItemStatus("BLACKBOOK") != ORIGIN){
								gimmickTrigger = 0;
								doorGimmick = true;
								correctDoor = true;
								SaveData();
							}else{
								gimmickTrigger = 0;
							}
						}
						StartCoroutine(RoomChangeAnime("1E"));
						return;
					}
					if(CheckTouchPos(leftFloorPos)){
						if(GetItemStatus("REDBOOK") == ORIGIN){
							sceneName = "FLOORHAMMER";
						}
					}else if(CheckTouchPos(cagePos)){
						if(GetItemStatus("PURPLEBOOK") == ORIGIN){
							sceneName = "BIRDCAGE";
						}
					}
				}else if(directionName == "1W"){
					if(CheckTouchPos(doorPos)){
						if(!doorGimmick){
							if(gimmickTrigger == 1){
								gimmickTrigger = 2;
							}else if(gimmickTrigger == 4){
								gimmickTrigger = 5;
							}else{
								gimmickTrigger = 0;
							}
						}
						StartCoroutine(RoomChangeAnime("1W"));
						return;
					}
					if(CheckTouchPos(rightPos)){
						if(GetItemStatus("SWORD") == ORIGIN){
							gimmickTrigger2 = 0;
							sceneName = "SOIL";
						}
					}else if(CheckTouchPos(leftFloorPos)){
						// Fallen steps: if the red step has never been taken, tapping opens the
						// FLOORSTEPS close-up. After a failed arrangement has left them fallen, a
						// tap returns all four to the bar in the room view.
						if(fallenSteps){
							if(GetItemStatus("REDSTEP") == ORIGIN){
								sceneName = "FLOORSTEPS";
							}else{
								fallenSteps = false;
								SetItemStatus("REDSTEP",OWNED,true);
								SetItemStatus("ORANGESTEP",OWNED,true);
								SetItemStatus("MAGENTASTEP",OWNED,true);
								SetItemStatus("BLUESTEP",OWNED,true);
								metallicSound.Play();
								SetScene();
								SaveData();
								return;
							}
						}
					}else if(CheckTouchPos(stepPos)){
						// The steps can be used only before the room-1 door is solved; after the
						// first climb they lead straight to UPPERSTEPS.
						if(!doorGimmick){
							if(firstSteps){
								sceneName = "UPPERSTEPS";	
							}else{
								sceneName = "STEPS";
							}							
						}
					}
				}else if(directionName == "1S"){
					if(CheckTouchPos(doorPos)){
						if(!doorGimmick){
							if(gimmickTrigger == 2){
								gimmickTrigger = 3;
							}else if(gimmickTrigger == 5){
								gimmickTrigger = 6;
							}else{
								gimmickTrigger = 0;
							}
						}
						StartCoroutine(RoomChangeAnime("1S"));
						return;
					}
					if(CheckTouchPos(rightFloorPos)){
						if(GetItemStatus("REDBOOK") == ORIGIN){
							sceneName = "FLOORAXE";
						}
					}else if(CheckTouchPos(clockPos)){
						// The hands start at num1 0 and num2 3 on each entry, so a new visit
						// begins from the same position.
						if(GetItemStatus("EYEGLASS") == ORIGIN){
							num1 = 0;
							num2 = 3;
							sceneName = "CLOCK";
						}
					}
				}
				if(directionName == "2N"){	// ROOM2
					// Room-2 door: if it is already open, only the howl plays. With the key on
					// this wall's displays, DragonDoorAnime runs. Otherwise the door leads back to
					// room 1, because RoomChangeAnime maps 2N to 1N once doorGimmick is set.
					if(CheckTouchPos(dragonDoorPos)){
						if(dragonDoorOpen){
							howlSound.Play();
						}else{
							if(keyPosition == 1 || keyPosition == 2){
								StartCoroutine("DragonDoorAnime");
								return;
							}else{
								StartCoroutine(RoomChangeAnime("2N"));
								return;
							}
						}
					}else if(CheckTouchPos(keyRightPos)){
						sceneName = "DISPLAY_R";
					}else if(CheckTouchPos(keyLeftPos)){
						sceneName = "DISPLAY_L";
					}
				}else if(directionName == "2E"){
					if(CheckTouchPos(dragonDoorPos)){
						if(dragonDoorOpen){
							howlSound.Play();
						}else{
							if(keyPosition == 3 || keyPosition == 4){
								StartCoroutine("DragonDoorAnime");
								return;
							}else{
								StartCoroutine(RoomChangeAnime("2E"));
								return;
							}
						}
					}else if(CheckTouchPos(keyRightPos)){
						sceneName = "DISPLAY_R";
					}else if(CheckTouchPos(keyLeftPos)){
						sceneName = "DISPLAY_L";
					}
				}else if(directionName == "2W"){
					if(CheckTouchPos(dragonDoorPos)){
						if(dragonDoorOpen){
							howlSound.Play();
						}else{
							if(keyPosition == 7 || keyPosition == 8){
								StartCoroutine("DragonDoorAnime");
								return;
							}else{
								StartCoroutine(RoomChangeAnime("2W"));
								return;
							}
						}
					}else if(CheckTouchPos(keyRightPos)){
						sceneName = "DISPLAY_R";
					}else if(CheckTouchPos(keyLeftPos)){
						sceneName = "DISPLAY_L";
					}
				}else if(directionName == "2S"){
					if(CheckTouchPos(dragonDoorPos)){
						if(dragonDoorOpen){
							howlSound.Play();
						}else{
							if(keyPosition == 5 || keyPosition == 6){
								StartCoroutine("DragonDoorAnime");
								return;
							}else{
								StartCoroutine(RoomChangeAnime("2S"));
								return;
							}
						}
					}else if(CheckTouchPos(keyRightPos)){
						sceneName = "DISPLAY_R";
					}else if(CheckTouchPos(keyLeftPos)){
						sceneName = "DISPLAY_L";
					}
				}
				if(directionName == "3N"){	// ROOM3
					// Room-3 door: after the sword is disposed it starts the ending; after the
					// books puzzle it opens THEKEY; before that it flashes the locked picture for
					// 0.3 seconds.
					if(CheckTouchPos(escapeDoorPos)){
						if(GetItemStatus("SWORD") == DISPOSED){
							StartCoroutine("LastSwordAnime");
							return;
						}else if(booksGimmick){
							sceneName = "THEKEY";
						}else{
							StartCoroutine(MomentAnime("Room/3N_LOCKED",0.3f));
							lockedSound.Play();
							return;
						}
					}
				}else if(directionName == "3E"){
					if(CheckTouchPos(bird2Pos)){
						// The TREE hint spot works only in japanMode and only while the bird is
						// drawn.
						if(japanMode){
							if(!booksGimmick){
								sceneName = "TREE";
							}else if(firstTrap){
								sceneName = "TREE";
							}
						}
					}
				}else if(directionName == "3S"){
					if(CheckTouchPos(birdPos)){
						if(japanMode){
							if(!booksGimmick){
								sceneName = "TREE";
							}else if(firstTrap){
								sceneName = "TREE";
							}
						}
					}else if(CheckTouchPos(frame1Pos) && !booksGimmick){
						sceneName = "FRAME1";
					}else if(CheckTouchPos(frame2Pos) && !booksGimmick){
						sceneName = "FRAME2";
					}else if(CheckTouchPos(frame3Pos) && !booksGimmick){
						sceneName = "FRAME3";
					}
				}
			}else{
				// SUB-SCENE START
				if(sceneName == "THEKEY"){
					// If the sword has not been taken, any tap springs the trap. With the sword
					// selected, tapping slot 1 to 5 places it there. Slot 4 after the first trap
					// runs LastAnime; every other placement runs TrapAnime, which returns the
					// sword to the bar.
					if(CheckTouchPos(allPos)){
						if(GetItemStatus("SWORD") == ORIGIN){
							searchSound.Play();
							StartCoroutine("TrapAnime");
							return;
						}else if(hotItemName == "SWORD"){
							if(CheckTouchPos(sword1Pos)){
								SetItemStatus("SWORD",PLACED1,true);
								throwSound.Play();
								StartCoroutine("TrapAnime");
								return;
							}else if(CheckTouchPos(sword2Pos)){
								SetItemStatus("SWORD",PLACED2,true);
								throwSound.Play();
								StartCoroutine("TrapAnime");
								return;
							}else if(CheckTouchPos(sword3Pos)){
								SetItemStatus("SWORD",PLACED3,true);
								throwSound.Play();
								StartCoroutine("TrapAnime");
								return;
							}else if(CheckTouchPos(sword4Pos)){
								SetItemStatus("SWORD",PLACED4,true);
								throwSound.Play();
								if(firstTrap){
									StartCoroutine(LastAnime());
								}else{
									StartCoroutine("TrapAnime");
								}
								return;
							}else if(CheckTouchPos(sword5Pos)){
								SetItemStatus("SWORD",PLACED5,true);
								throwSound.Play();
								StartCoroutine("TrapAnime");
								return;
							}
						}
					}
				}
				if(sceneName == "FRAME1"){
					if(CheckTouchPos(allPos)){
						// FRAME1 passes 2, the value of PLACED1, and FRAME2 and FRAME3 likewise
						// pass PLACED2 and PLACED3. The escape door opens when purple sits in slot
						// 1, red in 2 and black in 3.
						if(SortBook(2)){
							dropSound.Play();
							if(GetItemStatus("PURPLEBOOK") == PLACED1 && 
								 GetItemStatus("REDBOOK") == PLACED2 && 
								 GetItemStatus("BLACKBOOK") == PLACED3 && 
							   !booksGimmick){
								StartCoroutine("EscapeDoorAnime");
							}
							return;
						}
					}
				}
				if(sceneName == "FRAME2"){
					if(CheckTouchPos(allPos)){
						if(SortBook(3)){
							dropSound.Play();
							if(GetItemStatus("PURPLEBOOK") == PLACED1 && 
								 GetItemStatus("REDBOOK") == PLACED2 && 
								 GetItemStatus("BLACKBOOK") == PLACED3 && 
							   !booksGimmick){
								StartCoroutine("EscapeDoorAnime");
							}
							return;
						}
					}
				}
				if(sceneName == "FRAME3"){
					if(CheckTouchPos(allPos)){
						if(SortBook(4)){
							dropSound.Play();
							if(GetItemStatus("PURPLEBOOK") == PLACED1 && 
								 GetItemStatus("REDBOOK") == PLACED2 && 
								 GetItemStatus("BLACKBOOK") == PLACED3 && 
							   !booksGimmick){
								StartCoroutine("EscapeDoorAnime");
							}
							return;
						}
					}
				}
				if(sceneName == "CAGELOCK"){
					if(CheckTouchPos(buttonPos)){
						clickSound.Play();
						StartCoroutine(MomentAnime("CloseUp/CAGELOCK_ON",0.3f));
						// The lock opens on 2-3-4-1, and only after useGlass. The MomentAnime
						// redraw comes after 0.3 seconds, while CageAnime changes the scene after
						// 1.2 seconds.
						if(num1 == 2 && num2 == 3 && num3 == 4 && num4 == 1 && useGlass){
							StartCoroutine("CageAnime");
						}
						return;
					}else if(CheckTouchPos(num1Pos)){
						clickSound.Play();
						// Each dial wraps from 9 back to 0.
						num1++;
						if(num1 > 9){
							num1 = 0;
						}
						SetScene();
						return;
					}else if(CheckTouchPos(num2Pos)){
						clickSound.Play();
						num2++;
						if(num2 > 9){
							num2 = 0;
						}
						SetScene();
						return;
					}else if(CheckTouchPos(num3Pos)){
						clickSound.Play();
						num3++;
						if(num3 > 9){
							num3 = 0;
						}
						SetScene();
						return;
					}else if(CheckTouchPos(num4Pos)){
						clickSound.Play();
						num4++;
						if(num4 > 9){
							num4 = 0;
						}
						SetScene();
						return;
					}
				}
				if(sceneName == "CLOCK"){
					// The right button advances num1 and the left advances num2, each wrapping 11
					// to 0. The lock opens at num1 4 and num2 9 once checkClock is set: from the
					// entry position (0,3) that takes four right taps and six left taps. clockLock
					// is cleared here at once so further taps during ClockAnime cannot start it
					// again.
					if(clockLock){
						if(CheckTouchPos(rightButtonPos)){
							if(clockLock){
								clickSound.Play();
								num1++;
								if(num1 >= 12){
									num1 = 0;
								}
								StartCoroutine(MomentAnime("CloseUp/CLOCK_ON_R",0.3f));
								if(num1 == 4 && num2 == 9 && checkClock){
									clockLock = false;
									StartCoroutine("ClockAnime");
								}
								return;
							}
						}else if(CheckTouchPos(leftButtonPos)){
							if(clockLock){
								clickSound.Play();
								num2++;
								if(num2 >= 12){
									num2 = 0;
								}
								StartCoroutine(MomentAnime("CloseUp/CLOCK_ON_L",0.3f));
								if(num1 == 4 && num2 == 9 && checkClock){
									clockLock = false;
									StartCoroutine("ClockAnime");
								}
								return;
							}
						}
					}else{
						// After unlocking, the first tap on the glass area opens the shelf and the
						// next one takes the eyeglass.
						if(CheckTouchPos(glassPos)){
							if(sceneLook){
								if(GetItemStatus("EYEGLASS") == ORIGIN){
									GotItemProcedure("EYEGLASS",true);
									return;
								}
							}else{
								sceneLook = true;
								shelfOpenSound.Play();
								SetScene();
								return;
							}
						}
					}
				}
				if(sceneName == "DISPLAY_L"){
					// The key can be taken only from the display it is shown on, facing the wall
					// that matches keyPosition; KeyAnime then moves it.
					if(CheckTouchPos(keyPos)){
						switch(keyPosition){
							case 1:
								if(directionName == "2N"){
									StartCoroutine("KeyAnime");
									return;
								}
							break;
							case 3:
								if(directionName == "2E"){
									StartCoroutine("KeyAnime");
									return;
								}
							break;
							case 5:
								if(directionName == "2S"){
									StartCoroutine("KeyAnime");
									return;
								}
							break;
							case 7:
								if(directionName == "2W"){
									StartCoroutine("KeyAnime");
									return;
								}
							break;
						}
					}
				}
				if(sceneName == "DISPLAY_R"){
					if(CheckTouchPos(keyPos)){
						switch(keyPosition){
							case 2:
								if(directionName == "2N"){
									StartCoroutine("KeyAnime");
									return;
								}
							break;
							case 4:
								if(directionName == "2E"){
									StartCoroutine("KeyAnime");
									return;
								}
							break;
							case 6:
								if(directionName == "2S"){
									StartCoroutine("KeyAnime");
									return;
								}
							break;
							case 8:
								if(directionName == "2W"){
									StartCoroutine("KeyAnime");
									return;
								}
							break;
						}
					}
				}
				if(sceneName == "BIRDCAGE"){
					// The lock close-up is entered without pushing the stack, so Return from
					// CAGELOCK goes to the room view.
					if(cageLock){
						if(CheckTouchPos(lockPos)){
							sceneName = "CAGELOCK";
							keyChainSound.Play();
							SetScene();
							return;
						}
					}else{
						if(CheckTouchPos(allPos)){
							if(GetItemStatus("PURPLEBOOK") == ORIGIN){
								GotItemProcedure("PURPLEBOOK",true);
								return;
							}
						}
					}
				}
				if(sceneName == "SPRING"){
					// SPRING: the camera pickup is checked first. OKE is pushed onto the stack so
					// Return leads back to SPRING. Elsewhere in the close-up, in japanMode with an
					// ad available, a tap starts the hint prompt.
					if(GetItemStatus("CAMERA") == ORIGIN){
						if(CheckTouchPos(cameraPos)){
							GotItemProcedure("CAMERA",true);
							return;
						}
					}
					if(CheckTouchPos(okePos)){
						if(!stepsGimmick){
							StockScene();
							sceneName = "OKE";	
						}
					}else if(CheckTouchPos(allPos)){
						if(japanMode){
							if(Maio.CanShow()){
								tipsNum = 0;
								searchSound.Play();
								// The hint shown is the first unsolved stage in this order. It
								// must stay in step with the numbered Tips images, as on TREE.
								if(!stepsGimmick){
									nowTips = 1;
								}else if(GetItemStatus("REDBOOK") == ORIGIN){
									nowTips = 2;
								}else if(clockLock){
									if(!checkClock){
										checkClock = true;
										SaveData();
									}
									nowTips = 3;
								}else if(!doorGimmick){
									nowTips = 4;
								}else if(!useGlass){
									nowTips = 5;
								}else if(cageLock){
									nowTips = 6;
								}else if(!dragonDoorGimmick){
									nowTips = 7;
								}else if(!booksGimmick){
									nowTips = 8;
								}else{
									nowTips = 9;
								}
								// The prompt blocks input; the answer arrives through
								// OnLeftButtonClicked (show the hint) or OnRightButtonClicked
								// (cancel).
								ShowAlert(TIPS_SELECT);
								return;
							}
						}
					}
				}
				// TREE offers the same hint selection as SPRING, under the same conditions that
				// draw the bird.
				if(sceneName == "TREE"){
					if(CheckTouchPos(allPos)){
						if(japanMode){
							if(Maio.CanShow()){
								if(!booksGimmick){
									tipsNum = 0;
									searchSound.Play();
									if(!stepsGimmick){
										nowTips = 1;
									}else if(GetItemStatus("REDBOOK") == ORIGIN){
										nowTips = 2;
									}else if(clockLock){
										if(!checkClock){
											checkClock = true;
											SaveData();
										}
										nowTips = 3;
									}else if(!doorGimmick){
										nowTips = 4;
									}else if(!useGlass){
										nowTips = 5;
									}else if(cageLock){
										nowTips = 6;
									}else if(!dragonDoorGimmick){
										nowTips = 7;
									}else if(!booksGimmick){
										nowTips = 8;
									}else{
										nowTips = 9;
									}
									ShowAlert(TIPS_SELECT);
									return;
								}else if(firstTrap){
									tipsNum = 0;
									searchSound.Play();
									if(!stepsGimmick){
										nowTips = 1;
									}else if(GetItemStatus("REDBOOK") == ORIGIN){
										nowTips = 2;
									}else if(clockLock){
										if(!checkClock){
											checkClock = true;
											SaveData();
										}
										nowTips = 3;
									}else if(!doorGimmick){
										nowTips = 4;
									}else if(!useGlass){
										nowTips = 5;
									}else if(cageLock){
										nowTips = 6;
									}else if(!dragonDoorGimmick){
										nowTips = 7;
									}else if(!booksGimmick){
										nowTips = 8;
									}else{
										nowTips = 9;
									}
									ShowAlert(TIPS_SELECT);
									return;
								}
							}
						}
					}
				}
				if(sceneName == "SOIL"){
					if(GetItemStatus("SWORD") == ORIGIN){
						if(CheckTouchPos(allPos)){
							// The first two taps raise gimmickTrigger2 from 0 to 2 and wiggle the
							// sword for 0.3 seconds; the third tap takes it.
							if(gimmickTrigger2 >= 2){
								GotItemProcedure("SWORD",true);
							}else{
								gimmickTrigger2++;
								moveSound.Play();
								StartCoroutine(MomentAnime("CloseUp/SOIL_SWORD_MOVE",0.3f));
							}
							return;
						}
					}
				}
				if(sceneName == "FLOORAXE"){
					if(CheckTouchPos(redbookPos)){
						if(GetItemStatus("REDBOOK") == ORIGIN){
							GotItemProcedure("REDBOOK",true);
							return;
						}
					}
				}
				if(sceneName == "UPPERSTEPS"){
					if(CheckTouchPos(blackbookPos)){
						if(GetItemStatus("BLACKBOOK") == ORIGIN){
							GotItemProcedure("BLACKBOOK",true);
							return;
						}
					}
				}
				// All four steps are taken together: three go straight to OWNED, and the red one
				// goes through GotItemProcedure so it opens in item view with the pickup sound.
				if(sceneName == "FLOORSTEPS"){
					if(CheckTouchPos(allPos)){
						if(GetItemStatus("REDSTEP") == ORIGIN){
							fallenSteps = false;
							SetItemStatus("ORANGESTEP",OWNED,true);
							SetItemStatus("MAGENTASTEP",OWNED,true);
							SetItemStatus("BLUESTEP",OWNED,true);
							GotItemProcedure("REDSTEP",true);
							return;
						}
					}
				}
				if(sceneName == "STEPS"){
					// Once solved, tapping the steps climbs them. Before that, each slot tap swaps
					// in the selected step, and once every slot is filled CheckSteps judges the
					// order.
					if(stepsGimmick){
						if(CheckTouchPos(allStepPos)){
							StartCoroutine("StepAnime");
							return;
						}
					}else{
						if(CheckTouchPos(step1Pos)){
							if(SortSteps(PLACED1)){
								metallicSound.Play();
								if(step1 && step2 && step3 && step4){
										CheckSteps();
								}
								return;
							}
						}else if(CheckTouchPos(step2Pos)){
							if(SortSteps(PLACED2)){
								metallicSound.Play();
								if(step1 && step2 && step3 && step4){
										CheckSteps();
								}
								return;
							}
						}else if(CheckTouchPos(step3Pos)){
							if(SortSteps(PLACED3)){
								metallicSound.Play();
								if(step1 && step2 && step3 && step4){
										CheckSteps();
								}
								return;
							}
						}else if(CheckTouchPos(step4Pos)){
							if(SortSteps(PLACED4)){
								metallicSound.Play();
								if(step1 && step2 && step3 && step4){
										CheckSteps();
								}
								return;
							}
						}
					}
				}
			}
		}
		// Shared end for taps that only changed sceneName or nothing at all.
		if(CheckTouchPos(allPos)){
			searchSound.Play();
		}
		SetScene();
	}
	
	/// <summary>
	/// The correct order is blue in slot 1, red in 2, orange in 3 and magenta in 4; any other full
	/// arrangement makes the steps collapse.
	/// </summary>
	public void CheckSteps(){
		if(step1 && step2 && step3 && step4){
			if(GetItemStatus("BLUESTEP") == PLACED1 && 
				 GetItemStatus("REDSTEP") == PLACED2 && 
				 GetItemStatus("ORANGESTEP") == PLACED3 && 
				 GetItemStatus("MAGENTASTEP") == PLACED4){
				stepsGimmick = true;
				StartCoroutine("CorrectAnime");
			}else{
				StartCoroutine("FallenStepAnime");
			}
		}
	}
	
	/// <summary>
	/// Swaps books in a frame slot. The book already in the slot goes back to OWNED, then a
	/// selected book takes the slot. With purple in slot 1 and red selected, purple returns to the
	/// bar and red becomes PLACED1. With no book selected, a placed book is simply taken back.
	/// Returns false when nothing moved, so the tap falls through.
	/// </summary>
	private bool SortBook(int place){
		bool sorted = false;
		if(GetItemStatus("REDBOOK") == place){
			SetItemStatus("REDBOOK",OWNED,false);
			sorted = true;
		}else if(GetItemStatus("BLACKBOOK") == place){
			SetItemStatus("BLACKBOOK",OWNED,false);
			sorted = true;
		}else if(GetItemStatus("PURPLEBOOK") == place){
			SetItemStatus("PURPLEBOOK",OWNED,false);
			sorted = true;
		}
		// The redraw and save happen inside each SetItemStatus call, so one swap can save up to
		// three times.
		if(hotItemName == "REDBOOK"){
			SetItemStatus("REDBOOK",place,true);
			sorted = true;
		}else if(hotItemName == "BLACKBOOK"){
			SetItemStatus("BLACKBOOK",place,true);
			sorted = true;
		}else if(hotItemName == "PURPLEBOOK"){
			SetItemStatus("PURPLEBOOK",place,true);
			sorted = true;
		}
		if(sorted){
			ClearSelectedItemBox();
			SaveData();
			SetScene();
		}
		
		return sorted;
	}
	
	/// <summary>
	/// Works like SortBook for the step slots. The slot flag is cleared before the swap and set
	/// again only when a selected step was placed, so taking a step out with an empty hand leaves
	/// the slot marked empty.
	/// </summary>
	private bool SortSteps(int place){
		bool sorted = false;
		bool placed = false;
		if(GetItemStatus("REDSTEP") == place){
			SetItemStatus("REDSTEP",OWNED,false);
			sorted = true;
		}else if(GetItemStatus("ORANGESTEP") == place){
			SetItemStatus("ORANGESTEP",OWNED,false);
			sorted = true;
		}else if(GetItemStatus("MAGENTASTEP") == place){
			SetItemStatus("MAGENTASTEP",OWNED,false);
			sorted = true;
		}else if(GetItemStatus("BLUESTEP") == place){
			SetItemStatus("BLUESTEP",OWNED,false);
			sorted = true;
		}
		switch(place){
			case PLACED1:
				step1 = false;
				break;
			case PLACED2:
				step2 = false;
				break;
			case PLACED3:
				step3 = false;
				break;
			case PLACED4:
				step4 = false;
				break;
		}
		if(hotItemName == "REDSTEP"){
					SetItemStatus("REDSTEP",place,true);
					sorted = placed = true;
				}else if(hotItemName == "ORANGESTEP"){
					SetItemStatus("ORANGESTEP",place,true);
					sorted = placed = true;
				}else if(hotItemName == "MAGENTASTEP"){
					SetItemStatus("MAGENTASTEP",place,true);
					sorted = placed = true;
				}else if(hotItemName == "BLUESTEP"){
					SetItemStatus("BLUESTEP",place,true);
					sorted = placed = true;
				}
				if(placed){
					switch(place){
						case PLACED1:
							step1 = true;
							break;
						case PLACED2:
							step2 = true;
							break;
						case PLACED3:
							step3 = true;
							break;
						case PLACED4:
							step4 = true;
							break;
					}
				}
		if(sorted){
			ClearSelectedItemBox();
			SaveData();
			SetScene();
		}
		return sorted;
	}
#endregion

#region -----Room & Scene Animation-----
	/// <summary>
	/// Shows the opened door, chooses the destination, waits, then walks through a white fade.
	/// After dragonDoorGimmick any door leads to 3N. After doorGimmick, a room-1 wall and the
	/// room-2 wall of the same letter lead to each other. Before that, a room-1 door turns the view
	/// to the opposite wall, so 1N becomes 1S.
	/// </summary>
	IEnumerator RoomChangeAnime(string roomName){
		disabledUI = true;
		unlockSound.Play();
		// Each pass through a door puts the key back on the left display of 2N.
		keyPosition = 1;
		string imgName = roomName+"_OPEN";
		// Every room-2 wall shares one door-open image.
		if(directionName.Substring(0,1) == "2"){
			imgName = "2R_OPEN";
		}
		if(dragonDoorGimmick && roomName == "1N"){
			imgName = "1N_LAST_OPEN";
		}
		SetSceneImage("Room/"+imgName,0);
		if(dragonDoorGimmick){
			directionName = "3N";
			SaveData();
		}else if(doorGimmick){
			if(roomName == "1N"){
				directionName = "2N";
			}else if(roomName == "1E"){
				directionName = "2E";
			}else if(roomName == "1W"){
				directionName = "2W";
			}else if(roomName == "1S"){
				directionName = "2S";
			}else if(roomName == "2N"){
				directionName = "1N";
			}else if(roomName == "2E"){
				directionName = "1E";
			}else if(roomName == "2W"){
				directionName = "1W";
			}else if(roomName == "2S"){
				directionName = "1S";
			}
			SaveData();
			gimmickTrigger = 0;
		}else if(roomName == "1N"){
			directionName = "1S";
		}else if(roomName == "1E"){
			directionName = "1W";
		}else if(roomName == "1W"){
			directionName = "1E";
		}else if(roomName == "1S"){
			directionName = "1N";
		}
		// After a solved door, the chime adds 0.8 seconds before the fade.
		yield return new WaitForSeconds(0.6f);
		if(correctDoor){
			pingpongSound.Play();
			correctDoor = false;
			yield return new WaitForSeconds(0.8f);
		}
		fadingAlpha = 1f;
		time = fadetime = 0.5f;
		fadingSprite.sprite = Resources.Load<Sprite>("ETC/WHITE");
		fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		walkSound.Play();
		SetScene();
		yield return new WaitForSeconds(1f);
		// Alpha falls from 1 as time runs down from 0.5 seconds, for example to 0.5 after 0.25
		// seconds. The loop stops once alpha goes below 0, after the 1-second hold above.
		while(fadingAlpha >= 0f){
			time -= Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			fadingAlpha = time / fadetime;
			fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		}
		disabledUI = false;
	}

	/// <summary>
	/// Opens the clock shelf after the unlock sounds; sceneLook is set so the redraw shows the open
	/// shelf with the eyeglass.
	/// </summary>
	IEnumerator ClockAnime(){	// ROOM1S
		disabledUI = true;
		yield return new WaitForSeconds(0.5f);
		unlock2Sound.Play();
		yield return new WaitForSeconds(0.7f);
		shelfOpenSound.Play();
		clockLock = false;
		sceneLook = true;
		disabledUI = false;
		SaveData();
		SetScene();
	}
	
	/// <summary>
	/// Uses up the eyeglass and returns to BIRDCAGE, which now draws open, with the purple book if
	/// it is still there.
	/// </summary>
	IEnumerator CageAnime(){
		disabledUI = true;
		yield return new WaitForSeconds(0.5f);
		unlock2Sound.Play();
		yield return new WaitForSeconds(0.7f);
		keyChainSound.Play();
		cageLock = false;
		SetItemStatus("EYEGLASS",DISPOSED,true);
		sceneName = "BIRDCAGE";
		disabledUI = false;
		SaveData();
		SetScene();
	}
	
	/// <summary>
	/// Collapses the steps: the slot flags are cleared and all four become PLACED5, which hides
	/// them from the bar and from every slot overlay, and fallenSteps makes 1W draw them on the
	/// floor.
	/// </summary>
	IEnumerator FallenStepAnime(){
		disabledUI = true;
		searchSound.Play();
		yield return new WaitForSeconds(1f);
		metallicSound.Play();
		fallenSteps = true;
		step1 = false;
		step2 = false;
		step3 = false;
		step4 = false;
		SetItemStatus("REDSTEP",PLACED5,true);
		SetItemStatus("ORANGESTEP",PLACED5,true);
		SetItemStatus("MAGENTASTEP",PLACED5,true);
		SetItemStatus("BLUESTEP",PLACED5,true);
		sceneName = "BLANK";
		disabledUI = false;
		SaveData();
		SetScene();
	}
	
	/// <summary>
	/// Climbs to UPPERSTEPS behind a white fade; firstSteps is set only after the fade ends.
	/// </summary>
	IEnumerator StepAnime(){
		disabledUI = true;
		fadingAlpha = 1f;
		time = fadetime = 0.5f;
		fadingSprite.sprite = Resources.Load<Sprite>("ETC/WHITE");
		fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		ladderSound.Play();
		sceneName = "UPPERSTEPS";
		SetScene();
		yield return new WaitForSeconds(1f);
		while(fadingAlpha >= 0f){
			time -= Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			fadingAlpha = time / fadetime;
			fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		}
		disabledUI = false;
		firstSteps = true;
		SaveData();
	}
	
	/// <summary>
	/// Final strike: shows the hit under a fading copy of itself over 2.5 seconds, then disposes of
	/// the sword, which switches 3N to its final picture and stops the boss music.
	/// </summary>
	IEnumerator LastAnime(){
		disabledUI = true;
		SetScene();
		searchSound.Play();
		yield return new WaitForSeconds(0.5f);
		sceneName = "BLANK";
		ClearSceneImage(1);
		SetSceneImage("Room/3N_HIT",0);
		yield return new WaitForSeconds(1f);
		howl2Sound.Play();
		bossSound.Stop();
		time = fadetime = 2.5f;
		fadingAlpha = 1f;
		fadingSprite.sprite = Resources.Load<Sprite>("Room/3N_HIT");
		SetSceneImage("Room/3N_LASTSWORD1",0);
		fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		while(fadingAlpha >= 0f){
			time -= Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			fadingAlpha = time / fadetime;
			fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		}
		disabledUI = false;
		SetItemStatus("SWORD",DISPOSED,true);
		SetScene();
		SaveData();
	}
	
	/// <summary>
	/// Plays the last sword frames on layer 8 and leaves the final frame on the base layer before
	/// EndAnime takes over.
	/// </summary>
	IEnumerator LastSwordAnime(){
		disabledUI = true;
		searchSound.Play();
		yield return new WaitForSeconds(0.5f);
		dropSound.Play();
		bossSound.Stop();
		SetSceneImage("Room/3N_LASTSWORD2",8);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_LASTSWORD3",8);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_LASTSWORD4",8);
		SetSceneImage("Room/3N_LASTSWORD4",0);
		yield return new WaitForSeconds(1f);
		EndAnime();
	}
	
	/// <summary>
	/// Trap sequence. It shows the close-up, cuts to 3N, opens a hole frame by frame, then drops to
	/// 1N behind a dark fade. A sword placed in any slot returns to OWNED so it can be tried again,
	/// and firstTrap is recorded.
	/// </summary>
	IEnumerator TrapAnime(){
		disabledUI = true;
		ClearSelectedItemBox();
		SetScene();
		yield return new WaitForSeconds(1f);
		sceneName = "BLANK";
		SetScene();
		yield return new WaitForSeconds(1f);
		bossSound.Stop();
		airlockSound.Play();
		SetSceneImage("Room/3N_TRAP1",1);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_TRAP2",1);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_TRAP3",1);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_TRAP4",1);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_TRAP5",1);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_TRAP6",1);
		SetSceneImage("Room/3N_TRAP6",0);
		yield return new WaitForSeconds(1f);
		fallSound.Play();
		ClearSceneImage(2);
		SetSceneImage("Room/3N_HOLE1",1);
		yield return new WaitForSeconds(0.03f);
		SetSceneImage("Room/3N_HOLE2",1);
		yield return new WaitForSeconds(0.03f);
		SetSceneImage("Room/3N_HOLE3",1);
		yield return new WaitForSeconds(0.03f);
		SetSceneImage("Room/3N_HOLE4",1);
		yield return new WaitForSeconds(0.03f);
		SetSceneImage("Room/3N_HOLE5",1);
		yield return new WaitForSeconds(0.03f);
		SetSceneImage("Room/3N_HOLE6",1);
		yield return new WaitForSeconds(0.03f);
		SetSceneImage("Room/3N_HOLE7",1);
		SetSceneImage("Room/3N_TRAP7",0);
		yield return new WaitForSeconds(1f);
		Handheld.Vibrate();
		breakSound.Play();
		fadingAlpha = 1f;
		time = fadetime = 0.5f;
		fadingSprite.sprite = Resources.Load<Sprite>("ETC/DARK");
		fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		directionName = "1N";
		sceneName = "BLANK";
		if(GetItemStatus("SWORD") == PLACED1 || GetItemStatus("SWORD") == PLACED2 
			 || GetItemStatus("SWORD") == PLACED3 || GetItemStatus("SWORD") == PLACED4 || GetItemStatus("SWORD") == PLACED5){
				SetItemStatus("SWORD",OWNED,true);
			}
		SetScene();
		
		while(fadingAlpha >= 0f){
			time -= Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			fadingAlpha = time / fadetime;
			fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		}
		disabledUI = false;
		if(!firstTrap){
			firstTrap = true;
		}
		SaveData();
	}
	
	/// <summary>
	/// Opens the room-3 door frame by frame; booksGimmick is set only after the animation, so
	/// SetScene switches 3N to the open picture at the end.
	/// </summary>
	IEnumerator EscapeDoorAnime(){
		disabledUI = true;
		yield return new WaitForSeconds(1f);
		unlock2Sound.Play();
		directionName = "3N";
		sceneName = "BLANK";
		SetScene();
		yield return new WaitForSeconds(1f);
		ironDoorSound.Play();
		SetSceneImage("Room/3N_OPEN1",8);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_OPEN2",8);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_OPEN3",8);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/3N_OPEN4",8);
		SetSceneImage("Room/3N_OPEN4",0);
		yield return new WaitForSeconds(1f);
		disabledUI = false;
		bossSound.Play();
		booksGimmick = true;
		SetScene();
		SaveData();
	}
	
	/// <summary>
	/// Moves the key to its next position. While the cage is locked the route is 1, 4, 8, 5, then
	/// 0, which shows it nowhere until a door resets it to 1. Once unlocked it follows the cycle 1,
	/// 5, 3, 8, 6, 2, 4, 7 and back to 1.
	/// </summary>
	IEnumerator KeyAnime(){
		disabledUI = true;
		if(hotItemName == "SWORD"){
			throwSound.Play();
		}else{
			searchSound.Play();
		}
		yield return new WaitForSeconds(0.5f);
		sceneChangeSound.Play();
		SetSceneImage("CloseUp/DISPLAY_KEY1",8);
		yield return new WaitForSeconds(0.02f);
		SetSceneImage("CloseUp/DISPLAY_KEY2",8);
		yield return new WaitForSeconds(0.02f);
		SetSceneImage("CloseUp/DISPLAY_KEY3",8);
		yield return new WaitForSeconds(0.02f);
		SetSceneImage("CloseUp/DISPLAY",8);
		SetSceneImage("CloseUp/DISPLAY",0);
		yield return new WaitForSeconds(0.4f);
		if(cageLock){
			switch(keyPosition){
				case 1:	keyPosition = 4;	break;
				case 4:	keyPosition = 8;	break;
				case 5:	keyPosition = 0;	break;
				case 8: keyPosition = 5;	break;
			}
		}else{
			switch(keyPosition){
				case 1:	keyPosition = 5;	break;
				case 2: keyPosition = 4;	break;
				case 3: keyPosition = 8;	break;
				case 4: keyPosition = 7;	break;
				case 5: keyPosition = 3;	break;
				case 6: keyPosition = 2;	break;
				case 7: keyPosition = 1;	break;
				case 8: keyPosition = 6;	break;
			}
		}
		disabledUI = false;
		SetScene();
	}
	
	/// <summary>
	/// Opens the room-2 door and moves the key by the same maps as KeyAnime. gimmickTrigger counts
	/// openings and is reset by walking back to room 1. At 4 or more, with the purple book taken,
	/// dragonDoorGimmick is set and the next door leads to room 3.
	/// </summary>
	IEnumerator DragonDoorAnime(){
		disabledUI = true;
		unlockSound.Play();
		yield return new WaitForSeconds(1f);
		howlSound.Play();
		SetSceneImage("Room/2R_OPEN1",0);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/2R_OPEN2",0);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/2R_OPEN3",0);
		yield return new WaitForSeconds(0.01f);
		SetSceneImage("Room/2R_OPEN4",0);
		yield return new WaitForSeconds(1f);
		if(cageLock){
			switch(keyPosition){
				case 1:	keyPosition = 4;	break;
				case 4:	keyPosition = 8;	break;
				case 5:	keyPosition = 0;	break;
				case 8: keyPosition = 5;	break;
			}
		}else{
			switch(keyPosition){
				case 1:	keyPosition = 5;	break;
				case 2: keyPosition = 4;	break;
				case 3: keyPosition = 8;	break;
				case 4: keyPosition = 7;	break;
				case 5: keyPosition = 3;	break;
				case 6: keyPosition = 2;	break;
				case 7: keyPosition = 1;	break;
				case 8: keyPosition = 6;	break;
			}
		}
		gimmickTrigger++;
		if(gimmickTrigger >= 4 && GetItemStatus("PURPLEBOOK") != ORIGIN){
			dragonDoorGimmick = true;
			correctDoor = true;
			keyPosition = 0;
			gimmickTrigger = 0;
			SaveData();
		}
		dragonDoorOpen = true;
		sceneChangeSound.Play();
		disabledUI = false;
		SetScene();
	}
	
	/// <summary>
	/// Chime played half a second after the steps are judged correct.
	/// </summary>
	IEnumerator CorrectAnime(){
		yield return new WaitForSeconds(0.5f);
		pingpongSound.Play();
	}
	
	/// <summary>
	/// Flash, then save a photo. The newest photo shifts into the older slots and the layer paths
	/// of the last redraw (the view when the tap came) become the newest. Those paths already carry
	/// their folder prefix, so the photo pages can load them directly.
	/// </summary>
	IEnumerator CameraFlashAnime(){
		disabledUI = true;
		cameraSound.Play();
		time = fadetime = 0.5f;
		fadingAlpha = 1f;
		fadingSprite.sprite = Resources.Load<Sprite>("ETC/WHITE");
		fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		while(fadingAlpha >= 0f){
			time -= Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			fadingAlpha = time / fadetime;
			fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		}
		disabledUI = false;
		photoImg10 = photoImg0;
		photoImg11 = photoImg1;
		photoImg12 = photoImg2;
		photoImg13 = photoImg3;
		photoImg14 = photoImg4;
		photoImg15 = photoImg5;
		photoImg16 = photoImg6;
		photoImg17 = photoImg7;
		photoImg18 = photoImg8;
		photoImg0 = baseStr;
		photoImg1 = ol1Str;
		photoImg2 = ol2Str;
		photoImg3 = ol3Str;
		photoImg4 = ol4Str;
		photoImg5 = ol5Str;
		photoImg6 = ol6Str;
		photoImg7 = ol7Str;
		photoImg8 = ol8Str;
		ClearSelectedItemBox();
		SaveData();
		SetScene();
	}
	
	/// <summary>
	/// Enters the ending: endFlag keeps ChangeDirectionButton from showing navigation again, and
	/// the end-scene and thank-you sprites are loaded before EndAnimeNext animates them.
	/// </summary>
	private void EndAnime(){
		disabledUI = true;
		chapterNum = 2;
		endFlag = true;
		endSceneSprite.sprite = Resources.Load<Sprite>("ETC/ENDSCENE1");
		thankYouSprite.sprite = Resources.Load<Sprite>("ETC/THANKYOU");
		StartCoroutine("EndAnimeNext");
	}
	
	/// <summary>
	/// Starts the slide-in of the end scene, then fades the thank-you image in over 2 seconds
	/// (alpha climbs until above 1), then brings the information button back and starts the looping
	/// end frames.
	/// </summary>
	IEnumerator EndAnimeNext(){
		yield return new WaitForSeconds(1f);
		doorCloseSound.Play();
		StartCoroutine("EndEndAnime");
		yield return new WaitForSeconds(0.5f);
		popBGMSound.Play();
		yield return new WaitForSeconds(2f);
		time = 0f;
		fadetime = 2f;
		float thankYouAlpha = 0f;
		while(thankYouAlpha <= 1f){
			time += Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			thankYouAlpha = time / fadetime;
			thankYouSprite.material.color = new Color(1f,1f,1f,thankYouAlpha);
		}
		yield return new WaitForSeconds(1f);
		informationButton.gameObject.SetActive(true);
		StartCoroutine("EndLoop");
	}
	
	/// <summary>
	/// Slides the end scene up at 200 units per second and clamps it at y -20; it moves only if it
	/// starts at or below -20.
	/// </summary>
	IEnumerator EndEndAnime(){
		SwitchButtons(false);
		Vector3 pos = endScene.transform.position;
		while(pos.y <= -20f){
			yield return new WaitForSeconds(Time.deltaTime);
			pos.y += 200f*Time.deltaTime;
			if(pos.y >= -20f){
				pos.y = -20f;
			}
			endScene.transform.position = pos;
		}
	}
	
	IEnumerator EndLoop(){
		yield return new WaitForSeconds(2.2f);
		// The end animation loops for as long as the object lives.
		while(true){
			// Frames 1, 2, 3, 4, 3, 2 make a back-and-forth cycle, 0.09 seconds apart.
			yield return new WaitForSeconds(0.09f);
			endSceneSprite.sprite = Resources.Load<Sprite>("ETC/ENDSCENE1");
			yield return new WaitForSeconds(0.09f);
			endSceneSprite.sprite = Resources.Load<Sprite>("ETC/ENDSCENE2");
			yield return new WaitForSeconds(0.09f);
			endSceneSprite.sprite = Resources.Load<Sprite>("ETC/ENDSCENE3");
			yield return new WaitForSeconds(0.09f);
			endSceneSprite.sprite = Resources.Load<Sprite>("ETC/ENDSCENE4");
			yield return new WaitForSeconds(0.09f);
			endSceneSprite.sprite = Resources.Load<Sprite>("ETC/ENDSCENE3");
			yield return new WaitForSeconds(0.09f);
			endSceneSprite.sprite = Resources.Load<Sprite>("ETC/ENDSCENE2");
		}
	}
	/// <summary>
	/// Shows a picture on layer 8 for tm seconds; the SetScene redraw then clears it and shows the
	/// current state.
	/// </summary>
	IEnumerator MomentAnime(string imgName,float tm){
		SetSceneImage(imgName,8);
		yield return new WaitForSeconds(tm);
		SetScene();
	}
#endregion

#region -----Alert-----
	/// <summary>
	/// Opens the yes/no dialog: the left button holds the YES image and the right holds NO.
	/// SwitchButtons(false) hides the game buttons without redrawing.
	/// </summary>
	public void ShowAlert(int num){
		alertNum = num;
		rightButton.gameObject.SetActive(true);
		leftButton.gameObject.SetActive(true);
		alertImage.gameObject.SetActive(true);
		SwitchButtons(false);
		disabledUI = true;
		switch(num){
			case TIPS_SELECT:
				alertImage.sprite = Resources.Load<Sprite>("ETC/TIPSSELECT_J");
				rightButtonImage.sprite = Resources.Load<Sprite>("ETC/NO_J");
				leftButtonImage.sprite = Resources.Load<Sprite>("ETC/YES_J");
				break;
			case TIPS_ERROR:
				alertImage.sprite = Resources.Load<Sprite>("ETC/TIPSSELECT_J");
				rightButtonImage.sprite = Resources.Load<Sprite>("ETC/NO_J");
				leftButtonImage.sprite = Resources.Load<Sprite>("ETC/YES_J");
				break;
		}
	}
#endregion

#region -----Clear Alert-----
	/// <summary>
	/// SwitchButtons(true) also redraws the scene.
	/// </summary>
	public void ClearAlert(){
		rightButton.gameObject.SetActive(false);
		leftButton.gameObject.SetActive(false);
		alertImage.gameObject.SetActive(false);
		disabledUI = false;
		SwitchButtons(true);
	}
#endregion

#region -----Alert Event-----
	/// <summary>
	/// YES: only TIPS_SELECT acts, by opening the tips window; for other values the dialog stays
	/// open.
	/// </summary>
	public void OnLeftButtonClicked(){
		searchSound.Play();
		switch(alertNum){
			case TIPS_SELECT:
				ShowTips();
				break;
			case TIPS_ERROR:
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// NO: closes the dialog and also leaves item view and drops the selection before redrawing.
	/// </summary>
	public void OnRightButtonClicked(){
		searchSound.Play();
		switch(alertNum){
			case TIPS_SELECT:
				ClearAlert();
				itemMode = false;
				hotItemName = currentItemName = "BLANK";
				itemLook = false;
				ClearSelectedItemBox();
				SetScene();
				break;
			case TIPS_ERROR:
				
				break;
			default:
				break;
		}
	}
#endregion

#region -----Button Manager-----
	/// <summary>
	/// Shows or hides all game buttons together and records the choice in buttonStat. Showing also
	/// redraws, and that redraw's ChangeDirectionButton then hides whichever of the turn or return
	/// buttons does not apply.
	/// </summary>
	private void SwitchButtons(bool bl){
		if(bl){
			buttonStat = true;
			goRightButton.gameObject.SetActive(true);
			goLeftButton.gameObject.SetActive(true);
			returnButton.gameObject.SetActive(true);
			itemBox1.gameObject.SetActive(true);
			itemBox2.gameObject.SetActive(true);
			itemBox3.gameObject.SetActive(true);
			itemBox4.gameObject.SetActive(true);
			itemBox5.gameObject.SetActive(true);
			itemBox6.gameObject.SetActive(true);
			itemBox7.gameObject.SetActive(true);
			itemBoxImage1.gameObject.SetActive(true);
			itemBoxImage2.gameObject.SetActive(true);
			itemBoxImage3.gameObject.SetActive(true);
			itemBoxImage4.gameObject.SetActive(true);
			itemBoxImage5.gameObject.SetActive(true);
			itemBoxImage6.gameObject.SetActive(true);
			itemBoxImage7.gameObject.SetActive(true);
			informationButton.gameObject.SetActive(true);
			SetScene();
		}else{
			buttonStat = false;
			goRightButton.gameObject.SetActive(false);
			goLeftButton.gameObject.SetActive(false);
			returnButton.gameObject.SetActive(false);
			itemBox1.gameObject.SetActive(false);
			itemBox2.gameObject.SetActive(false);
			itemBox3.gameObject.SetActive(false);
			itemBox4.gameObject.SetActive(false);
			itemBox5.gameObject.SetActive(false);
			itemBox6.gameObject.SetActive(false);
			itemBox7.gameObject.SetActive(false);
			itemBoxImage1.gameObject.SetActive(false);
			itemBoxImage2.gameObject.SetActive(false);
			itemBoxImage3.gameObject.SetActive(false);
			itemBoxImage4.gameObject.SetActive(false);
			itemBoxImage5.gameObject.SetActive(false);
			itemBoxImage6.gameObject.SetActive(false);
			itemBoxImage7.gameObject.SetActive(false);
			informationButton.gameObject.SetActive(false);
		}
	}
#endregion

#region -----Image Manager-----
	/// <summary>
	/// Index 0 is the base layer and 1 to 9 are the overlays; other indexes are ignored.
	/// </summary>
	private void ClearSceneImage(int i){
		switch(i){
			case 0:	baseSprite.sprite = null;	break;
			case 1:	ol1Sprite.sprite = null;	break;
			case 2:	ol2Sprite.sprite = null;	break;
			case 3:	ol3Sprite.sprite = null;	break;
			case 4:	ol4Sprite.sprite = null;	break;
			case 5:	ol5Sprite.sprite = null;	break;
			case 6:	ol6Sprite.sprite = null;	break;
			case 7:	ol7Sprite.sprite = null;	break;
			case 8:	ol8Sprite.sprite = null;	break;
			case 9:	ol9Sprite.sprite = null;	break;
		}
	}
	
	private void SetSceneImage(string imgName,int i){
		// Resources.Load returns null for a path that does not exist, which leaves that layer
		// empty.
		Sprite sprite = Resources.Load<Sprite>(imgName);
		switch(i){
			case 0:	baseSprite.sprite = sprite;	break;
			case 1:	ol1Sprite.sprite = sprite;	break;
			case 2:	ol2Sprite.sprite = sprite;	break;
			case 3:	ol3Sprite.sprite = sprite;	break;
			case 4:	ol4Sprite.sprite = sprite;	break;
			case 5:	ol5Sprite.sprite = sprite;	break;
			case 6:	ol6Sprite.sprite = sprite;	break;
			case 7:	ol7Sprite.sprite = sprite;	break;
			case 8:	ol8Sprite.sprite = sprite;	break;
			case 9:	ol9Sprite.sprite = sprite;	break;
		}
	}
#endregion

#region -----Got Item-----
	/// <summary>
	/// Opens the new item in item view; the SetItemStatus redraw plays the pickup sound because
	/// gotItem is set first.
	/// </summary>
	void GotItemProcedure(string str,bool snd){
		gotItem = snd;
		Debug.Log("CHk");
		currentItemName = str;
		hotItemName = "BLANK";
		itemMode = true;
		SetItemStatus(str,OWNED,true);
	}
#endregion

#region -----Set Item Status-----
	/// <summary>
	/// Updates the first item with this name, optionally clears the selection, then redraws and
	/// saves. An unknown name changes nothing but still redraws and saves.
	/// </summary>
	public void SetItemStatus (string itemName, int val,bool clearSelect){
		for(int i = 0;i < item.Length; i++){
			if(item[i].itemName == itemName){
				item[i].itemStatus = val;
				if(clearSelect){
					hotItemName = "BLANK";
					ClearSelectedItemBox();
				}
				SetScene();
				SaveData();
				return;
			}
		}
		SetScene();
		SaveData();
	}
#endregion

#region -----Fade Animation-----
	/// <summary>
	/// Fades the mask from opaque to clear over tm seconds using the same loop as the other fades,
	/// blocking input meanwhile.
	/// </summary>
	IEnumerator FadeIn (float tm){
		disabledUI = true;
		time = fadetime = tm;
		fadingAlpha = 1f;
		fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		while(fadingAlpha >= 0f){
			time -= Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			fadingAlpha = time / fadetime;
			fadingSprite.material.color = new Color(1f,1f,1f,fadingAlpha);
		}
		disabledUI = false;
	}
#endregion

#region -----Scene Stock-----
	/// <summary>
	/// Pushes the current scene; a fifth entry falls off the bottom.
	/// </summary>
	private void StockScene(){
		sceneStock4 = sceneStock3;
		sceneStock3 = sceneStock2;
		sceneStock2 = sceneStock1;
		sceneStock1 = sceneName;
	}
	
	private void ClearStockScene(){
		sceneStock4 = sceneStock3 = sceneStock2 = sceneStock1 = "BLANK";
	}
#endregion

#region -----Get Item Status-----
	/// <summary>
	/// An item name missing from the item array reads as ORIGIN, so an unknown item looks like it
	/// is still in its starting place.
	/// </summary>
	private int GetItemStatus(string str){
		// Linear search, first match wins.
		for(int i = 0;i < item.Length;i++){
			if(item[i].itemName == str){
				return item[i].itemStatus;
			}
		}
		return ORIGIN;
	}
#endregion

#region -----Change Direction Button-----
	/// <summary>
	/// Room view shows the turn buttons; a close-up or item view shows Return. Once the game has
	/// ended, all three stay as they are.
	/// </summary>
	private void ChangeDirectionButton(){
		if(endFlag){
			return;
		}
		if(sceneName == "BLANK" && !itemMode){
			goRightButton.gameObject.SetActive(true);
			goLeftButton.gameObject.SetActive(true);
			returnButton.gameObject.SetActive(false);
		}else{
			goRightButton.gameObject.SetActive(false);
			goLeftButton.gameObject.SetActive(false);
			returnButton.gameObject.SetActive(true);
		}
	}
#endregion

#region -----Check Touch Pos-----
	/// <summary>
	/// A null rectangle becomes an all-zero one, which no tap can fall inside because the bounds
	/// are strict. The mouse position is scaled into reference units: on a 1080x1920 screen, pixel
	/// (540,960) becomes (300,512). Points on an edge belong to neither neighbour, for example x
	/// 265 between num1Pos and num2Pos.
	/// </summary>
	private bool CheckTouchPos (TouchPoint touchPoint){
		if(touchPoint == null){
			touchPoint = new TouchPoint(0f,0f,0f,0f);
		}
		touchPos = Input.mousePosition;
		AdjustTouchPoint();
		if(touchPos.y * adjustHeight > touchPoint.startPoint.y &&
			 touchPos.y * adjustHeight < touchPoint.endPoint.y &&
			 touchPos.x * adjustWidth > touchPoint.startPoint.x &&
			 touchPos.x * adjustWidth < touchPoint.endPoint.x     ){
			return true;
		}else{
			return false;
		}
	}
#endregion

#region -----Adjust Touch Point-----
	private void AdjustTouchPoint(){
		// Recomputed on every check, so the scale follows any change in screen size.
		adjustWidth = refWidth / Screen.width;
		adjustHeight = refHeight / Screen.height;
	}
#endregion

#region -----String to Bool-----
	private bool StrToBool(string str){
		// bool.ToString writes "True" or "False", and a missing PlayerPrefs string reads as empty,
		// so anything but "True" loads as false.
		if(str == "True"){
			return true;
		}else{
			return false;
		}
	}
#endregion

#region -----Item Box Event-----
	/// <summary>
	/// First tap selects the box and makes its item hot for use on the scene; a second tap on the
	/// selected box opens the item in item view. Box 1 holds the left arrow on the second bar page,
	/// and tapping it goes back to the first.
	/// </summary>
	public void OnItemBox1Clicked(){
		if(itemBox1.itemName == "BLANK" || disabledUI){return;}
		searchSound.Play();
		if(itemBox1.itemName == "LeftArrow"){
			itemBoxPage = true;
			hotItemName = "BLANK";
			ClearSelectedItemBox();
			SetScene();
			return;
		}
		if(itemBox1.isSelected){
			itemBox1.isSelected = false;
			itemLook = false;
			bookPage = 0;
			DisplayCurrentItem();
		}else{
			ClearSelectedItemBox();
			itemBox1.isSelected = true;
			hotItemName = itemBox1.itemName;
		}
	}
	
	public void OnItemBox2Clicked(){
		if(itemBox2.itemName == "BLANK" || disabledUI){return;}
		searchSound.Play();
		if(itemBox2.isSelected){
			itemBox2.isSelected = false;
			itemLook = false;
			bookPage = 0;
			DisplayCurrentItem();
		}else{
			ClearSelectedItemBox();
			itemBox2.isSelected = true;
			hotItemName = itemBox2.itemName;
		}
	}
	
	public void OnItemBox3Clicked(){
		if(itemBox3.itemName == "BLANK" || disabledUI){return;}
		searchSound.Play();
		if(itemBox3.isSelected){
			itemBox3.isSelected = false;
			itemLook = false;
			bookPage = 0;
			DisplayCurrentItem();
		}else{
			ClearSelectedItemBox();
			itemBox3.isSelected = true;
			hotItemName = itemBox3.itemName;
		}
	}
	
	public void OnItemBox4Clicked(){
		if(itemBox4.itemName == "BLANK" || disabledUI){return;}
		searchSound.Play();
		if(itemBox4.isSelected){
			itemBox4.isSelected = false;
			itemLook = false;
			bookPage = 0;
			DisplayCurrentItem();
		}else{
			ClearSelectedItemBox();
			itemBox4.isSelected = true;
			hotItemName = itemBox4.itemName;
		}
	}
	
	public void OnItemBox5Clicked(){
		if(itemBox5.itemName == "BLANK" || disabledUI){return;}
		searchSound.Play();
		if(itemBox5.isSelected){
			itemBox5.isSelected = false;
			itemLook = false;
			bookPage = 0;
			DisplayCurrentItem();
		}else{
			ClearSelectedItemBox();
			itemBox5.isSelected = true;
			hotItemName = itemBox5.itemName;
		}
	}
	
	public void OnItemBox6Clicked(){
		if(itemBox6.itemName == "BLANK" || disabledUI){return;}
		searchSound.Play();
		if(itemBox6.isSelected){
			itemBox6.isSelected = false;
			itemLook = false;
			bookPage = 0;
			DisplayCurrentItem();
		}else{
			ClearSelectedItemBox();
			itemBox6.isSelected = true;
			hotItemName = itemBox6.itemName;
		}
	}
	
	/// <summary>
	/// Box 7 holds the right arrow on the first page when eight or more items are owned; tapping it
	/// shows the second page.
	/// </summary>
	public void OnItemBox7Clicked(){
		if(itemBox7.itemName == "BLANK" || disabledUI){return;}
		searchSound.Play();
		if(itemBox7.itemName == "RightArrow"){
			itemBoxPage = false;
			hotItemName = "BLANK";
			ClearSelectedItemBox();
			SetScene();
			return;
		}
		if(itemBox7.isSelected){
			itemBox7.isSelected = false;
			itemLook = false;
			bookPage = 0;
			DisplayCurrentItem();
		}else{
			ClearSelectedItemBox();
			itemBox7.isSelected = true;
			hotItemName = itemBox7.itemName;
		}
	}
	
	/// <summary>
	/// Moves the selection into item view and saves.
	/// </summary>
	private void DisplayCurrentItem(){
		currentItemName = hotItemName;
		hotItemName = "BLANK";
		itemMode = true;
		SetScene();
		SaveData();
	}
#endregion

#region -----Clear Selected Box-----
	public void ClearSelectedItemBox(){
		itemBox1.isSelected = itemBox2.isSelected = itemBox3.isSelected = itemBox4.isSelected = itemBox5.isSelected = itemBox6.isSelected = itemBox7.isSelected = false;
		hotItemName = "BLANK";
	}
#endregion

#region -----Clear Item-----
	/// <summary>
	/// Refills every slot with blankItem before the owned list is rebuilt.
	/// </summary>
	private void ClearOwnItems(){
		for(int i = 0;i < ownItem.Length;i++){
			ownItem[i] = blankItem;
		}
	}
#endregion

#region -----List Up Item-----
	/// <summary>
	/// Fills ownItem in item-array order with the items whose status is OWNED; any that do not fit
	/// are left out.
	/// </summary>
	private void ListUpOwnItems(){
		ClearOwnItems();
		for(int i = 0;i < item.Length;i++){
			if(item[i].itemStatus == OWNED){
				for(int j = 0;j < ownItem.Length;j++){
					if(ownItem[j].itemName == "BLANK"){
						ownItem[j] = item[i];
						break;
					}
				}
			}
		}
	}
#endregion

#region -----Clear Item-----
	private void ClearItems(){
		itemBox1.itemName = blankItem.itemName;
		itemBox2.itemName = blankItem.itemName;
		itemBox3.itemName = blankItem.itemName;
		itemBox4.itemName = blankItem.itemName;
		itemBox5.itemName = blankItem.itemName;
		itemBox6.itemName = blankItem.itemName;
		itemBox7.itemName = blankItem.itemName;
		itemImage1.sprite = blankItem.itemImageSmall;
		itemImage2.sprite = blankItem.itemImageSmall;
		itemImage3.sprite = blankItem.itemImageSmall;
		itemImage4.sprite = blankItem.itemImageSmall;
		itemImage5.sprite = blankItem.itemImageSmall;
		itemImage6.sprite = blankItem.itemImageSmall;
		itemImage7.sprite = blankItem.itemImageSmall;
	}
#endregion

#region -----Display Own Items-----
	/// <summary>
	/// With seven or fewer owned items (slot 7 empty) one page shows items 0 to 6. With more, page
	/// one shows items 0 to 5 and the right arrow, and page two shows the left arrow and items 6 to
	/// 11. For example, with nine owned the second page lists items 6, 7 and 8, then blanks.
	/// </summary>
	public void DisplayItems(){
		ListUpOwnItems();
		ClearItems();
		if(ownItem[7].itemName == "BLANK"){
			itemBox1.itemName = ownItem[0].itemName;
			itemBox2.itemName = ownItem[1].itemName;
			itemBox3.itemName = ownItem[2].itemName;
			itemBox4.itemName = ownItem[3].itemName;
			itemBox5.itemName = ownItem[4].itemName;
			itemBox6.itemName = ownItem[5].itemName;
			itemBox7.itemName = ownItem[6].itemName;
			itemImage1.sprite = ownItem[0].itemImageSmall;
			itemImage2.sprite = ownItem[1].itemImageSmall;
			itemImage3.sprite = ownItem[2].itemImageSmall;
			itemImage4.sprite = ownItem[3].itemImageSmall;
			itemImage5.sprite = ownItem[4].itemImageSmall;
			itemImage6.sprite = ownItem[5].itemImageSmall;
			itemImage7.sprite = ownItem[6].itemImageSmall;
		}else if(itemBoxPage){
			itemBox1.itemName = ownItem[0].itemName;
			itemBox2.itemName = ownItem[1].itemName;
			itemBox3.itemName = ownItem[2].itemName;
			itemBox4.itemName = ownItem[3].itemName;
			itemBox5.itemName = ownItem[4].itemName;
			itemBox6.itemName = ownItem[5].itemName;
			itemBox7.itemName = rightArrow.itemName;
			itemImage1.sprite = ownItem[0].itemImageSmall;
			itemImage2.sprite = ownItem[1].itemImageSmall;
			itemImage3.sprite = ownItem[2].itemImageSmall;
			itemImage4.sprite = ownItem[3].itemImageSmall;
			itemImage5.sprite = ownItem[4].itemImageSmall;
			itemImage6.sprite = ownItem[5].itemImageSmall;
			itemImage7.sprite = rightArrow.itemImageSmall;
		}else{
			itemBox1.itemName = leftArrow.itemName;
			itemBox2.itemName = ownItem[6].itemName;
			itemBox3.itemName = ownItem[7].itemName;
			itemBox4.itemName = ownItem[8].itemName;
			itemBox5.itemName = ownItem[9].itemName;
			itemBox6.itemName = ownItem[10].itemName;
			itemBox7.itemName = ownItem[11].itemName;
			itemImage1.sprite = leftArrow.itemImageSmall;
			itemImage2.sprite = ownItem[6].itemImageSmall;
			itemImage3.sprite = ownItem[7].itemImageSmall;
			itemImage4.sprite = ownItem[8].itemImageSmall;
			itemImage5.sprite = ownItem[9].itemImageSmall;
			itemImage6.sprite = ownItem[10].itemImageSmall;
			itemImage7.sprite = ownItem[11].itemImageSmall;
		}
	}
#endregion

#region -----Save Item Data-----
	/// <summary>
	/// Stored under the item name as an int, so the status constants are the saved values.
	/// </summary>
	private void SaveItemData(string str){
		for(int i = 0;i < item.Length;i++){
			if(str == item[i].itemName){
				PlayerPrefs.SetInt(str,item[i].itemStatus);
				break;
			}
		}
	}
#endregion

#region -----Load Item Data-----
	private void LoadItemData(string str){
		for(int i = 0;i < item.Length;i++){
			if(str == item[i].itemName){
				// PlayerPrefs.GetInt returns 0 for a missing key, which reads as ORIGIN.
				item[i].itemStatus = PlayerPrefs.GetInt(str);
			}	
		}
	}
#endregion

#region -----Information-----
	/// <summary>
	/// Opens the information window on its cover and requests a fresh interstitial, which
	/// CheckInformation may show when the window closes.
	/// </summary>
	public void OnInformationButtonClicked(){
		searchSound.Play();
		informationMode = true;
		informationStatus = COVER;
		DisplayInformation();
		informationWindow.gameObject.SetActive(true);
		infoBase.gameObject.SetActive(true);
		SwitchButtons(false);
		RequestInterstitial();
		popBGMSound.Play();
		bossSound.Stop();
		SaveData();
	}
	
	/// <summary>
	/// After YES, shows a Maio ad if one is ready, then opens the tips window on its cover page
	/// (tipsNum 0).
	/// </summary>
	public void ShowTips(){
		searchSound.Play();
		ClearAlert();
		if(Maio.CanShow()) {
			Maio.Show();
		}
		informationMode = true;
		tipsNum = 0;
		informationStatus = TIPS;
		DisplayInformation();
		informationWindow.gameObject.SetActive(true);
		infoBase.gameObject.SetActive(true);
		SwitchButtons(false);
		SaveData();
	}
	
	private void CheckInformation(){
		// The close area works on every page except HOWTO, which uses the whole window to turn
		// pages. The interstitial is skipped when closing the tips page. After the ending only the
		// information button comes back.
		if(CheckTouchPos(windowClosePos) && informationStatus != HOWTO){
			searchSound.Play();
			if(!endFlag){
				popBGMSound.Stop();
			}
			informationMode = false;
			disabledUI = false;
			informationWindow.gameObject.SetActive(false);
			infoBase.gameObject.SetActive(false);
			tipsNum = -1;
			if(!endFlag){
				SwitchButtons(true);
			}else{
				informationButton.gameObject.SetActive(true);
			}
			if (interstitial.IsLoaded() && informationStatus != TIPS) {
				interstitial.Show();
			}
			return;
		}
		switch(informationStatus){
			case COVER:
				Debug.Log("INFO");
				if(CheckTouchPos(titlePos)){
					searchSound.Play();
					SceneManager.LoadScene("Title");
				}else if(CheckTouchPos(howtoPos)){
					searchSound.Play();
					howtoPage = 0;
					informationStatus = HOWTO;
					DisplayInformation();
				}else if(CheckTouchPos(languagePos)){
					searchSound.Play();
					informationStatus = LANGUAGE;
					DisplayInformation();
				}else if(CheckTouchPos(morePos)){
					searchSound.Play();
					Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
				}
				break;
			// Five pages, then back to the cover; for example, the fifth tap sets howtoPage to 5,
			// which resets it to 0 and shows the cover.
			case HOWTO:
				if(CheckTouchPos(windowAllPos)){
					searchSound.Play();
					howtoPage++;
					if(howtoPage >= 5){
						howtoPage = 0;
						informationStatus = COVER;
					}
					DisplayInformation();
				}
				break;
			// The language choice is saved at once; SetScene and the hint spots read japanMode.
			case LANGUAGE:
				if(CheckTouchPos(japanesePos)){
					searchSound.Play();
					japanMode = true;
					SaveData();
					informationStatus = COVER;
					DisplayInformation();
				}else if(CheckTouchPos(englishPos)){
					searchSound.Play();
					japanMode = false;
					SaveData();
					informationStatus = COVER;
					DisplayInformation();
				}
				break;
			case TIPS:
				// From the tips cover, a tap shows the hint chosen earlier; hints 1, 4, 6 and 9
				// also have an answer page at +100, so hint 4 leads to page 104.
				if(tipsNum == 0){
					if(CheckTouchPos(windowClosePos)){
						searchSound.Play();
						popBGMSound.Stop();
						informationMode = false;
						disabledUI = false;
						informationWindow.gameObject.SetActive(false);
						infoBase.gameObject.SetActive(false);
						tipsNum = 0;
						if(!endFlag){
							SwitchButtons(true);
						}else{
							informationButton.gameObject.SetActive(true);
						}
						return;
					}else if(CheckTouchPos(windowAllPos)){
						searchSound.Play();
						if(tipsNum == 0){
							tipsNum = nowTips;
						}
						DisplayInformation();
					}
				}else{
					if(CheckTouchPos(windowClosePos)){
						popBGMSound.Stop();
						searchSound.Play();
						informationMode = false;
						disabledUI = false;
						informationWindow.gameObject.SetActive(false);
						infoBase.gameObject.SetActive(false);
						tipsNum = 0;
						if(!endFlag){
							SwitchButtons(true);
						}else{
							informationButton.gameObject.SetActive(true);
						}
						return;
					}else if(CheckTouchPos(resultPos)){
						if(tipsNum == 1 || tipsNum == 4 || tipsNum == 6 || tipsNum == 9){
							searchSound.Play();
							tipsNum += 100;
							DisplayInformation();
						}
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// Loads the image for the current page. Tips images are named by number, so tipsNum 104 loads
	/// Tips/TIPS104.
	/// </summary>
	private void DisplayInformation(){
		Debug.Log("tipsNum ="+tipsNum);
		disabledUI = true;
		switch(informationStatus){
			case COVER:
				informationSprite.sprite = Resources.Load<Sprite>("ETC/INFOLIST");
				break;
			case HOWTO:
				if(japanMode){
					switch(howtoPage){
						case 0:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW1_J");
							break;
						case 1:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW2_J");
							break;
						case 2:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW3_J");
							break;
						case 3:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW4_J");
							break;
						case 4:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW5_J");
							break;
					}
				}else{
					switch(howtoPage){
						case 0:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW1");
							break;
						case 1:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW2");
							break;
						case 2:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW3");
							break;
						case 3:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW4");
							break;
						case 4:
							informationSprite.sprite = Resources.Load<Sprite>("ETC/HOW5");
							break;
					}
				}
				break;
			case LANGUAGE:
				informationSprite.sprite = Resources.Load<Sprite>("ETC/SELECTLANGUAGE");
				break;
			case TIPS:
				if(tipsNum == 0){
					informationSprite.sprite = Resources.Load<Sprite>("Tips/TIPS0");
				}else{
					informationSprite.sprite = Resources.Load<Sprite>("Tips/TIPS"+tipsNum);
				}
				break;
		}
	}
#endregion

#region -----Load Data-----
	/// <summary>
	/// Japanese mode is restored in both cases. With no saved chapter, chapterNum becomes 1 and the
	/// starting values of the fields are saved as the first save; otherwise the ten items, the
	/// flags, key position, direction, scene and end state are read back.
	/// </summary>
	public void LoadData(){
		chapterNum = PlayerPrefs.GetInt("CHAPTERNUM",0);
		japanMode = StrToBool(PlayerPrefs.GetString("JAPANMODE"));
		if(chapterNum == 0){
			chapterNum = 1;
			SaveData();
		}else{
			LoadItemData("CAMERA");
			LoadItemData("SWORD");
			LoadItemData("REDBOOK");
			LoadItemData("BLACKBOOK");
			LoadItemData("PURPLEBOOK");
			LoadItemData("REDSTEP");
			LoadItemData("ORANGESTEP");
			LoadItemData("MAGENTASTEP");
			LoadItemData("BLUESTEP");
			LoadItemData("EYEGLASS");
			swordLock = StrToBool(PlayerPrefs.GetString("SWORDLOCK"));
			fallenSteps = StrToBool(PlayerPrefs.GetString("FALLENSTEPS"));
			step1 = StrToBool(PlayerPrefs.GetString("STEP1"));
			step2 = StrToBool(PlayerPrefs.GetString("STEP2"));
			step3 = StrToBool(PlayerPrefs.GetString("STEP3"));
			step4 = StrToBool(PlayerPrefs.GetString("STEP4"));
			checkClock = StrToBool(PlayerPrefs.GetString("CHECKCLOCK"));
			stepsGimmick = StrToBool(PlayerPrefs.GetString("STEPSGIMMICK"));
			doorGimmick = StrToBool(PlayerPrefs.GetString("DOORGIMMICK"));
			dragonDoorGimmick = StrToBool(PlayerPrefs.GetString("DRAGONDOORGIMMICK"));
			booksGimmick = StrToBool(PlayerPrefs.GetString("BOOKSGIMMICK"));
			lastGimmick = StrToBool(PlayerPrefs.GetString("LASTGIMMICK"));
			cageLock = StrToBool(PlayerPrefs.GetString("CAGELOCK"));
			clockLock = StrToBool(PlayerPrefs.GetString("CLOCKLOCK"));
			useGlass = StrToBool(PlayerPrefs.GetString("USEGLASS"));
			firstTrap = StrToBool(PlayerPrefs.GetString("FIRSTTRAP"));
			firstSteps = StrToBool(PlayerPrefs.GetString("FIRSTSTEPS"));
			keyPosition = PlayerPrefs.GetInt("KEYPOSITION");
			directionName = PlayerPrefs.GetString("DIRECTION");
			sceneName = PlayerPrefs.GetString("SCENE");
			chapterNum = PlayerPrefs.GetInt("CHAPTERNUM");
			endFlag = StrToBool(PlayerPrefs.GetString("ENDFLAG"));
			buttonStat = StrToBool(PlayerPrefs.GetString("BUTTONSTAT"));
		}
	}
#endregion

#region -----Save Data-----
	/// <summary>
	/// Writes items as ints and flags as "True"/"False" strings, the form LoadData expects; the
	/// photos and scene stack are not written.
	/// </summary>
	public void SaveData(){
		SaveItemData("CAMERA");
		SaveItemData("SWORD");
		SaveItemData("REDBOOK");
		SaveItemData("BLACKBOOK");
		SaveItemData("PURPLEBOOK");
		SaveItemData("REDSTEP");
		SaveItemData("ORANGESTEP");
		SaveItemData("MAGENTASTEP");
		SaveItemData("BLUESTEP");
		SaveItemData("EYEGLASS");
		
		PlayerPrefs.SetString("SWORDLOCK",swordLock.ToString());
		PlayerPrefs.SetString("FALLENSTEPS",fallenSteps.ToString());
		PlayerPrefs.SetString("STEP1",step1.ToString());
		PlayerPrefs.SetString("STEP2",step2.ToString());
		PlayerPrefs.SetString("STEP3",step3.ToString());
		PlayerPrefs.SetString("STEP4",step4.ToString());
		PlayerPrefs.SetString("CHECKCLOCK",checkClock.ToString());
		PlayerPrefs.SetString("STEPSGIMMICK",stepsGimmick.ToString());
		PlayerPrefs.SetString("DOORGIMMICK",doorGimmick.ToString());
		PlayerPrefs.SetString("DRAGONDOORGIMMICK",dragonDoorGimmick.ToString());
		PlayerPrefs.SetString("BOOKSGIMMICK",booksGimmick.ToString());
		PlayerPrefs.SetString("LASTGIMMICK",lastGimmick.ToString());
		PlayerPrefs.SetString("CAGELOCK",cageLock.ToString());
		PlayerPrefs.SetString("CLOCKLOCK",clockLock.ToString());
		PlayerPrefs.SetString("USEGLASS",useGlass.ToString());
		PlayerPrefs.SetString("FIRSTTRAP",firstTrap.ToString());
		PlayerPrefs.SetString("FIRSTSTEPS",firstSteps.ToString());
		PlayerPrefs.SetInt("KEYPOSITION",keyPosition);
		PlayerPrefs.SetString("DIRECTION",directionName);
		PlayerPrefs.SetString("SCENE",sceneName);
		PlayerPrefs.SetInt("CHAPTERNUM",chapterNum);
		PlayerPrefs.SetString("JAPANMODE",japanMode.ToString());
		PlayerPrefs.SetString("ENDFLAG",endFlag.ToString());
		PlayerPrefs.SetString("BUTTONSTAT",buttonStat.ToString());
	}
#endregion

#region -----Sound-----
	private void SetSound(){
		// Needs at least 27 AudioSource components on this GameObject, in the order listed here;
		// with fewer, the indexing throws.
		AudioSource[] audioSourceData = GetComponents<AudioSource>();
		airlockSound = audioSourceData[0];
		bossSound = audioSourceData[1];
		breakSound = audioSourceData[2];
		cameraSound = audioSourceData[3];
		clickSound = audioSourceData[4];
		doorCloseSound = audioSourceData[5];
		lockedSound = audioSourceData[6];
		fallSound = audioSourceData[7];
		getSound = audioSourceData[8];
		howlSound = audioSourceData[9];
		howl2Sound = audioSourceData[10];
		ironDoorSound = audioSourceData[11];
		dropSound = audioSourceData[12];
		keyChainSound = audioSourceData[13];
		ladderSound = audioSourceData[14];
		metallicSound = audioSourceData[15];
		moveSound = audioSourceData[16];
		paperSound = audioSourceData[17];
		pingpongSound = audioSourceData[18];
		popBGMSound = audioSourceData[19];
		sceneChangeSound = audioSourceData[20];
		searchSound = audioSourceData[21];
		shelfOpenSound = audioSourceData[22];
		throwSound = audioSourceData[23];
		unlockSound = audioSourceData[24];
		unlock2Sound = audioSourceData[25];
		walkSound = audioSourceData[26];
	}
#endregion

#region -----Set Pos-----
	/// <summary>
	/// All rectangles are in the reference space set by refWidth and refHeight. Some overlap, so
	/// the order of tests in CheckAction decides which one a tap counts as.
	/// </summary>
	void SetPos (){
		allPos = new TouchPoint(0f,410f,refWidth,refHeight);
		windowClosePos = new TouchPoint(430f,830f,850f,930f);
		titlePos = new TouchPoint(160f,680f,300f,830f);
		howtoPos = new TouchPoint(160f,530f,300f,680f);
		morePos = new TouchPoint(300f,530f,440f,680f);
		languagePos = new TouchPoint(300f,680f,440f,830f);
		windowAllPos = new TouchPoint(60f,290f,540f,930f);
		japanesePos = new TouchPoint(120f,610f,480f,760f);
		englishPos = new TouchPoint(120f,460f,480f,610f);
		resultPos = new TouchPoint(90f,350f,300f,550f);
		doorPos = new TouchPoint(240f,490f,360f,740f);
		dragonDoorPos = new TouchPoint(215f,490f,385f,810f);
		leftPos = new TouchPoint(0f,490f,240f,740f);
		rightPos = new TouchPoint(360f,490f,refWidth,740f);
		keyLeftPos = new TouchPoint(0f,490f,215f,740f);
		keyRightPos = new TouchPoint(385f,490f,refWidth,740f);
		leftFloorPos = new TouchPoint(0f,450f,240f,580f);
		rightFloorPos = new TouchPoint(360f,450f,refWidth,580f);
		cameraPos = new TouchPoint(200f,580f,350f,740f);
		redbookPos = new TouchPoint(320f,570f,550f,730f);
		stepPos = new TouchPoint(0f,490f,240f,refHeight);
		allStepPos = new TouchPoint(160f,410f,440f,refHeight);
		step0Pos = new TouchPoint(160f,910f,440f,refHeight);
		step1Pos = new TouchPoint(160f,770f,440f,910f);
		step2Pos = new TouchPoint(160f,620f,440f,770f);
		step3Pos = new TouchPoint(160f,500f,440f,620f);
		step4Pos = new TouchPoint(160f,410f,440f,500f);
		okePos = new TouchPoint(400f,600f,refWidth,770f);
		blackbookPos = new TouchPoint(200f,590f,400f,880f);
		buttonPos = new TouchPoint(0f,660f,160f,790f);
		num1Pos = new TouchPoint(160f,660f,265f,790f);
		num2Pos = new TouchPoint(265f,660f,370f,790f);
		num3Pos = new TouchPoint(370f,660f,475f,790f);
		num4Pos = new TouchPoint(475f,660f,580f,790f);
		keyPos = new TouchPoint(180f,530f,420f,1000f);
		cagePos = new TouchPoint(440f,660f,570f,790f);
		lockPos = new TouchPoint(200f,550f,350f,680f);
		frame1Pos = new TouchPoint(90f,710f,230f,860f);
		frame2Pos = new TouchPoint(230f,710f,370f,860f);
		frame3Pos = new TouchPoint(370f,710f,510f,860f);
		sword1Pos = new TouchPoint(50f,600f,150f,840f);
		sword2Pos = new TouchPoint(150f,600f,250f,840f);
		sword3Pos = new TouchPoint(250f,600f,350f,840f);
		sword4Pos = new TouchPoint(350f,600f,450f,840f);
		sword5Pos = new TouchPoint(450f,600f,550f,840f);
		escapeDoorPos = new TouchPoint(130f,520f,470f,refHeight);
		glassPos = new TouchPoint(170f,590f,430f,850f);
		bookHousePos = new TouchPoint(50f,590f,190f,730f);
		clockPos = new TouchPoint(100f,700f,180f,800f);
		leftButtonPos = new TouchPoint(150f,440f,300f,550f);
		rightButtonPos = new TouchPoint(300f,440f,450f,550f);
		birdPos = new TouchPoint(160f,860f,270f,960f);
		bird2Pos = new TouchPoint(500f,900f,refWidth,refHeight);
	}
#endregion
}
