/*
 * Runs the city part of a creature-collecting game. On start it restores saved progress from
 * PlayerPrefs, and it writes everything back in SaveData before loading the "Marquesina" scene.
 * Start finds UI objects by tag and sizes the inventory arrays before RecoverData fills them, then
 * may open the tutorial and spawns the first creature and the boxes. Update advances the play
 * clock, lengthens spawn delays as time grows, spawns creatures when a countdown expires, and
 * copies the show flags set by button handlers into the panel animators. Pickups, purchases and
 * rewarded-video results change the counters, often through coroutines that play an animation
 * before adding the amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class ManagerCity : MonoBehaviour {
	public GameObject exit;
	//allows background music in game
	public AudioSource audioSource;
	//relative sounds of the buttons
	public AudioSource audioButton;
	//Sounds of items that are taken or when used
	//others 
	public AudioSource audioEat;
	public AudioSource audioDrink;
	public AudioSource audioBuy;
	public AudioSource audioItem;
	/// <summary>
	/// Pickup clips that the item coroutines load onto audioItem before playing it, so only one
	/// pickup sound plays at a time.
	/// </summary>
	public AudioClip soundItemFood;
	public AudioClip soundItemCash;
	public AudioClip soundItemKeys;
	public AudioClip soundItemCubeballs;
	//audio clips on background
	public AudioClip soundBackgroundCity;
	public AudioClip soundBackgroundCatch;
	public AudioClip soundBag;
	public AudioClip soundGarbage;
	//ATMSound
	public AudioSource soundATM;
	/// <summary>
	/// Loaded from the "Music" and "Sound" keys in RecoverData and saved back as 1 or 0 in
	/// SaveData; sound gates every click through PlaySound and every pickup sound in the
	/// coroutines.
	/// </summary>
	public bool music;
	public bool sound;
	public static ManagerCity managerCity;
	/// <summary>
	/// Only its bc member is used here, to stop a camera when the city starts.
	/// </summary>
	public ManagerCatch managerCatch;
	public GameObject sceneCity;
	public GameObject sceneCatch;
	public GameObject sceneCubemon;
	//player in game
	public GameObject player;
	//keys and coins that you have 
	public GameObject infoKey;
	public GameObject infoCash;
	//player health
	public GameObject health;
	//effect when they are born or when they take a lot of energy
	public GameObject effect;
	public GameObject bigEffect;
	public GameObject panelPlayerUnlocked;
	public GameObject healthBar;
	public Text infoKeyText;
	public Text infoCashText;
	public Text infoCashTextShop;
	/// <summary>
	/// Spawn transform found by the SafeHouse tag; Start moves the player to its position and
	/// copies its local Euler angles as the player's rotation.
	/// </summary>
	Transform safePos;
	public GameObject btn_Save;
	//collection of points to create cubemon
	GameObject[] pointsCreatePixelmon;
	GameObject[] pointsCreateBox;
	//boxes
	public GameObject[] box;
	//backpacks
	public GameObject[] bag;
	//collection of items, like keys and coins
	public GameObject[] items;
	//the amount you have of each item in your inventory
	public int[] cantItems;
	//point where a cubemon is being created
	public bool[] pointsInUse;
	//cubemon being created
	public int[] pixelInUse;
	/// <summary>
	/// cantPokeball is sized to this array's length in Start, one counter per cubeball kind.
	/// </summary>
	public GameObject[] pokeball;
	public GameObject pokeballInUse;
	//Amount of cubeballs you have for each kind
	public int[] cantPokeball;
	/// <summary>
	/// Index chosen by UbicarPixelmon and read right after it by CreatePixelmon; it only means
	/// something between those two calls.
	/// </summary>
	int pointUse;
	//cubemon collection
	[SerializeField]
	public GameObject[] cubemons;
	//Number of cubemon on the page
	public int contPixEnPantalla;
	//Cubemon brought back without catch
	int numPixelmon;
	//Point where cubemon return
	int numPointCatch;
	Button btn_Gps;
	GameObject Btn_Personaje;
	GameObject Btn_Camara;
	public Camera mainCameraCity;
	public Camera zoomCamera;
	public Camera mainCameraCatch;
	[SerializeField]
	Camera mapCamera;
	/// <summary>
	/// True while the street camera is on; Map flips it and uses the same value to show or hide the
	/// HUD.
	/// </summary>
	bool camActive;
	//random time to create cubemon
	float tiempo;
	//Time to delay the creation of cubemon
	[SerializeField]
	float t1 = 5f;
	//maximum time to delay the creation of cubemon
	float t2 = 30f;
	bool vuelvo;
	bool comeDeath;
	bool activateScenes;
	//The amount of cubemons the you can have in your game
	int maxCubemons = 5;
	//Game time in seconds
	public float totalTimeGame;
	/// <summary>
	/// Found by tag in Start; they receive the show flags from Update rather than being set by the
	/// button handlers.
	/// </summary>
	Animator animPanelMenu;
	Animator animPanelShop;
	Animator animPanelBuy;
	Animator animPanelInventory;
	Animator animPanelCubemons;
	Animator animPanelMoney;
	Animator animPanelDrink;
	bool inMenu;
	bool showPanelShop;
	bool showPanelBuy;
	bool showPanelInventory;
	bool showPanelCubemons;
	bool showPanelMoney;
	bool showPanelDrink;
	public bool lateralShow;
	public Animator menuLateral;
	public Animation[] animBtn_MenuLateral;
	public GameObject panelItemFood;
	public GameObject panelItemKey;
	public GameObject panelItemCash;
	public GameObject panelItemCubeballs;
	public GameObject imageKey;
	public GameObject imageCash;
	public GameObject imageBtn_Menu;
	public GameObject panelExit;
	public GameObject panelTutorial;
	public GameObject btn_MenuLateral;
	public GameObject btn_CloseTutorial;
	public Sprite[] spriteTutorial;
	/// <summary>
	/// Indexed by player number minus 2, because player numbers start at 2.
	/// </summary>
	public Sprite[] spritePlayers;
	public Sprite[] spriteBags;
	public Image img_Players;
	public Text txt_PlayersName;
	public Text txt_PanelPlayerUnlocked;
	//buttons
	public GameObject btn_OpenBag;
	public GameObject btn_ClosePanelPlayerUnlocked;
	//image of the tutorial
	public Image imgTutorial;
	//Text tutorial
	public string[] textTutorial;
	/// <summary>
	/// Index into both spriteTutorial and textTutorial, read every frame while the city is active,
	/// so textTutorial needs at least as many entries as spriteTutorial.
	/// </summary>
	int posTutorial;
	Button btn_Menu;
	Button btn_Close;
	Button btn_MenuLateralOpen;
	public Button btn_Music;
	public Button btn_Sound;
	public Sprite imgBtnSoundOn;
	public Sprite imgBtnSoundOff;
	public Sprite imgBtnMusicOn;
	public Sprite imgBtnMusicOff;
	public Button[] Btn_MenuLateral;
	public int cantKey;
	public int cantCash;
	/// <summary>
	/// numberPixel and numberPoint are inputs for BackWithoutCatch: the creature's index in
	/// cubemons and the spawn-point index it returns to.
	/// </summary>
	public int numberPixel;
	public int numberPoint;
	float deltaTime;
	public Text fpsText;
	/// <summary>
	/// Set by ShopBuy to the selected option, 0 to 5, and read by ConfirmBuy; it keeps its last
	/// value between purchases.
	/// </summary>
	int tipeBuy;
	public Sprite[] btn_ShopImage;
	public Image shopImage;
	public Text tittleShop;
	public Text descriptionShop;
	public Image image_ConfirmBuy;
	public Text text_confirmBuy;
	public Sprite sprite_videoShop;
	public Button Btn_ConfirmBuy;
	public Button Btn_BuyDrink;
	/// <summary>
	/// Each entry needs a ButtonBuy component whose valor is the price compared with cantCash in
	/// ActiveButtonBuy.
	/// </summary>
	public GameObject[] btn_ShopBuy;
	public GameObject btn_Cash;
	//Amount of things you have in the inventory
	public Image[] img_Inventory;
	public Text[] text_Inventory;
	public Button[] Btn_cubemon;
	/// <summary>
	/// One 0 or 1 flag per creature, from the "CubemonUnlocked"+index keys; Start sizes it to
	/// Btn_cubemon before RecoverData fills it.
	/// </summary>
	public int[] cubemonUnlocked;
	//cubemon collected
	public int cubemonsCatched;
	public Text catchedText;
	public Text hunterText;
	public Text tittleSceneCubemon;
	//point of instance of the cubemon
	public Transform pointInstance;
	//Get cubemon
	GameObject cubeData;
	Transform mainCameraPos;
	public bool animStateCubedata;
	public GameObject panel_Dead;
	//cubemons caught and players unlocked to be saved at the end
	public ArrayList listCubemonCatched;
	/// <summary>
	/// Both lists hold boxed int numbers, and SaveData reads them with foreach over int, so an
	/// entry of any other type would fail that cast.
	/// </summary>
	public ArrayList listPlayersUnlocked;
	//show cubemons data in scene cubemon
	public Text datos;
	public Text titleCubemonData;
	public Ads ads;
	public Text textResult;
	public GameObject panelVideo;
	/// <summary>
	/// Read and cleared by ResultVideoCash and ResultVideoSave, which check it 2 s after they
	/// start.
	/// </summary>
	public bool videoCompleted;
	/// <summary>
	/// Seeded from ads.totalHunter in Start; SaveData stores it as "TotalHunter" only when it beats
	/// that record.
	/// </summary>
	public int hunter;

	//Values of things that the player eats
	int burgerValue = 9;
	int chickenValue = 10;
	int pizzaValue = 7;
	int hotdogValue = 5;
	int bananaValue = 12;
	/// <summary>
	/// The largest heal; slot 5 drinks are added by ItemFood(5), both from BuyDrinkCash and from
	/// CatchEnergy.
	/// </summary>
	int drinkValue = 50;

	/// <summary>
	/// Looked up in Awake rather than Start so it is set before any Start runs; WithdrawCash and
	/// VideoForCash use it.
	/// </summary>
	void Awake() {
		btn_Cash = GameObject.FindGameObjectWithTag("Btn_Cash");
	}
	//Start game scene
	void Start () {
		// Order matters here: cantPokeball, cantItems and cubemonUnlocked are allocated before
		// RecoverData fills them by length, and pointsInUse and pixelInUse are sized to the spawn
		// points before CreatePixelmon indexes them.
		posTutorial = 0;
		panelTutorial.SetActive(false);
		panelExit.SetActive(false);

		panelItemCubeballs.GetComponent<Image>().enabled = false;
		panelItemKey.GetComponent<Image>().enabled = false;
		panelItemCash.GetComponent<Image>().enabled = false;
		panelItemFood.GetComponent<Image>().enabled = false;
		panelPlayerUnlocked.SetActive(false);

		panel_Dead.SetActive(false);
		cubemonsCatched = 0;
		listCubemonCatched = new ArrayList();
		listPlayersUnlocked = new ArrayList();
		// Sized here because RecoverData below writes one entry per cubemon button.
		cubemonUnlocked = new int[Btn_cubemon.Length];

		managerCatch.bc.StopCamera();

		// Both scene roots are found while still active, because FindGameObjectWithTag skips
		// inactive objects; sceneCatch is turned off right after.
		sceneCity = GameObject.FindGameObjectWithTag("SceneCity");
		sceneCatch = GameObject.FindGameObjectWithTag("SceneCatch");
		sceneCity.SetActive(true);
		sceneCatch.SetActive(false);

		infoKeyText = GameObject.FindGameObjectWithTag("TextKey").GetComponent<Text>();
		infoCashText = GameObject.FindGameObjectWithTag("TextCash").GetComponent<Text>();
		infoCashTextShop = GameObject.FindGameObjectWithTag("TextCashShop").GetComponent<Text>();

		inMenu = false;
		lateralShow = false;
		animPanelMenu = GameObject.FindGameObjectWithTag("PanelMenu").GetComponent<Animator>();
		menuLateral = GameObject.FindGameObjectWithTag("MenuLateral").GetComponent<Animator>();
		animPanelShop = GameObject.FindGameObjectWithTag("PanelShopCity").GetComponent<Animator>();
		animPanelBuy = GameObject.FindGameObjectWithTag("PanelBuyCity").GetComponent<Animator>();
		animPanelInventory = GameObject.FindGameObjectWithTag("PanelInventoryCity").GetComponent<Animator>();
		animPanelCubemons = GameObject.FindGameObjectWithTag("PanelCubemons").GetComponent<Animator>();
		animPanelMoney = GameObject.FindGameObjectWithTag("PanelMoney").GetComponent<Animator>();
		animPanelDrink = GameObject.FindGameObjectWithTag("PanelDrink").GetComponent<Animator>();
		showPanelShop = false;
		showPanelBuy = false;
		showPanelInventory = false;
		showPanelCubemons = false;
		showPanelMoney = false;
		showPanelDrink = false;
		btn_MenuLateralOpen = GameObject.FindGameObjectWithTag("Btn_MenuLateral").GetComponent<Button>();
		// The same tagged object supplies both the Button and the GameObject whose Animation
		// ItemFood plays.
		btn_MenuLateral = GameObject.FindGameObjectWithTag("Btn_MenuLateral");
		btn_MenuLateralOpen.interactable = true;
		btn_MenuLateralOpen.GetComponentInParent<Image>().enabled = true;
		animStateCubedata = false;

		cantPokeball = new int[pokeball.Length];
		// Six food slots: 0 burger, 1 chicken, 2 pizza, 3 hot dog, 4 banana and 5 drink, matching
		// the Btn_MenuLateral handlers below.
		cantItems = new int[6];

		zoomCamera = GameObject.FindGameObjectWithTag("ZoomCamera").GetComponent<Camera>();
		zoomCamera.enabled = false;
		vuelvo = false;
		// The int overload of Random.Range excludes its upper bound, so the first countdown is a
		// whole number from 0 to 29 seconds. Later delays use the float range t1 to t2.
		tiempo = UnityEngine.Random.Range(0, 30);
		contPixEnPantalla = 0;
		btn_Gps = GameObject.FindGameObjectWithTag("Btn_Gps").GetComponent<Button>();
		btn_Menu = GameObject.FindGameObjectWithTag("btn_Menu").GetComponent<Button>();
		Btn_Personaje = GameObject.FindGameObjectWithTag("Btn_Personaje");
		Btn_Camara = GameObject.FindGameObjectWithTag("Btn_Camara");
		//Points where cubemons are created
		pointsCreatePixelmon = GameObject.FindGameObjectsWithTag("PointCreate");
		pointsCreateBox = GameObject.FindGameObjectsWithTag("PointBox");

		camActive = true;
		mainCameraCity.enabled = true;
		mainCameraCatch.enabled = false;
		mapCamera.enabled = false;

		// One slot per spawn point: pointsInUse marks occupied points, and pixelInUse records
		// which creature index sits on each.
		pointsInUse = new bool[pointsCreatePixelmon.Length];
		pixelInUse = new int[pointsCreatePixelmon.Length];

		player = GameObject.FindGameObjectWithTag("Player");
		safePos = GameObject.FindGameObjectWithTag("SafeHouse").GetComponent<Transform>();
		player.transform.position = safePos.position;
		player.transform.eulerAngles = new Vector3 (safePos.transform.localEulerAngles.x, safePos.transform.localEulerAngles.y, safePos.transform.localEulerAngles.z);

		for (int x = 0; x < pointsCreatePixelmon.Length; x++) {
			pointsInUse[x] = false;
		}

		// Player numbers start at 2, so with 3 bags the loop checks "UnlockedPlayer2" to
		// "UnlockedPlayer4". It destroys every bag whose UnlockedPlayers.numPlayer is already
		// unlocked. Destroy is deferred to the end of the frame, so the inner loop can still read
		// those bags.
		bag = GameObject.FindGameObjectsWithTag("Bag");
		for (int i = 2; i < bag.Length+2; i++) {
			if (PlayerPrefs.GetInt("UnlockedPlayer"+i) == 1) {
				for (int y = 0; y < bag.Length; y++) {
					if (bag[y].GetComponent<UnlockedPlayers>().numPlayer == i) {
						Destroy(bag[y]);
					}
				}
			}
		}
		// PlayerPrefs.GetFloat returns 0 for a missing key, so a first run leaves totalTimeGame at
		// 0 and opens the tutorial with its close button hidden until the last page.
		RecoverData();
		if (totalTimeGame == 0) {
			btn_CloseTutorial.SetActive(false);
			posTutorial = 0;
			Tutorial(true);
		}

		//Cubemon and box are created
		CreatePixelmon();
		CreateBox();
		comeDeath = false;

		// Written once here so the labels show the loaded counts before the first Update refreshes
		// them.
		Btn_MenuLateral[0].GetComponentInChildren<Text>().text = "x " + cantItems[0];
		Btn_MenuLateral[1].GetComponentInChildren<Text>().text = "x " + cantItems[1];
		Btn_MenuLateral[2].GetComponentInChildren<Text>().text = "x " + cantItems[2];
		Btn_MenuLateral[3].GetComponentInChildren<Text>().text = "x " + cantItems[3];
		Btn_MenuLateral[4].GetComponentInChildren<Text>().text = "x " + cantItems[4];
		Btn_MenuLateral[5].GetComponentInChildren<Text>().text = "x " + cantItems[5];

		btn_Save.SetActive(false);
		sceneCubemon.SetActive(false);

		ads = GameObject.FindGameObjectWithTag("Ads").GetComponent<Ads>();
		// The banner stays hidden during play and is shown only while the pause menu is open; see
		// Menu.
		ads.bannerView.Hide();

		hunter = ads.totalHunter;
	}

	/// <summary>
	/// Per-frame driver for the clock, difficulty, header texts, panel animators, creature spawning
	/// and food buttons. Everything except the clock, difficulty, header texts and the data
	/// animation only runs while sceneCity is active.
	/// </summary>
	void Update() {
		//timer in game
		totalTimeGame += Time.deltaTime;

		//Difficulty increases
		if (totalTimeGame > 600 && totalTimeGame <= 1200) {
			// Spawn delay ranges by play time: 5 to 30 s below 600 s, then 20 to 60 s up to 1200
			// s, 30 to 90 s up to 2400 s, and 50 to 120 s beyond. For example, at 1500 s the next
			// delay is drawn between 30 and 90 s.
			t1 = 20f;
			t2 = 60f;
		}

		if (totalTimeGame > 1200 && totalTimeGame < 2400) {
			t1 = 30f;
			t2 = 90f;
		}

		if (totalTimeGame >= 2400 && totalTimeGame < 4800) {
			t1 = 50f;
			t2 = 120f;
		}

		// From 4800 s on, the cap on creatures out at once drops from 5 to 4, while the delay
		// range stays at 50 to 120 s.
		if (totalTimeGame >= 4800) {
			maxCubemons = 4;
		}
			

		//Cubemon Catched / Total cube mon number
		catchedText.text = "Catched\n" + cubemonsCatched + "/" + cubemons.Length;
		hunterText.text = "Hunter\n" + hunter.ToString();
		//frame rate 
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

		//Control the panels that are being shown
		if (sceneCity.activeInHierarchy == true) {
			//set active the tutorial image
			imgTutorial.sprite = spriteTutorial[posTutorial];
			//set active the tutorial text
			panelTutorial.GetComponentInChildren<Text>().text = textTutorial[posTutorial];
			//Show panels shop, buy, inventory, cubemons and money
			animPanelShop.SetBool("Show", showPanelShop);
			// Button handlers only change these bools and the animators receive them here, so a
			// flag changed while sceneCity is inactive takes effect once it is active again.
			animPanelBuy.SetBool("Show", showPanelBuy);
			//menu lateral
			menuLateral.SetBool("Show", lateralShow);
			animPanelMenu.SetBool("MenuOn", inMenu);
			animPanelCubemons.SetBool("Show", showPanelCubemons);
			animPanelInventory.SetBool("Show", showPanelInventory);
			animPanelMoney.SetBool("Show", showPanelMoney);
			animPanelDrink.SetBool("Show", showPanelDrink);

			// instance the cubemon
			if (contPixEnPantalla < maxCubemons) {
				// The countdown only runs while fewer than maxCubemons are out; CreatePixelmon
				// resets it, so each expiry spawns one creature.
				tiempo -= Time.deltaTime;
				if (tiempo < 0) {
					CreatePixelmon ();
				}
			}

			infoKeyText.text = "X " +cantKey.ToString();
			// Both cash labels get the same string, for example "$250".
			infoCashText.text = infoCashTextShop.text = "$" + cantCash.ToString();
			Btn_MenuLateral[0].GetComponentInChildren<Text>().text = "x " + cantItems[0];
			Btn_MenuLateral[1].GetComponentInChildren<Text>().text = "x " + cantItems[1];
			Btn_MenuLateral[2].GetComponentInChildren<Text>().text = "x " + cantItems[2];
			Btn_MenuLateral[3].GetComponentInChildren<Text>().text = "x " + cantItems[3];
			Btn_MenuLateral[4].GetComponentInChildren<Text>().text = "x " + cantItems[4];
			Btn_MenuLateral[5].GetComponentInChildren<Text>().text = "x " + cantItems[5];

			//control the buttons for the menu lateral
			if (cantItems[0] == 0) {
				// A zero count disables the food button and tints its image black; any other count
				// restores white and interactivity. This is what stops the eat handlers from being
				// pressed at 0.
				Btn_MenuLateral[0].interactable = false;
				Btn_MenuLateral[0].GetComponent<Image>().color = new Color(0, 0, 0, 1);
			} else {
				Btn_MenuLateral[0].interactable = true;
				Btn_MenuLateral[0].GetComponent<Image>().color = new Color(1, 1, 1, 1);
			}
			if (cantItems[1] == 0) {
				Btn_MenuLateral[1].interactable = false;
				Btn_MenuLateral[1].GetComponent<Image>().color = new Color(0, 0, 0, 1);
			} else {
				Btn_MenuLateral[1].interactable = true;
				Btn_MenuLateral[1].GetComponent<Image>().color = new Color(1, 1, 1, 1);
			}
			if (cantItems[2] == 0) {
				Btn_MenuLateral[2].interactable = false;
				Btn_MenuLateral[2].GetComponent<Image>().color = new Color(0, 0, 0, 1);
			} else {
				Btn_MenuLateral[2].interactable = true;
				Btn_MenuLateral[2].GetComponent<Image>().color = new Color(1, 1, 1, 1);
			}
			if (cantItems[3] == 0) {
				Btn_MenuLateral[3].interactable = false;
				Btn_MenuLateral[3].GetComponent<Image>().color = new Color(0, 0, 0, 1);
			} else {
				Btn_MenuLateral[3].interactable = true;
				Btn_MenuLateral[3].GetComponent<Image>().color = new Color(1, 1, 1, 1);
			}
			if (cantItems[4] == 0) {
				Btn_MenuLateral[4].interactable = false;
				Btn_MenuLateral[4].GetComponent<Image>().color = new Color(0, 0, 0, 1);
			} else {
				Btn_MenuLateral[4].interactable = true;
				Btn_MenuLateral[4].GetComponent<Image>().color = new Color(1, 1, 1, 1);
			}
			if (cantItems[5] == 0) {
				Btn_MenuLateral[5].interactable = false;
				Btn_MenuLateral[5].GetComponent<Image>().color = new Color(0, 0, 0, 1);
			} else {
				Btn_MenuLateral[5].interactable = true;
				Btn_MenuLateral[5].GetComponent<Image>().color = new Color(1, 1, 1, 1);
			}

		}
		//animation for cubemon data
		if (animStateCubedata == true) {
			// Kept outside the sceneCity block because the tap comes from the creature data scene,
			// where sceneCity is inactive; AnimCubemonData clears the flag at once, so each tap
			// starts one coroutine.
			StartCoroutine (AnimCubemonData ());
		}
	}
	//create 1 cubemon
	public void CreatePixelmon()
	{
		// Picks a creature index from 0 to cubemons.Length-1 and writes it and the chosen point
		// onto the prefab's Pixelmon, so the clone made below starts with them. It then places the
		// clone and two effects under sceneCity at that point.
		int valor = UnityEngine.Random.Range(0, cubemons.Length);
		GameObject pixel = cubemons[valor];
		pixel.GetComponent<Pixelmon>().numPixel = valor;
		UbicarPixelmon();
		pixelInUse[pointUse] = valor;
		GameObject point = pointsCreatePixelmon [pointUse];
		pixel.GetComponent<Pixelmon>().numPoint = pointUse;
		// The point's rotation takes its x from the prefab's local x and keeps its own y and z;
		// the clone and both effects are spawned with that rotation.
		point.transform.eulerAngles = new Vector3(pixel.transform.localEulerAngles.x, point.transform.localEulerAngles.y, point.transform.localEulerAngles.z);
		//cubemon prefab
		GameObject newCube = Instantiate(pixel, point.transform.position, Quaternion.Euler(point.transform.eulerAngles));
		// As a child of sceneCity, the creature hides and shows along with the city root.
		newCube.transform.parent = sceneCity.transform;
		//effect when cubemon apear
		GameObject newEffectSmall = Instantiate(effect, point.transform.position, Quaternion.Euler(point.transform.eulerAngles));
		newEffectSmall.transform.parent = sceneCity.transform;
		GameObject newEffectBig =  Instantiate(bigEffect, point.transform.position, Quaternion.Euler(point.transform.eulerAngles));
		newEffectBig.transform.parent = sceneCity.transform;
		//number of cubemon on screen
		contPixEnPantalla ++;
		// Float overload, so the next delay can be any value between t1 and t2, such as 12.7 s
		// with the default 5 to 30.
		tiempo = UnityEngine.Random.Range(t1, t2);
	}
	//create box in differente points 
	public void CreateBox() {
		// Random.Range(0, 2) yields 0 or 1, so each box point has a 50% chance of a random box
		// entry under sceneCity. Boxes are only created here, once from Start.
		for (int i = 0; i < pointsCreateBox.Length; i++) {
			int valor = UnityEngine.Random.Range(0, 2);
			if (valor == 1) {
				int randBox = UnityEngine.Random.Range(0, box.Length);
				GameObject newBox = Instantiate(box[randBox], pointsCreateBox[i].transform.position, Quaternion.Euler(pointsCreateBox[i].transform.eulerAngles));
				newBox.transform.parent = sceneCity.transform;
			}
		}
	}
	//change between map camera and player camera
	public void Map() {
		// One flag drives both cameras and the HUD. With the map on, the street camera, the
		// character and camera buttons, both menu buttons, and the key, cash and health displays
		// are all off, and the player's sound is stopped.
		camActive = !camActive;
		mainCameraCity.enabled = camActive;
		mapCamera.enabled = !camActive;
		Btn_Camara.SetActive(camActive);
		Btn_Personaje.SetActive(camActive);
		btn_Menu.interactable = camActive;
		btn_Menu.GetComponentInParent<Image>().enabled = camActive;
		btn_MenuLateralOpen.interactable = camActive;
		btn_MenuLateralOpen.GetComponentInParent<Image>().enabled = camActive;
		infoKey.SetActive(camActive);
		infoCash.SetActive(camActive);
		health.SetActive(camActive);
		player.GetComponent<PlayerController>().sound.Stop();
		PlaySound();
	}
	//Set cubemon on point
	void UbicarPixelmon()
	{
		// Redraws random indices until one is not marked in use, then marks it so later spawns
		// pick other points; pointsInUse is cleared only in Start.
		pointUse = UnityEngine.Random.Range(0, pointsCreatePixelmon.Length);
		while (pointsInUse[pointUse]) {
			pointUse = UnityEngine.Random.Range(0, pointsCreatePixelmon.Length);
		}
		pointsInUse[pointUse] = true;
	}
	//When the player dies
	public void Death() {
		// Only shows panel_Dead; no counters or scenes change here.
		panel_Dead.SetActive(true);
	}

	//When the cubemon return without get caught
	public void BackWithoutCatch() {
		// Re-creates the creature numberPixel at point numberPoint. Unlike CreatePixelmon, it
		// picks no point, leaves contPixEnPantalla and the spawn timer alone, and expects both
		// fields to be set beforehand.
		GameObject pixel = cubemons[numberPixel];
		pixel.GetComponent<Pixelmon>().numPixel = numberPixel;
		pixelInUse[numberPoint] = numberPixel;
		GameObject point = pointsCreatePixelmon [numberPoint];
		pixel.GetComponent<Pixelmon>().numPoint = numberPoint;
		point.transform.eulerAngles = new Vector3(pixel.transform.localEulerAngles.x, point.transform.localEulerAngles.y, point.transform.localEulerAngles.z);
		//cubemon prefab
		GameObject newCube = Instantiate(pixel, point.transform.position, Quaternion.Euler(point.transform.eulerAngles));
	}

	//Save game and load main menu scene
	public void SaveData () {
		// Writes the counters, both lists, the total time and the audio flags, then updates the
		// hunter record and achievements through ads. Loading the menu scene is the last step, so
		// every value is written before the city is left.
		PlayerPrefs.SetInt ("Keys", cantKey);
		PlayerPrefs.SetInt ("Cash", cantCash);
		PlayerPrefs.SetFloat ("Healt", player.GetComponent<PlayerController> ().curHealth);
		for (int i = 0; i < cantPokeball.Length; i++) {
			PlayerPrefs.SetInt ("Cubeballs" + i, cantPokeball [i]);
		}
		for (int i = 0; i < cantItems.Length; i++) {
			PlayerPrefs.SetInt ("Item" + i, cantItems [i]);
		}
		//Cubemons catched
		foreach(int cubemonCatched in listCubemonCatched) {
			PlayerPrefs.SetInt ("CubemonUnlocked" + cubemonCatched, 1);
		}
		//Players unlocked
		foreach(int playerUnlocked in listPlayersUnlocked) {
			PlayerPrefs.SetInt ("UnlockedPlayer" + playerUnlocked, 1);
		}
		btn_Save.SetActive (false);
		PlayerPrefs.SetFloat ("TotalTime", totalTimeGame);
		if (music == true) {
			PlayerPrefs.SetInt ("Music", 1);
		} else {
			PlayerPrefs.SetInt ("Music", 0);
		}
		if (sound == true) {
			PlayerPrefs.SetInt ("Sound", 1);
		} else {
			PlayerPrefs.SetInt ("Sound", 0);
		}
		//Verify if you get a new hunter record
		if (hunter > ads.totalHunter) {
			ads.totalHunter = hunter;
			PlayerPrefs.SetInt ("TotalHunter",hunter);
			ads.AddScore ();
		}
		//Check if you meet achievements 
		ads.AchievementsControl (cubemonsCatched);

		SceneManager.LoadScene ("Marquesina");
	}
	//Recover data
	public void RecoverData() {
		// Mirror of SaveData, and it must run after the arrays it fills are allocated. Missing
		// keys read as 0, so a fresh install starts with music and sound off and no keys, cash or
		// items.
		totalTimeGame = PlayerPrefs.GetFloat ("TotalTime");
		int recoverMusic = PlayerPrefs.GetInt ("Music");
		if (recoverMusic == 1) {
			music = true;
			btn_Music.GetComponent<Image> ().sprite = imgBtnMusicOn;
			audioSource.clip = soundBackgroundCity;
			// Music starts only when the saved flag is 1; otherwise audioSource is left untouched.
			audioSource.Play ();
		} else {
			music = false;
			btn_Music.GetComponent<Image> ().sprite = imgBtnMusicOff;
		}
		int recoverSound = PlayerPrefs.GetInt ("Sound");
		if (recoverSound == 1) {
			sound = true;
			btn_Sound.GetComponent<Image> ().sprite = imgBtnSoundOn;
		} else {
			sound = false;
			btn_Sound.GetComponent<Image> ().sprite = imgBtnSoundOff;
		}
		cantKey = PlayerPrefs.GetInt ("Keys");
		cantCash = PlayerPrefs.GetInt ("Cash");
		for (int i = 0; i < cantPokeball.Length; i++) {
			cantPokeball [i] = PlayerPrefs.GetInt ("Cubeballs" + i);
		}
		for (int i = 0; i < cantItems.Length; i++) {
			cantItems [i] = PlayerPrefs.GetInt ("Item" + i);
		}
		//Cubemons catched
		cubemonsCatched = 0;
		// Recounts catches from the saved flags; flags 1, 0, 1 give 2 and leave the middle
		// creature's button disabled.
		for (int x = 0; x < Btn_cubemon.Length; x++) {
			cubemonUnlocked [x] = PlayerPrefs.GetInt ("CubemonUnlocked" + x);
			if (cubemonUnlocked [x] == 0) {
				Btn_cubemon [x].interactable = false;
			} else {
				Btn_cubemon [x].interactable = true;
				cubemonsCatched ++;
			}
		}
	}
	//Update the amount of things you have in the inventory
	public void Inventory() {
		// Slots 0 to 3 show the four cubeball kinds, slot 4 keys and slot 5 cash. A slot's image
		// is enabled only when its count is 0 or less, the text reads " X n", and indices past 5
		// are left unchanged.
		for (int i = 0; i < img_Inventory.Length; i++) {
			if (i < 4) {
				if (cantPokeball [i] > 0) {
					img_Inventory [i].enabled = false;
				} else {
					img_Inventory [i].enabled = true;
				}
				text_Inventory [i].text = " X " + cantPokeball [i];
			}
			if (i == 4) {
				if (cantKey > 0) {
					img_Inventory [i].enabled = false;
				} else {
					img_Inventory [i].enabled = true;
				}
				text_Inventory [i].text = " X " + cantKey;
			}
			if (i == 5) {
				if (cantCash > 0) {
					img_Inventory [i].enabled = false;
				} else {
					img_Inventory [i].enabled = true;
				}
				text_Inventory [i].text = " X " + cantCash;
			}
		}
	}
	//Show Image and animation when you get a item food
	public IEnumerator ItemFood(int item) {
		// Shows the food's own button sprite in the pickup panel and waits 0.9 s for its
		// animation. It then hides the panel, pulses the side-menu button and adds one item to the
		// slot. Reading cantItems right after StartCoroutine still gives the old count.
		panelItemFood.GetComponent<Image> ().sprite = Btn_MenuLateral [item].GetComponent<Image> ().sprite;
		panelItemFood.GetComponent<Image> ().enabled = true;
		panelItemFood.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (0.9f);
		if (sound == true) {
			audioItem.clip = soundItemFood;
			audioItem.Play ();
		}
		panelItemFood.GetComponent<Image> ().enabled = false;
		btn_MenuLateral.GetComponent<Animation> ().Play ();
		cantItems [item]++;
		yield return 0;
	}
	//Show Image and animation when you get a key
	public IEnumerator ItemKey(int valor) {
		// Same sequence for keys, with a further 0.2 s after the key icon animation; ItemKey(3)
		// raises cantKey by 3 about 1.1 s after it starts.
		panelItemKey.GetComponent<Image> ().enabled = true;
		panelItemKey.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (0.9f);
		if (sound == true) {
			audioItem.clip = soundItemKeys;
			audioItem.Play ();
		}
		panelItemKey.GetComponent<Image> ().enabled = false;
		imageKey.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (0.2f);
		cantKey += valor;
		yield return 0;
	}
	//Show Image and animation when you get a cash
	public IEnumerator ItemCash(int valor) {
		// As ItemKey, but for cash; ResultVideoCash uses it for the 500 reward when the money
		// panel is open.
		panelItemCash.GetComponent<Image> ().enabled = true;
		panelItemCash.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (0.9f);
		if (sound == true) {
			audioItem.clip = soundItemCash;
			audioItem.Play ();
		}
		panelItemCash.GetComponent<Image> ().enabled = false;
		imageCash.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (0.2f);
		cantCash += valor;
		yield return 0;
	}
	//Show Image and animation when you get a cubeball
	public IEnumerator ItemCubeballs(int valor) {
		// Cubeball pickups always go to kind 0, whatever kind of box they came from.
		panelItemCubeballs.GetComponent<Image> ().enabled = true;
		panelItemCubeballs.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (0.9f);
		if (sound == true) {
			audioItem.clip = soundItemCubeballs;
			audioItem.Play ();
		}
		panelItemCubeballs.GetComponent<Image> ().enabled = false;
		imageBtn_Menu.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (0.2f);
		cantPokeball[0] += valor;
		yield return 0;
	}
	//Coroutine for animation of catched cubemon 
	IEnumerator AnimCubemonData() {
		// Holds the "Cast Spell" animator bool true for 0.8 s on the displayed creature.
		animStateCubedata = false;
		cubeData.GetComponent<Pixelmon>().anim.SetBool("Cast Spell", true);
		yield return new WaitForSeconds (0.8f);
		// Closing the data scene within the 0.8 s destroys the creature first.
		if (cubeData != null)
			cubeData.GetComponent<Pixelmon>().anim.SetBool("Cast Spell", false);
		yield return 0;
	}
	//Show panel when you get player unlocked(catch cubemons) 
	public void ShowPanelPlayerUnlocked(int numPlayer, int bag) {
		// Prepares the panel in its closed state: bag sprite on the open button, player image
		// hidden, close button off until OpenBag. Player 2 uses spritePlayers[0]. The unlock is
		// listed at once but reaches PlayerPrefs only in SaveData.
		btn_ClosePanelPlayerUnlocked.SetActive(false);
		btn_OpenBag.GetComponent<Image>().sprite = spriteBags[bag];
		btn_OpenBag.SetActive(true);
		txt_PanelPlayerUnlocked.text = "You found a Bag!";
		img_Players.sprite = spritePlayers[numPlayer - 2];
		img_Players.enabled = false;
		txt_PlayersName.text = "Touch to open";
		panelPlayerUnlocked.SetActive(true);
		listPlayersUnlocked.Add(numPlayer);
	}
	//Show player unlocked
	public void OpenBag() {
		// Reveals the player set up by ShowPanelPlayerUnlocked; the name shown is the sprite
		// asset's name.
		btn_OpenBag.SetActive(false);
		img_Players.enabled = true;
		txt_PanelPlayerUnlocked.text = "Unlocked!";
		txt_PlayersName.text = img_Players.sprite.name;
		btn_ClosePanelPlayerUnlocked.SetActive(true);
		if (sound == true) {
			audioItem.clip = soundBag;
			audioItem.Play ();
		}
	}
	//relative methods in all the buttons of the game
	//Show panel menu
	public void Menu() {
		// Toggles the pause panel flag, which Update applies, and shows the ad banner only while
		// the menu is open.
		inMenu = !inMenu;
		PlaySound();
		if (inMenu == true) {
			ads.bannerView.Show();
		} else {
			ads.bannerView.Hide();
		}
	}
	//Show panel exit
	public void ButtonBack() {
		// Clears the menu flag but leaves the banner as Menu set it; Exit(false) is what hides it.
		PlaySound ();
		inMenu = false;
		panelExit.SetActive (true);
	}
	//Close panel player unlocked(catch cubemon)
	public void BUttonClosePanelPlayerUnlocked() {
		panelPlayerUnlocked.SetActive(false);
	}
	//Show panel inventory
	public void ButtonInventory(bool show) {
		// Recomputes the inventory texts every time the panel opens or closes.
		PlaySound();
		showPanelInventory = show;
		Inventory();
	}
	//Show panel cubemons
	public void ButtonCubemons(bool show) {
		PlaySound();
		showPanelCubemons = show;
	}
	//Show the data cubemon and paused the background music of the game 
	public void CubemonData(int select) {
		// Pauses music, then spawns a kinematic copy at pointInstance so physics leaves it in
		// place. It fills datos with strength, resistance, attack, weight and attack type, one per
		// line, and swaps the city root for the data scene.
		PlaySound();
		if (music == true) {
			audioSource.Pause ();
		}
		cubeData = Instantiate (cubemons [select], pointInstance.transform.position, pointInstance.transform.rotation);
		cubeData.GetComponent<Rigidbody>().isKinematic = true;
		datos.text = cubeData.GetComponent<Pixelmon> ().strength + "\n" + cubeData.GetComponent<Pixelmon> ().resistance + "\n" + cubeData.GetComponent<Pixelmon> ().attack + "\n" + cubeData.GetComponent<Pixelmon> ().weight + "\n" + cubeData.GetComponent<Pixelmon> ().typeAttack;
		titleCubemonData.text = Btn_cubemon[select].name;
		sceneCity.SetActive(false);
		sceneCubemon.SetActive(true);
		cubeData.GetComponent<Pixelmon>().time = 1000f;
	}
	//Method of buton of image in scene cubemon
	public void Btn_ImgCubemonData() {
		// Triggers the animation through the flag read in Update and plays sound 1 on the
		// displayed creature, stopping any sound still playing so clicks don't overlap.
		animStateCubedata = true;
		if (sound == true) {
			if (cubeData.GetComponent<Pixelmon>().sound.isPlaying == true) {
				cubeData.GetComponent<Pixelmon>().sound.Stop();
			}
			cubeData.GetComponent<Pixelmon>().PlaySound(1);
		}
	}
	//Close scene cubemon and came back to the city and play again the background music of the game 
	public void CloseCubemonData() {
		// Reverses CubemonData: removes the displayed copy, swaps the scene roots back and resumes
		// music if it is on.
		Destroy (cubeData);
		sceneCity.SetActive(true);
		sceneCubemon.SetActive(false);
		PlaySound();
		if (music == true) {
			audioSource.Play ();
		}
	}
	//Show panel opne lateral
	public void MenuLateralItems() {
		// Toggles the side food menu. The open button is disabled and hidden while the menu shows,
		// so each eat handler's final call closes the menu and brings the button back.
		PlaySound();
		lateralShow = !lateralShow;
		btn_MenuLateralOpen.interactable = !lateralShow;
		btn_MenuLateralOpen.GetComponentInParent<Image> ().enabled = !lateralShow;
	}
	//Btn of burger of the lateral panel
	public void Btn_MenuLateralBurger() {
		// Uses one burger and heals by burgerValue, capped at 100: from 95 health the sum is 104,
		// clamped to 100.
		audioEat.Play();
		healthBar.GetComponent<Animation>().Play();
		cantItems[0] --;
		player.GetComponent<PlayerController>().curHealth += burgerValue;
		if (player.GetComponent<PlayerController>().curHealth > 100) {
			player.GetComponent<PlayerController>().curHealth = 100;
		}
		MenuLateralItems();
	}
	//Btn of chiken of the lateral panel
	public void Btn_MenuLateralChicken() {
		// Same steps as the burger handler, for slot 1 and chickenValue.
		audioEat.Play();
		healthBar.GetComponent<Animation>().Play();
		cantItems[1] --;
		player.GetComponent<PlayerController>().curHealth += chickenValue;
		if (player.GetComponent<PlayerController>().curHealth > 100) {
			player.GetComponent<PlayerController>().curHealth = 100;
		}
		MenuLateralItems();
	}
	//Btn of pizza of the lateral panel
	public void Btn_MenuLateralPizza() {
		audioEat.Play();
		healthBar.GetComponent<Animation>().Play();
		cantItems[2] --;
		player.GetComponent<PlayerController>().curHealth += pizzaValue;
		if (player.GetComponent<PlayerController>().curHealth > 100) {
			player.GetComponent<PlayerController>().curHealth = 100;
		}
		MenuLateralItems();
	}
	//Btn of hotdog of the lateral panel
	public void Btn_MenuLateralHotDog() {
		audioEat.Play();
		healthBar.GetComponent<Animation>().Play();
		cantItems[3] --;
		player.GetComponent<PlayerController>().curHealth += hotdogValue;
		if (player.GetComponent<PlayerController>().curHealth > 100) {
			player.GetComponent<PlayerController>().curHealth = 100;
		}
		MenuLateralItems();
	}
	//Btn of banana of the lateral panel
	public void Btn_MenuLateralBanana() {
		audioEat.Play();
		healthBar.GetComponent<Animation>().Play();
		cantItems[4] --;
		player.GetComponent<PlayerController>().curHealth += bananaValue;
		if (player.GetComponent<PlayerController>().curHealth > 100) {
			player.GetComponent<PlayerController>().curHealth = 100;
		}
		MenuLateralItems();
	}
	//Btn of drink of the lateral panel
	public void Btn_MenuLateralDrink() {
		// Uses audioDrink instead of audioEat; from 60 health a drink gives 110, clamped to 100.
		audioDrink.Play();
		healthBar.GetComponent<Animation>().Play();
		cantItems[5] --;
		player.GetComponent<PlayerController>().curHealth += drinkValue;
		if (player.GetComponent<PlayerController>().curHealth > 100) {
			player.GetComponent<PlayerController>().curHealth = 100;
		}
		MenuLateralItems();
	}
	//Show Shop
	public void ButtonShop(bool active) {
		// Button interactivity is recomputed from the current cash before the panel opens.
		PlaySound();
		ActiveButtonBuy();
		showPanelShop = active;
	}
	//Select item to buy
	public void ShopBuy(int x) {
		// Only fills the confirm panel's texts and remembers the choice in tipeBuy; nothing is
		// charged until ConfirmBuy. The prices shown here (50, 80, 120, 150, 200) are the ones
		// ConfirmBuy subtracts.
		PlaySound();
		shopImage.sprite = btn_ShopImage[x];
		switch (x) {
		case 0:
			tittleShop.text = "Cubeballs Standard X 3";
			image_ConfirmBuy.sprite = btn_ShopImage[5];
			text_confirmBuy.text = "x " + "50";
			descriptionShop.text = "50 % chance of catching a cubemon";
			tipeBuy = 0;
			break;
		case 1:
			tittleShop.text = "Cubeballs Energy X 3";
			image_ConfirmBuy.sprite = btn_ShopImage[5];
			text_confirmBuy.text = "x " + "80";
			descriptionShop.text = "65 % chance of catching a cubemon";
			tipeBuy = 1;
			break;
		case 2:
			tittleShop.text = "Cubeballs Power X 3";
			image_ConfirmBuy.sprite = btn_ShopImage[5];
			text_confirmBuy.text = "x " + "120";
			descriptionShop.text = "80 % chance of catching a cubemon";
			tipeBuy = 2;
			break;
		case 3:
			tittleShop.text = "Cubeballs Full X 3";
			image_ConfirmBuy.sprite = btn_ShopImage[5];
			text_confirmBuy.text = "X 150";
			descriptionShop.text = "90 % chance of catching a cubemon";
			tipeBuy = 3;
			break;
		case 4:
			tittleShop.text = "Keys X 5";
			image_ConfirmBuy.sprite = btn_ShopImage[5];
			text_confirmBuy.text = "x " + "200";
			descriptionShop.text = "It allows to open doors, boxes and secret places";
			tipeBuy = 4;
			break;
		case 5:
			tittleShop.text = "Blockycash x 500";
			image_ConfirmBuy.sprite = sprite_videoShop;
			text_confirmBuy.text = "Watch a video";
			descriptionShop.text = "Buy cubeballs, keys, food and other things";
			tipeBuy = 5;
			break;
		}
		showPanelBuy = true;
	}
	//Active button buy
	void ActiveButtonBuy() {
		// Enables each shop button whose price is at most cantCash. The last entry in btn_ShopBuy
		// is never toggled, so it keeps its state whatever the balance.
		for (int x = 0; x < btn_ShopBuy.Length - 1; x++) {
			if (cantCash >= btn_ShopBuy[x].GetComponent<ButtonBuy>().valor) {
				btn_ShopBuy[x].GetComponent<Button>().interactable = true;
			} else {
				btn_ShopBuy[x].GetComponent<Button>().interactable = false;
			}
		}
	}
	//Confirm buy
	public void ConfirmBuy() {
		// Charges and delivers the option stored by ShopBuy; option 2 with 300 cash leaves 180 and
		// adds 3 cubeballs of kind 2. Cash is not rechecked here, so affordability depends on the
		// buttons ActiveButtonBuy disabled. Option 5 only requests a rewarded video and adds no
		// cash itself.
		switch (tipeBuy) {
		case 0:
			audioBuy.Play();
			cantPokeball[0] += 3;
			cantCash -= 50;
			break;
		case 1:
			audioBuy.Play();
			cantPokeball[1] += 3;
			cantCash -= 80;
			break;
		case 2:
			audioBuy.Play();
			cantPokeball[2] += 3;
			cantCash -= 120;
			break;
		case 3:
			audioBuy.Play();
			cantPokeball[3] += 3;
			cantCash -= 150;
			break;
		case 4:
			audioBuy.Play();
			cantKey += 5;
			cantCash -= 200;
			break;
		case 5:
			ads.videoToCash = true;
			ads.ShowVideoRewared();
			break;
		}
		// Closing also reruns ActiveButtonBuy, so the buttons reflect the new balance.
		CloseShopBuy();
	}
	//Close shop buy
	public void CloseShopBuy() {
		PlaySound();
		ActiveButtonBuy();
		showPanelBuy = false;
	}
	//Watch video and try to save game when you die in the city
	public void DeadSave() {
		// Marks the video request as a save-game reward before showing it; ResultVideoSave then
		// chooses between saving and staying on the death panel.
		ads.videoToSave = true;
		ads.ShowVideoRewared ();
	}
	//Quit game and back to marquesina  
	public void DeadNotSave() {
		// Leaves for the menu scene without calling SaveData.
		SceneManager.LoadScene ("Marquesina");
	}
	//Show panel when you back or die in the city
	public void Exit(bool exitGame) {
		// Exit(true) starts the player's death coroutine; Exit(false) closes the exit panel and
		// hides the banner left by Menu.
		PlaySound();
		if (exitGame == true) {
			PlaySound();
			panelExit.SetActive (false);
			StartCoroutine(player.GetComponent<PlayerController>().PlayerDeath());
		} else {
			PlaySound();
			panelExit.SetActive (false);
			ads.bannerView.Hide();
		}
	}
	//Show tutorial panel
	public void Tutorial(bool active) {
		// Writing 1 to "TotalTime" means a later RecoverData no longer reads 0, so the tutorial
		// opens by itself only until it has been shown once; totalTimeGame in memory is not
		// changed.
		PlaySound();
		panelTutorial.SetActive (active);
		posTutorial = 0;
		//this restart the time of the tutorilal to one
		PlayerPrefs.SetFloat ("TotalTime", 1f);
	}
	//Continue to next tutorial level
	public void ContinueTutorial() {
		PlaySound();
		// Past the last page, the close button appears and the index wraps to 1, not 0; with 4
		// sprites the pages go 0, 1, 2, 3, then 1.
		posTutorial ++;
		if (posTutorial >= spriteTutorial.Length) {
			btn_CloseTutorial.SetActive(true);
			posTutorial = 1;
		}
	}
	//Show panel buy drink
	public void BuyDrink(bool active) {
		// A drink costs 200; the buy button is enabled only if cantCash is at least 200 when the
		// panel opens.
		if (active == true) {
			showPanelDrink = true;
			if (cantCash >= 200) {
				Btn_BuyDrink.interactable = true;
			} else {
				Btn_BuyDrink.interactable = false;
			}
		} else {
			showPanelDrink = false;
		}
	}
	//Buy drink with cash
	public void BuyDrinkCash() {
		// Takes the 200 at once, while the drink itself is added by ItemFood after its 0.9 s
		// animation.
		imageCash.GetComponent<Animation> ().Play ();
		cantCash -= 200;
		StartCoroutine (ItemFood(5));
		showPanelDrink = false;
	}
	//Show screen ATM for withdraw cash
	public void WithdrawCash(bool active) {
		// With sound on and the panel not yet shown, the ATM sound plays and the panel appears 1.2
		// s later; otherwise it appears at once. The cash button's label is hidden while the panel
		// is open and restored when it closes.
		if (active == true) {
			btn_Cash.GetComponentInChildren<Text>().enabled = false;
			if (sound == true && showPanelMoney == false) {
				StartCoroutine(ATMSound());
			} else {
				showPanelMoney = true;
			}
		} else {
			showPanelMoney = false;
			btn_Cash.GetComponentInChildren<Text>().enabled = true;
		}
	}
	//Catch free energy
	public void CatchEnergy() {
		// Free drink: the same pickup sequence as a bought one, with no charge.
		StartCoroutine (ItemFood(5));
	}
	//ATM sound coroutine
	IEnumerator ATMSound() {
		soundATM.Play();
		yield return new WaitForSeconds(1.2f);
		showPanelMoney = true;
	}
	//Video for watch and get blockycash
	public void VideoForCash() {
		// Restores the cash button's label hidden by WithdrawCash, then requests the rewarded
		// video for cash.
		btn_Cash.GetComponentInChildren<Text>().enabled = true;
		ads.videoToCash = true;
		ads.ShowVideoRewared ();
	}
	//Sound on and off
	public void ButtonSound() {
		// Only the sprite changes here; the flag itself is read by PlaySound and the item
		// coroutines.
		sound = !sound;
		if (sound == true) {
			btn_Sound.GetComponent<Image> ().sprite = imgBtnSoundOn;
		} else {
			btn_Sound.GetComponent<Image> ().sprite = imgBtnSoundOff;
		}
	}
	//Put Sound of a button
	public void PlaySound() {
		// Shared gate for button clicks: nothing plays while sound is off.
		if (sound == true) {
			audioButton.Play ();
		}
	}
	//Music on and off
	public void ButtonMusic() {
		// Resets the clip to the city track before playing, so turning music back on always plays
		// soundBackgroundCity.
		music = !music;
		audioSource.clip = soundBackgroundCity;
		if (music == true) {
			audioSource.Play ();
			btn_Music.GetComponent<Image> ().sprite = imgBtnMusicOn;
		} else {
			audioSource.Stop ();
			btn_Music.GetComponent<Image> ().sprite = imgBtnMusicOff;
		}
	}
	//Coroutine for show panel with video result for cash
	public IEnumerator ResultVideoCash() {
		// Shows the result panel for 2 s, then pays 500 once. With the money panel open, it closes
		// the panel and animates the amount through ItemCash; otherwise it adds the cash directly
		// and refreshes the shop buttons. The first branch clears videoCompleted before the second
		// check, so the two branches never both run.
		panelVideo.SetActive(true);
		yield return new WaitForSeconds(2f);
		panelVideo.SetActive(false);
		if (videoCompleted == true && showPanelMoney == true) {
			showPanelMoney = false;
			yield return new WaitForSeconds(0.3f);
			StartCoroutine(ItemCash(500));
			videoCompleted = false;
		}
		if (videoCompleted == true && showPanelMoney == false) {
			cantCash += 500;
			videoCompleted = false;
			ActiveButtonBuy();
		}
	}
	//Coroutine for show panel with video result for save your game
	public IEnumerator ResultVideoSave() {
		// Makes the panel opaque black. A completed video leads to SaveData, which writes progress
		// and loads the menu scene; otherwise the panel is hidden and the death panel stays up.
		panelVideo.GetComponent<Image> ().color = new Color (0, 0, 0, 1);
		panelVideo.SetActive(true);
		yield return new WaitForSeconds(2f);
		if (videoCompleted == true) {
			videoCompleted = false;
			SaveData();
		} else {
			panelVideo.SetActive(false);
		}
		yield return 0;
	}
}
