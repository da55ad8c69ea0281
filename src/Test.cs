/*
 * Runs the main menu. It restores saved progress from PlayerPrefs, or sets up starting values on
 * first launch. The player scrolls a row of characters by swipe or the space key, and the camera
 * eases toward the selected one. Shop, inventory, creature-collection and data panels open and
 * close through private flags that are copied into Animator "Show" bools every frame. Purchases
 * change cash, cubeballs and keys and are written back through Save, while a video purchase is
 * handed to the Ads component. Play is enabled only while the selected character's material is
 * white, which marks it unlocked; pressing it saves, shows a random tip and loads the City scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Com.Google.Android.Gms.Common.Api;

public class Test : MonoBehaviour
{

    

    /// <summary>
    /// Selectable characters in scroll order; selectedPlayer indexes this array and the camera
    /// follows the x position of the chosen one.
    /// </summary>
    public GameObject[] personajes;
    /// <summary>
    /// Lock icons parallel to personajes; UnlockedPlayers destroys the one at each unlocked index.
    /// </summary>
    public GameObject[] padlock;
    public GameObject[] btn_ShopBuy;
    public GameObject panelShop, panelInventory;
    /// <summary>
    /// playerValue holds each character's price by the same index as personajes; cubeballs holds
    /// counts for four ball types, index 0 to 3, matching shop items 0 to 3.
    /// </summary>
    public int[] playerValue, cubeballs;
    public string unlokedPlayers;
    public string[] listPlayers, listCubeballs;
    public string firstGame;
    public Button btn_Play;
    public float distancia;
    /// <summary>
    /// cantKey is the key count; stepDirection is +1 or -1 and sets which way the space key steps
    /// through the characters.
    /// </summary>
    public int cuboCerca,selectedPlayer,stepDirection,cash,cantKey;
    public float smoothSpeed,smoothTime;
    private float posX, posZ, difX;
    public float targetX;
    public Text infoCash;
    /// <summary>
    /// Minimum horizontal finger travel, in screen pixels, for a touch to count as a swipe.
    /// </summary>
    public float minSwipeDistX;
    private Vector2 startPos;
    /// <summary>
    /// Set by OnPointerEnter; a touch is read as a swipe only while this is true, and the end of
    /// that touch clears it.
    /// </summary>
    private bool moving;

    public GameObject shopBuy;
    public Animator animShopBuy, animPanelShop,animPanelInventory,animPanelCubemons;
    public Sprite[] btn_ShopImage;
    public Image shopImage;
    public Text tittleShop, descriptionShop;
    public Text tittleCubemonData,datos;
    /// <summary>
    /// Copied every frame into the "Show" bool of the matching Animator, so setting one of these is
    /// how a panel opens or closes.
    /// </summary>
    private bool showPanelBuy, showPanelShop,showPanelInventory,showPanelCubemons;
    public Image image_ConfirmBuy,image_NoMoney;
    public Text text_confirmBuy;
    public Sprite sprite_videoShop;
    public Button Btn_ConfirmBuy;
    public Image[] img_Inventory;
    public Text[] text_Inventory;
    public Button[] Btn_cubemon;
    /// <summary>
    /// Caught flag per creature, parallel to Btn_cubemon: 0 means not caught and the button is
    /// disabled, and any other value counts as caught.
    /// </summary>
    public int[] cubemonUnlocked;
    public int cubemonsCatched;
    public Text catchedText, hunterText;
    public GameObject panelCubemonData,panelTips;
    public Sprite[] spriteTips;
    public string[] textTips;
    public Image imgTips;
    public GameObject cubemonCamera;
    public GameObject[] cubemons;
    private GameObject cubeData;
    public Transform pointInstance;
    /// <summary>
    /// Set by Btn_ImgCubemonData; while it is true, Update starts the spell animation.
    /// </summary>
    public bool animStateCubedata;
    public AudioSource audioSource,audioButton,audioBuy,audioScroll;
    public AudioClip soundBackgroundMenu;
    public Button btn_Music,btn_Sound;
    public Sprite imgBtnSoundOn,imgBtnSoundOff,imgBtnMusicOn,imgBtnMusicOff;
    public bool music,sound;
    /// <summary>
    /// Rolled from 1 to 3; a roll of 1 or 2 makes Escape offer the rate prompt instead of the exit
    /// prompt.
    /// </summary>
    private int randomRate;
    private bool rated;
    public GameObject panelExit,panelRate;
    public Ads ads;
    public Text textResult;
    public GameObject panelVideo;
    private bool videoCompleted;
    /// <summary>
    /// The shop item picked in ShopBuy, 0 to 5; ConfirmBuy charges and grants according to it.
    /// </summary>
    private int tipeBuy;
    private char[] separator = new char[] { ',' };


    /// <summary>
    /// Finds the Ads component in Awake because Start, which runs later, already reads and writes
    /// ads.totalHunter.
    /// </summary>
    void Awake()
    {
        ads = GameObject.FindGameObjectWithTag("Ads").GetComponent<Ads>();
    }

    void Start()
    {        

        panelTips.SetActive(false);
        cubemonsCatched= 0;
        // Sized from the button list so that the saved flags, the buttons and the caught count
        // share indices.
        cubemonUnlocked = new int[Btn_cubemon.Length];
        cubeballs = new int[4];

        

        animPanelShop = panelShop.GetComponent<Animator>();
        animShopBuy = shopBuy.GetComponent<Animator>();
        animPanelInventory = panelInventory.GetComponent<Animator>();
        animPanelCubemons = GameObject.FindGameObjectWithTag("PanelCubemons").GetComponent<Animator>();
        showPanelShop = false;
        showPanelBuy = false;
        showPanelInventory = false;
        showPanelCubemons = false;
        animStateCubedata = false;

        // A missing FirstGame key means first launch. If the key exists but holds anything other
        // than "false", neither branch loads or sets up progress.
        if (PlayerPrefs.HasKey("FirstGame"))
        {
            firstGame = PlayerPrefs.GetString("FirstGame");

            if(firstGame == "false")
            {
                // PlayerPrefs.GetInt returns 0 for keys never written, so missing values fall back
                // to character 0, zero cash and empty counts.
                selectedPlayer = PlayerPrefs.GetInt("skin");
                cash = PlayerPrefs.GetInt("Cash");
                cantKey = PlayerPrefs.GetInt("Keys");
                for (int i = 0; i < cubeballs.Length; i++)
                {
                    cubeballs[i] = PlayerPrefs.GetInt("Cubeballs" + i);
                }

                for (int i = 0; i < Btn_cubemon.Length; i++)
                {
                    cubemonUnlocked[i] = PlayerPrefs.GetInt("CubemonUnlocked" + i);


                    if (cubemonUnlocked[i] == 0)
                        Btn_cubemon[i].interactable = false;
                    else
                    {
                        Btn_cubemon[i].interactable = true;
                        cubemonsCatched++;
                    }
                        
                }

                // Music and Sound are stored as 1 for on and 0 for off; any other value is treated
                // as off.
                int recoverMusic = PlayerPrefs.GetInt("Music");

                if(recoverMusic == 1)
                {
                    music = true;
                    btn_Music.GetComponent<Image>().sprite = imgBtnMusicOn;
                    audioSource.clip = soundBackgroundMenu;
                    audioSource.Play();
                }
                else
                {
                    music = false;
                    btn_Music.GetComponent<Image>().sprite = imgBtnMusicOff;
                }

                int recoverSound = PlayerPrefs.GetInt("Sound");

                if (recoverSound == 1)
                {
                    sound = true;
                    btn_Sound.GetComponent<Image>().sprite = imgBtnSoundOn;

                }
                else
                {
                    sound = false;
                    btn_Sound.GetComponent<Image>().sprite = imgBtnSoundOff;

                }

                ads.totalHunter = PlayerPrefs.GetInt("TotalHunter");
                Debug.Log("Voy a llamar");
            }
        }
        else
        {

            music = true;
            btn_Music.GetComponent<Image>().sprite = imgBtnMusicOn;
            audioSource.clip = soundBackgroundMenu;
            audioSource.Play();
            sound = true;

            selectedPlayer = 0;
            // Characters 0 and 1 start unlocked; UnlockedPlayers, called below, turns them white
            // and removes their padlocks.
            PlayerPrefs.SetInt("UnlockedPlayer" + 0, 1);
            PlayerPrefs.SetInt("UnlockedPlayer" + 1, 1);
            cash = 50;
            cantKey = 10;
            cubeballs = new int[4];
            cubeballs[0] = 10;
            cubeballs[1] = 1;
            cubeballs[2] = 1;
            cubeballs[3] = 1;
            
            firstGame = "false";
            PlayerPrefs.SetString("FirstGame", firstGame);
            for (int i = 0; i < 5; i++)
            {
                PlayerPrefs.SetInt("Item" + i, 3);
            }

            for (int i = 0; i < Btn_cubemon.Length; i++)
            {
                cubemonUnlocked[i] = 0;
                Btn_cubemon[i].interactable = false;
            }

            ads.totalHunter = 0;

            // Persists the starting cash, keys, balls and settings right away; with FirstGame now
            // "false", the next launch loads them.
            Save();
        }

        // Starts disabled; Update enables it every frame once the selected character is unlocked.
        btn_Play.interactable = false;

        // Tints every character from index 1 dark gray; UnlockedPlayers then resets the unlocked
        // ones to white, and Update treats white as unlocked.
        for (int i = 1; i < personajes.Length; i++)
        {
            personajes[i].transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material.color = new Color(.25f, .25f, .25f, 1);
        }

        UnlockedPlayers();        

        // selectedPlayer is read straight from PlayerPrefs without a range check. A stored value
        // outside personajes would throw here.
        targetX = personajes[selectedPlayer].transform.position.x;

        difX = (personajes[2].transform.position.x - personajes[1].transform.position.x)/2 + 0.04f;

        stepDirection = 1;

        cubemonCamera.SetActive(false);
        panelCubemonData.SetActive(false);
        panelExit.SetActive(false);
        panelRate.SetActive(false);
        // Random.Range with int bounds excludes the upper bound, so the roll is 1, 2 or 3.
        randomRate = Random.Range(1, 4);

        if(PlayerPrefs.GetString("Rated") == "Yes")
        {
            rated = true;
        }
        else
        {
            rated = false;
        }

        panelVideo.SetActive(false);

        // Runs the banner delay as a coroutine on the Ads component rather than on this object.
        ads.StartCoroutine(PauseAds());
    }

    /// <summary>
    /// Waits three seconds after the menu starts, then shows the banner held by Ads.
    /// </summary>
    public IEnumerator PauseAds()
    {
        yield return new WaitForSeconds(3);
        ads.bannerView.Show();
    }

    /// <summary>
    /// Hooked to a pointer-enter event; arms swipe detection for the current touch.
    /// </summary>
    public void OnPointerEnter()
    {
        moving = true;
    }

    void Update()
    {
        // The labels are rebuilt every frame from the current counts, so no other method has to
        // refresh them.
        catchedText.text = "Collector\n" + cubemonsCatched + "/" + cubemons.Length;

        hunterText.text = "Hunter\n" + ads.totalHunter.ToString();

        infoCash.text = " x " + cash.ToString();

        animShopBuy.SetBool("Show", showPanelBuy);
        animPanelShop.SetBool("Show", showPanelShop);
        animPanelInventory.SetBool("Show", showPanelInventory);
        animPanelCubemons.SetBool("Show", showPanelCubemons);

        // Play is allowed only when the selected character's color is exactly white, the color
        // UnlockedPlayers gives unlocked characters; the gray tint from Start keeps locked ones
        // disabled.
        if(personajes[selectedPlayer].transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material.color != Color.white)
        {
            btn_Play.interactable = false;
        }
        else
        {
            btn_Play.interactable = true;
        }

        // Only the first touch is considered.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];

            if (moving)
            {

                switch (touch.phase)
                {
                    // startPos is recorded only if moving was already set when the touch began.
                    case TouchPhase.Began:
                        startPos = touch.position;
                        break;

                    case TouchPhase.Ended:
                        // Only x is kept, so this is the absolute horizontal travel: a touch
                        // starting at x 100 and ending at x 340 gives 240.
                        float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
                        if (swipeDistHorizontal > minSwipeDistX)
                        {
                            // A swipe to the right (positive sign) selects the previous character
                            // and a swipe to the left the next one; both stop at the ends of the
                            // array.
                            float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
                            if (swipeValue > 0)
                            {

                                if (selectedPlayer <= 0)
                                {
                                    selectedPlayer = 0;
                                }

                                else
                                    selectedPlayer--;                                
                            }
                            else if (swipeValue < 0)
                            {
                                if (selectedPlayer >= personajes.Length - 1)
                                {
                                    selectedPlayer = personajes.Length - 1;
                                }

                                else
                                    selectedPlayer++;
                            }
                            if(sound)
                                audioScroll.Play();
                        }

                        // Cleared after every ended touch, swipe or not, so the next swipe needs
                        // another pointer-enter.
                        moving = false;
                        break;
                }
            }
        }

        if(animStateCubedata)
        {
            // AnimCubemonData clears the flag as its first step, so one coroutine starts per
            // click.
            StartCoroutine(AnimCubemonData());
        }
        

        // The space key steps through the characters and bounces at the ends: with 4 characters,
        // index 3 flips the direction to -1, so the selection goes 2, 1, 0 and then back up.
        if (Input.GetKeyDown("space"))
        {
            if (selectedPlayer == 0)
            {
                stepDirection = 1;
            }


            if (selectedPlayer == personajes.Length-1)
            {
                stepDirection = -1;
            }


            selectedPlayer = selectedPlayer + stepDirection;
            targetX = personajes[selectedPlayer].transform.position.x;
            if(sound)
                audioScroll.Play();
        }

        // Recomputed every frame from selectedPlayer, so a swipe, the space key or a loaded value
        // all move the camera the same way.
        targetX = personajes[selectedPlayer].transform.position.x;
        // SmoothDamp keeps its velocity in smoothSpeed between frames and eases this camera toward
        // targetX over roughly smoothTime seconds; y is kept and z is fixed at -15.
        posX = Mathf.SmoothDamp(transform.position.x, targetX, ref smoothSpeed, smoothTime);
        transform.position = new Vector3(posX, transform.position.y, -15);


        if (btn_Play.interactable)
        {
            // The Animator found from the button upward runs only while the button can be pressed.
            btn_Play.GetComponentInParent<Animator>().enabled = true;
        }
        else
        {
            btn_Play.GetComponentInParent<Animator>().enabled = false;
            // GetComponentInParent searches the object itself first, so this resets the button's
            // own rotation to zero when its animation stops.
            btn_Play.GetComponentInParent<Transform>().rotation = Quaternion.Euler(0, 0, 0);
        }

        // GetKeyDown, so this runs once a press however long the key is held. Escape first
        // closes any open panel. Only when none was open does it show the rate or exit prompt.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bool noPanelOpen = true;

            if(showPanelShop)
            {
                ButtonShop(false);
                noPanelOpen = false;
            }

            if (showPanelInventory)
            {
                ButtonInventory(false);
                noPanelOpen = false;
            }

            if (showPanelCubemons)
            {
                ButtonCubemons(false);
                noPanelOpen = false;
            }

            if (panelCubemonData.activeInHierarchy)
            {
                CloseCubemonData();
                noPanelOpen = false;
            }

            Debug.Log(noPanelOpen);
            if (noPanelOpen)
            {
                // Players who have not rated see the rate prompt only on a roll of 1 or 2;
                // otherwise, or once they have rated, Escape opens the exit prompt.
                if (!rated && randomRate <= 2)
                {
                    panelRate.SetActive(true);
                }
                else
                {
                    panelExit.SetActive(true);
                }
            }
            
        }
    }

    /// <summary>
    /// Turns every character whose UnlockedPlayer flag is 1 white and destroys its padlock;
    /// characters without the flag keep their current color.
    /// </summary>
    void UnlockedPlayers()
    {
        for (int i = 0; i < personajes.Length; i++)
        {
            if(PlayerPrefs.GetInt("UnlockedPlayer" + i) == 1)
            {
                personajes[i].transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material.color = Color.white;
                Destroy(padlock[i]);
            }
        } 
    }

    /// <summary>
    /// Writes all progress and both settings to PlayerPrefs and updates the music and sound button
    /// icons to match the current flags.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetInt("skin", selectedPlayer);
        PlayerPrefs.SetInt("Keys", cantKey);
        PlayerPrefs.SetInt("Cash", cash);
        for (int i = 0; i < cubeballs.Length; i++)
        {
            PlayerPrefs.SetInt("Cubeballs" + i, cubeballs[i]);
        }

        // Uses Btn_cubemon.Length as the count, so cubemonUnlocked must be at least that long, as
        // Start makes it.
        for (int i = 0; i < Btn_cubemon.Length; i++)
        {
            PlayerPrefs.SetInt("CubemonUnlocked" + i, cubemonUnlocked[i]);            
        }

        if(music)
        {
            PlayerPrefs.SetInt("Music", 1);
            btn_Music.GetComponent<Image>().sprite = imgBtnMusicOn;
        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            btn_Music.GetComponent<Image>().sprite = imgBtnMusicOff;
        }

        if(sound)
        {
            PlayerPrefs.SetInt("Sound", 1);
            btn_Sound.GetComponent<Image>().sprite = imgBtnSoundOn;
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            btn_Sound.GetComponent<Image>().sprite = imgBtnSoundOff;
        }

        // The hunter total is kept on the Ads component, so it is saved from there.
        PlayerPrefs.SetInt("TotalHunter", ads.totalHunter);
    }

    /// <summary>
    /// Turns on the creature's "Cast Spell" animation bool and turns it off 0.8 seconds later, so
    /// the spell plays once per click.
    /// </summary>
    IEnumerator AnimCubemonData()
    {
        animStateCubedata = false;
        cubeData.GetComponent<Pixelmon>().anim.SetBool("Cast Spell", true);
        yield return new WaitForSeconds(0.8f);
        // Closing the data view within the 0.8 s destroys the creature first.
        if (cubeData != null)
            cubeData.GetComponent<Pixelmon>().anim.SetBool("Cast Spell", false);
        yield return 0;
    }

    /// <summary>
    /// Shows a random tip for two seconds, then loads the City scene. spriteTips and textTips are
    /// read at the same index, so textTips needs at least as many entries as spriteTips.
    /// </summary>
    IEnumerator Play()
    {
        int posTips = Random.Range(0, spriteTips.Length);
        imgTips.sprite = spriteTips[posTips];
        panelTips.GetComponentInChildren<Text>().text = textTips[posTips];

        panelTips.SetActive(true);

        yield return new WaitForSeconds(2);

        SceneManager.LoadScene("City");
    }

    public void Btn_Play()
    {
        PlaySound();
        // Saves before the scene load so that the selected character and all counts carry over.
        Save();

        // Turns off this menu camera while the tip panel is shown.
        GetComponent<Camera>().enabled = false;

        if (music)
            audioSource.Stop();
        

        StartCoroutine(Play());
        
    }



    /// <summary>
    /// Opens or closes the shop. The buy buttons are re-checked against cash first, and the menu
    /// camera is off while the panel is open.
    /// </summary>
    public void ButtonShop(bool active)
    {
        PlaySound();
        ActiveButtonBuy();
        showPanelShop = active;
        GetComponent<Camera>().enabled = !active;
    }

    public void ButtonInventory(bool active)
    {
        PlaySound();
        showPanelInventory = active;
        GetComponent<Camera>().enabled = !active;
        // Inventory counts are refreshed only when the panel opens.
        if(active)
            Inventory();
    }

    public void ButtonCubemons(bool active)
    {
        PlaySound();
        GetComponent<Camera>().enabled = !active;
        showPanelCubemons = active;
    }

    /// <summary>
    /// Spawns a new copy of the chosen creature prefab at pointInstance for viewing;
    /// CloseCubemonData destroys it. select indexes both cubemons and Btn_cubemon, so the two
    /// arrays must be in the same order.
    /// </summary>
    public void CubemonData(int select)
    {

    
        PlaySound();

        cubeData = Instantiate(cubemons[select], pointInstance.position, pointInstance.rotation);
        // Kinematic, so physics does not move the display model.
        cubeData.GetComponent<Rigidbody>().isKinematic = true;

        // One stat per line: strength, resistance, attack, weight, attack type.
        datos.text = cubeData.GetComponent<Pixelmon>().strength + "\n" + cubeData.GetComponent<Pixelmon>().resistance + "\n" + cubeData.GetComponent<Pixelmon>().attack
            + "\n" + cubeData.GetComponent<Pixelmon>().weight + "\n" + cubeData.GetComponent<Pixelmon>().typeAttack;

        panelCubemonData.SetActive(true);
        panelCubemonData.GetComponentInChildren<Text>().text = Btn_cubemon[select].name;
        GetComponent<Camera>().enabled = false;
        // Switches from the menu camera to the creature camera.
        cubemonCamera.SetActive(true);
    }

    /// <summary>
    /// Tapping the creature image queues the spell animation for Update. If sound is on, it stops
    /// any sound the creature is playing and starts it again through Pixelmon.PlaySound.
    /// </summary>
    public void Btn_ImgCubemonData()
    {
        animStateCubedata = true;

        if(sound)
        {
            if (cubeData.GetComponent<Pixelmon>().sound.isPlaying)
            {
                cubeData.GetComponent<Pixelmon>().sound.Stop();
            }

            cubeData.GetComponent<Pixelmon>().PlaySound(1);
        }
        
    }

    public void CloseCubemonData()
    {
        PlaySound();
        Destroy(cubeData);
        cubemonCamera.SetActive(false);
        panelCubemonData.SetActive(false);
    }

    /// <summary>
    /// Unlocks the selected character: stores its flag, refreshes colors and padlocks, subtracts
    /// its price from playerValue, and saves only Cash.
    /// </summary>
    public void PlayerBuy()
    {
        PlayerPrefs.SetInt("UnlockedPlayer" + selectedPlayer, 1);
        UnlockedPlayers();
        cash -= playerValue[selectedPlayer];
        PlayerPrefs.SetInt("Cash", cash);
    }

    /// <summary>
    /// Fills the buy panel for shop item x and records the item in tipeBuy. Items 0 to 3 are three
    /// cubeballs of one type, 4 is five keys, and 5 is 500 cash for watching a video. The price
    /// text shown here has to match what ConfirmBuy subtracts.
    /// </summary>
    public void ShopBuy(int x)
    {
        PlaySound();
        shopImage.sprite = btn_ShopImage[x];
        
        switch (x)
        {
            case 0:
                tittleShop.text = "Cubeballs Standard X 3";
                image_ConfirmBuy.sprite = btn_ShopImage[5];
                text_confirmBuy.text = "50";
                descriptionShop.text = "50 % chance of catching a cubemon";
                tipeBuy = 0;
                break;
            case 1:
                tittleShop.text = "Cubeballs Energy X 3";
                image_ConfirmBuy.sprite = btn_ShopImage[5];
                text_confirmBuy.text = "80";
                descriptionShop.text = "65 % chance of catching a cubemon";
                tipeBuy = 1;
                break;
            case 2:
                tittleShop.text = "Cubeballs Power X 3";
                image_ConfirmBuy.sprite = btn_ShopImage[5];
                text_confirmBuy.text = "120";
                descriptionShop.text = "80 % chance of catching a cubemon";
                tipeBuy = 2;
                break;
            case 3:
                tittleShop.text = "Cubeballs Full X 3";
                image_ConfirmBuy.sprite = btn_ShopImage[5];
                text_confirmBuy.text = "150";
                descriptionShop.text = "90 % chance of catching a cubemon";
                tipeBuy = 3;
                break;
            case 4:
                tittleShop.text = "Keys X 5";
                image_ConfirmBuy.sprite = btn_ShopImage[5];
                text_confirmBuy.text = "200";
                descriptionShop.text = "It allows to open doors, boxes and secret places";
                tipeBuy = 4;
                break;
            case 5:
                tittleShop.text = "CubeCash x 500";
                image_ConfirmBuy.sprite = sprite_videoShop;
                text_confirmBuy.text = "Watch a video";
                descriptionShop.text = "Buy cubeballs, keys, food and other things";
                tipeBuy = 5;
                break;
        }

        showPanelBuy = true;
    }

    /// <summary>
    /// Enables each buy button whose ButtonBuy.valor is at most the current cash: with 100 cash, an
    /// 80 button is enabled and a 120 button is disabled. The last button in btn_ShopBuy is skipped
    /// and keeps whatever state it has.
    /// </summary>
    void ActiveButtonBuy()
    {
        for (int i = 0; i < btn_ShopBuy.Length-1; i++)
        {
            if (cash >= btn_ShopBuy[i].GetComponent<ButtonBuy>().valor)
            {
                btn_ShopBuy[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                btn_ShopBuy[i].GetComponent<Button>().interactable = false;
            }
        }
    }

    public void CloseShopBuy()
    {
        ActiveButtonBuy();
        PlaySound();
        showPanelBuy = false;
    }

    /// <summary>
    /// Applies the item chosen by ShopBuy. Cases 0 to 4 add three balls of that type or five keys,
    /// subtract the price ShopBuy displayed, and save. Case 5 sets videoToCash and asks Ads to show
    /// a rewarded video, leaving cash unchanged here.
    /// </summary>
    public void ConfirmBuy()
    {
        switch (tipeBuy)
        {
            case 0:
                cubeballs[0] += 3;
                cash -= 50;
                Save();
                audioBuy.Play();
                break;
            case 1:
                cubeballs[1] += 3;
                cash -= 80;
                Save();                
                audioBuy.Play();
                break;
            case 2:
                cubeballs[2] += 3;
                cash -= 120;
                Save();                
                audioBuy.Play();
                break;
            case 3:
                cubeballs[3] += 3;
                cash -= 150;
                Save();
                audioBuy.Play();
                break;
            case 4:
                cantKey += 5;
                cash -= 200;
                Save();
                audioBuy.Play();
                break;
            case 5:
                ads.videoToCash = true;
                ads.ShowVideoRewared();
                break;
        }

        // Closing re-checks the buy buttons against the new cash.
        CloseShopBuy();
    }

    /// <summary>
    /// Slots 0 to 3 show cubeball counts, slot 4 keys and slot 5 cash. A slot's image is enabled
    /// only when its count is zero or less. Slots from 6 on are left untouched, and text_Inventory
    /// must be at least as long as img_Inventory.
    /// </summary>
    public void Inventory()
    {
        for (int i = 0; i < img_Inventory.Length; i++)
        {
            if (i < 4)
            {
                if (cubeballs[i] > 0)
                {
                    img_Inventory[i].enabled = false;
                }
                else
                {
                    img_Inventory[i].enabled = true;
                }



                text_Inventory[i].text = " X " + cubeballs[i].ToString();
            }

            if (i == 4)
            {
                if (cantKey > 0)
                {
                    img_Inventory[i].enabled = false;
                }
                else
                {
                    img_Inventory[i].enabled = true;
                }

                text_Inventory[i].text = " X " + cantKey.ToString();
            }

            if (i == 5)
            {
                if (cash > 0)
                {
                    img_Inventory[i].enabled = false;
                }
                else
                {
                    img_Inventory[i].enabled = true;
                }

                text_Inventory[i].text = " X " + cash.ToString();
            }
        }
    }

    /// <summary>
    /// Flips the sound flag and stores it at once, so the choice persists even without a later
    /// Save.
    /// </summary>
    public void ButtonSound()
    {
        sound = !sound;

        if(sound)
        {
            PlayerPrefs.SetInt("Sound", 1);
            btn_Sound.GetComponent<Image>().sprite = imgBtnSoundOn;
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            btn_Sound.GetComponent<Image>().sprite = imgBtnSoundOff;
        }
    }

    public void PlaySound()
    {
        if(sound)
            audioButton.Play();
    }

    /// <summary>
    /// Flips the music flag, stores it at once, and starts or stops the menu track to match.
    /// </summary>
    public void ButtonMusic()
    {
        music = !music;

        audioSource.clip = soundBackgroundMenu;


        if (music)
        {
            PlayerPrefs.SetInt("Music", 1);
            audioSource.Play();
            btn_Music.GetComponent<Image>().sprite = imgBtnMusicOn;
        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            audioSource.Stop();
            btn_Music.GetComponent<Image>().sprite = imgBtnMusicOff;
        }

    }

    /// <summary>
    /// true quits the app. false closes the exit prompt, turns the menu camera back on and re-rolls
    /// randomRate, so the next Escape may show the rate prompt again.
    /// </summary>
    public void Exit(bool userExit)
    {
        if (userExit)
        {
            Application.Quit();
        }

        else
        {
            GetComponent<Camera>().enabled = true;
            panelExit.SetActive(false);
            randomRate = Random.Range(1, 4);
        }
    }

    /// <summary>
    /// Accepting opens the game's store page and stores Rated = "Yes", which Start reads so future
    /// launches skip the prompt, then quits. Declining swaps to the exit prompt.
    /// </summary>
    public void Rate(bool userRate)
    {
        if (userRate)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.social.pixelmongo");
            rated = true;
            PlayerPrefs.SetString("Rated", "Yes");
            panelRate.SetActive(false);
            Application.Quit();
        }
        else
        {
            panelRate.SetActive(false);
            panelExit.SetActive(true);
        }
    }

    private void HandleShowResultBalls(ShowResult result)
    {
        switch (result)
        {
            
            case ShowResult.Finished:
                textResult.text = "Great!!! \n You win 500 Blockycash";
                videoCompleted = true;
                break;
            case ShowResult.Skipped:
                textResult.text = "Video was skipped";
                break;
            case ShowResult.Failed:
                textResult.text = "Video failed to show.";
                break;
        }

        StartCoroutine(ResultVideo());
    }

    /// <summary>
    /// Shows the result panel for two seconds. It then adds 500 cash if videoCompleted is set,
    /// clearing the flag so the reward is granted once, and re-checks the buy buttons. Cash is not
    /// saved here.
    /// </summary>
    public IEnumerator ResultVideo()
    {
        panelVideo.SetActive(true);
        yield return new WaitForSeconds(2);
        panelVideo.SetActive(false);

        if (videoCompleted)
        {
            cash += 500;
            videoCompleted = false;
        }
        ActiveButtonBuy();
    }

    /// <summary>
    /// Achievements and Leaderboards both forward to the Ads component.
    /// </summary>
    public void Achievements()
    {
        ads.ShowAchievements();
    }

    public void Leaderboards()
    {
        ads.ShowLeaderboards();
    }

}
