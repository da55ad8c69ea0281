/*
 * Runs the catch view. CatchPixel swaps ManagerCity from its city scene, camera and music to the
 * catch ones, spawns the creature chosen by ManagerCity, and gives the player a ball from its
 * inventory. Back undoes this. The side menu, shop panel and buy panel open and close only through
 * the showPanel, showPanelShop and showPanelBuy flags, which Update copies into each Animator's
 * "Show" bool every frame. Purchases read the item stored by ShopBuy, add three balls and take
 * cash in ManagerCity. The video item shows a Unity Ads video, and a coroutine credits 500 cash
 * after a finished view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ManagerCatch : MonoBehaviour
{
    public Transform zoomObj;
    /// <summary>
    /// Awake replaces any inspector value with the transform tagged "PokeballPos". Every spawned
    /// ball is placed at it and parented to it.
    /// </summary>
    public Transform posPokeball;

    /// <summary>
    /// Found in Awake through the "Code" tag. It owns the ball prefabs and counts, the cash, the
    /// scenes, the cameras and the audio that this class reads and changes.
    /// </summary>
    ManagerCity managerCity;
    /// <summary>
    /// The ball currently held. ElijoPokeball replaces it, Back destroys it and TakePhoto hides or
    /// shows it.
    /// </summary>
    public GameObject actualPokeball;
    public GameObject btn_ChosseCubeball;

    /// <summary>
    /// Created by InstancioPixelmonNuevo under zoomObj and destroyed by Back.
    /// </summary>
    private GameObject actualPixelmon;
    public Animator animPanel;
    public Animator animPanelShop;
    public Animator animPanelBuy;
    public backgroundCamera bc;

    /// <summary>
    /// These three flags are the only source of panel state. Setting one is enough, because Update
    /// passes it to the matching Animator on the next frame while sceneCatch is active.
    /// </summary>
    public bool showPanel;
    public bool showPanelShop;
    public bool showPanelBuy;

    /// <summary>
    /// Indexed in step with managerCity.pokeball and cantPokeball, so it needs at least as many
    /// entries as pokeball.
    /// </summary>
    public Button[] Btn_MenuLateral;
    public Button Btn_Shop;

    private int[] cantItems;

    public Text infoCashText;
    public Sprite[] btn_ShopImage;
    public Image shopImage;
    public Text tittleShop;
    public Text descriptionShop;
    public Image image_ConfirmBuy;
    public Text text_confirmBuy;
    public Sprite sprite_videoShop;
    public Button Btn_ConfirmBuy;

    public string cantCubeballs;

    public GameObject cameraCatch;
    public GameObject textBuyCubeballs;
    public GameObject txt_CubemonEscape;
    public GameObject sceneCatch;
    /// <summary>
    /// ActiveButtonBuy checks every entry except the last against its ButtonBuy.valor.
    /// </summary>
    public GameObject[] btn_ShopBuy;
    public GameObject panelDontTouch;

    public Transform targetPosition;
    public float smoothFactor;
    public bool cameraApproach;
    public bool catched;
    public GameObject fondo;
    public Transform finalPosCubeball;

    public GameObject Button_Shop;
    public GameObject Button_Close;
    public GameObject Button_MenuLateral;

    public Transform posDerecha;
    public Transform posIzquierda;
    public Transform posCentro;
    public Transform posFinal;

    public string zoneId;
    public Text textResult;
    public GameObject panelVideo;
    /// <summary>
    /// Set by the ad callback and read once, then cleared, by ResultVideo.
    /// </summary>
    private bool videoCompleted = false;
    private Ads ads;

    /// <summary>
    /// The shop item picked in ShopBuy, from 0 to 4. ConfirmBuy acts on it.
    /// </summary>
    private int tipeBuy;

    private void Awake()
    {
        // These lookups run in Awake so both references exist before any Start runs, including one
        // that might trigger CatchPixel.
        managerCity = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
        posPokeball = GameObject.FindGameObjectWithTag("PokeballPos").GetComponent<Transform>();
    }

    // Use this for initialization
    void Start()
    {
        // FindGameObjectWithTag only returns active objects. These UI objects must therefore be
        // active when Start runs, and they are hidden only after they have been found.
        panelDontTouch = GameObject.FindGameObjectWithTag("DontTouch");
        panelDontTouch.SetActive(false);
        cameraApproach = false;
        catched = false;

        textBuyCubeballs = GameObject.FindGameObjectWithTag("TxtCatchScene");
        textBuyCubeballs.SetActive(false);

        txt_CubemonEscape = GameObject.FindGameObjectWithTag("TxtDontCatch");
        txt_CubemonEscape.SetActive(false);

        animPanel = GameObject.FindGameObjectWithTag("MenuLateralCatch").GetComponent<Animator>();
        animPanelShop = GameObject.FindGameObjectWithTag("PanelShopCatch").GetComponent<Animator>();
        animPanelBuy = GameObject.FindGameObjectWithTag("PanelBuyCatch").GetComponent<Animator>();
        showPanel = false;
        showPanelShop = false;
        showPanelBuy = false;
        bc = GameObject.FindGameObjectWithTag("Background").GetComponent<backgroundCamera>();
        ads = GameObject.FindGameObjectWithTag("Ads").GetComponent<Ads>();
        // panelVideo is assigned in the inspector and stays hidden until ResultVideo shows a
        // result.
        panelVideo.SetActive(false);

    }

    // Update is called once per frame
    private void Update()
    {
        // Refreshes the panels, the cash label and the ball buttons only while the catch scene is
        // shown.
        if (sceneCatch.activeInHierarchy)
        {
            animPanel.SetBool("Show", showPanel);
            animPanelShop.SetBool("Show", showPanelShop);
            animPanelBuy.SetBool("Show", showPanelBuy);
            infoCashText.text = "$" + managerCity.cantCash; //Texto del menu de cubeballs 

            // The loop runs to pokeball.Length. A count of 0 disables the button and tints it
            // black. A count of 3 shows "x 3", enables the button and tints it white.
            for (int i = 0; i < managerCity.pokeball.Length; i++)
            {
                Btn_MenuLateral[i].GetComponentInChildren<Text>().text = "x " + managerCity.cantPokeball[i];
                if (managerCity.cantPokeball[i] == 0)
                {
                    Btn_MenuLateral[i].interactable = false;
                    Btn_MenuLateral[i].GetComponent<Image>().color = new Color(0, 0, 0, 1);
                }
                else
                {
                    Btn_MenuLateral[i].interactable = true;
                    Btn_MenuLateral[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                }
            }
        }

        // Hides the choose-ball button while the side panel is open. This runs every frame, even
        // outside the catch scene.
        if (showPanel == true)
        {
            btn_ChosseCubeball.SetActive(false);
        }
        else
        {
            btn_ChosseCubeball.SetActive(true);
        }


    }

    public void CatchPixel()
    {
        // The ball is chosen before the creature is spawned, and both happen before the scene
        // swap. bc.PlayCamera is also called inside InstancioPixelmonNuevo, so it runs twice on
        // entry.
        CheckCubeballsAcount();
        InstancioPixelmonNuevo();
        managerCity.sceneCity.SetActive(false);
        managerCity.sceneCatch.SetActive(true);
        managerCity.audioSource.clip = managerCity.soundBackgroundCatch;
        if (managerCity.music == true)
        {
            managerCity.audioSource.Play();
        }

        managerCity.mainCameraCity.enabled = false;
        managerCity.mainCameraCatch.enabled = true;

        bc.PlayCamera();
    }


    public void ElijoPokeball(int j)
    {

        // j indexes managerCity.pokeball, and the count is not checked here. Update disables the
        // buttons for types with a count of 0. The old ball is destroyed before the new one takes
        // its place, and the new one uses the camera's rotation rather than the prefab's.
        managerCity.pokeballInUse = managerCity.pokeball[j];
        Destroy(actualPokeball);
        actualPokeball = Instantiate(managerCity.pokeballInUse, posPokeball.position, cameraCatch.transform.rotation);
        actualPokeball.transform.parent = posPokeball.transform;

        showPanel = false;

    }

    public void InstancioPixelmonNuevo()
    {

        // Puts the catch camera back at the origin, clears the approach and catch flags and hides
        // the overlays, so each encounter starts from the same state.
        cameraCatch.transform.rotation = Quaternion.Euler(Vector3.zero);
        cameraApproach = false;
        catched = false;
        bc.PlayCamera();
        cameraCatch.transform.position = Vector3.zero;
        cameraCatch.transform.rotation = Quaternion.Euler(Vector3.zero);
        panelDontTouch.SetActive(false);
        txt_CubemonEscape.SetActive(false);
        // Spawns managerCity.cubemons[numberPixel] at zoomObj, so numberPixel must be set before
        // CatchPixel runs.
        actualPixelmon = Instantiate(managerCity.cubemons[managerCity.numberPixel], zoomObj.position, managerCity.cubemons[managerCity.numberPixel].transform.rotation);
        // Shrinks the creature to 75 percent on every axis, so a scale of (2, 2, 2) becomes (1.5,
        // 1.5, 1.5).
        actualPixelmon.transform.localScale = new Vector3(actualPixelmon.transform.localScale.x * 0.75f, actualPixelmon.transform.localScale.y * 0.75f, actualPixelmon.transform.localScale.z * 0.75f);
        // The prefab needs a Rigidbody, or GetComponent returns null and this line throws. With
        // gravity off, the creature stays at zoomObj.
        actualPixelmon.GetComponent<Rigidbody>().useGravity = false;
        actualPixelmon.transform.position = zoomObj.transform.position;
        // Turns the creature 180 degrees about the y axis so it faces back toward the camera side.
        actualPixelmon.transform.rotation = Quaternion.Euler(actualPixelmon.transform.eulerAngles.x, actualPixelmon.transform.eulerAngles.y - 180, actualPixelmon.transform.eulerAngles.z);
        actualPixelmon.transform.parent = zoomObj;

    }

    public void CheckCubeballsAcount()
    {

        // Takes the first ball type, checked from 0 to 3, whose count is above zero. Counts of {0,
        // 2, 5, 0} select index 1.
        if (managerCity.cantPokeball[0] > 0)
        {
            managerCity.pokeballInUse = managerCity.pokeball[0];
            actualPokeball = Instantiate(managerCity.pokeballInUse, posPokeball.position, managerCity.pokeballInUse.transform.rotation);
            actualPokeball.transform.parent = posPokeball.transform;

        }
        else
        {
            if (managerCity.cantPokeball[1] > 0)
            {
                managerCity.pokeballInUse = managerCity.pokeball[1];
                actualPokeball = Instantiate(managerCity.pokeballInUse, posPokeball.position, managerCity.pokeballInUse.transform.rotation);
                actualPokeball.transform.parent = posPokeball.transform;
            }
            else
            {
                if (managerCity.cantPokeball[2] > 0)
                {
                    managerCity.pokeballInUse = managerCity.pokeball[2];
                    actualPokeball = Instantiate(managerCity.pokeballInUse, posPokeball.position, managerCity.pokeballInUse.transform.rotation);
                    actualPokeball.transform.parent = posPokeball.transform;
                }
                else
                {
                    if (managerCity.cantPokeball[3] > 0)
                    {
                        managerCity.pokeballInUse = managerCity.pokeball[3];
                        actualPokeball = Instantiate(managerCity.pokeballInUse, posPokeball.position, managerCity.pokeballInUse.transform.rotation);
                        actualPokeball.transform.parent = posPokeball.transform;
                    }
                    else
                    {
                        // With no balls left, no ball is spawned. The message and the shop, close
                        // and menu buttons are shown so the player can buy more.
                        textBuyCubeballs.GetComponent<Text>().text = "You need buy more cubeballs";
                        textBuyCubeballs.SetActive(true);
                        panelDontTouch.SetActive(false);
                        Button_Shop.SetActive(true);
                        Button_Close.SetActive(true);
                        Button_MenuLateral.SetActive(true);
                    }
                }
            }
        }

    }




    public void Back()
    {
        managerCity.PlaySound();

        // Tears down in reverse order: stop the background camera, destroy both instances, tell
        // ManagerCity, then swap cameras, scenes and music back.
        bc.StopCamera();
        Destroy(actualPixelmon);
        Destroy(actualPokeball);
        managerCity.BackWithoutCatch();
        managerCity.mainCameraCity.enabled = true;
        managerCity.mainCameraCatch.enabled = false;
        managerCity.sceneCatch.SetActive(false);
        managerCity.sceneCity.SetActive(true);
        managerCity.audioSource.clip = managerCity.soundBackgroundCity;
        if (managerCity.music == true)
        {
            managerCity.audioSource.Play();
        }

    }


    public void PanelLateral()
    {
        managerCity.PlaySound();
        // Each call flips the side panel, and Update animates the change.
        showPanel = !showPanel;

    }


    public void ButtonShop(bool active)
    {
        managerCity.PlaySound();
        // Refreshes which items are affordable each time the shop opens or closes.
        ActiveButtonBuy();
        showPanelShop = active;

    }


    public void ShopBuy(int x)
    {
        managerCity.PlaySound();
        // x must be a valid index into btn_ShopImage. Index 4 also serves as the price icon for
        // items 0 to 3.
        shopImage.sprite = btn_ShopImage[x];
        switch (x)
        {
            case 0:
                tittleShop.text = "Cubeballs Standard X 3";
                image_ConfirmBuy.sprite = btn_ShopImage[4];
                // The prices shown here (50, 80, 120, 150) must match the amounts ConfirmBuy
                // deducts.
                text_confirmBuy.text = "50";
                descriptionShop.text = "50 % chance of catching a cubemon";
                ActiveButtonBuy();
                tipeBuy = 0;
                break;
            case 1:
                tittleShop.text = "Cubeballs Energy X 3";
                image_ConfirmBuy.sprite = btn_ShopImage[4];
                text_confirmBuy.text = "80";
                descriptionShop.text = "65 % chance of catching a cubemon";
                ActiveButtonBuy();
                tipeBuy = 1;
                break;
            case 2:
                tittleShop.text = "Cubeballs Power X 3";
                image_ConfirmBuy.sprite = btn_ShopImage[4];
                text_confirmBuy.text = "120";
                descriptionShop.text = "80 % chance of catching a cubemon";
                ActiveButtonBuy();
                tipeBuy = 2;
                break;
            case 3:
                tittleShop.text = "Cubeballs Full X 3";
                image_ConfirmBuy.sprite = btn_ShopImage[4];
                text_confirmBuy.text = "150";
                descriptionShop.text = "90 % chance of catching a cubemon";
                ActiveButtonBuy();
                tipeBuy = 3;
                break;
            case 4:
                tittleShop.text = "Blockycash x 500";
                image_ConfirmBuy.sprite = sprite_videoShop;
                text_confirmBuy.text = "Watch a video";
                descriptionShop.text = "Buy cubeballs, keys, food and other things";
                tipeBuy = 4;
                // The video item has no price, so its confirm button is enabled directly rather
                // than through ActiveButtonBuy.
                Btn_ConfirmBuy.interactable = true;

                break;

        }
        // Opens the buy panel for any x. An x outside 0 to 4 leaves tipeBuy at its previous value.
        showPanelBuy = true;

    }

    public void ConfirmBuy()
    {
        // Cash is not checked here; affordability shows only in the interactable state that
        // ActiveButtonBuy sets. With 100 cash and tipeBuy 1, count 1 gains 3 and cash drops to 20.
        switch (tipeBuy)
        {
            case 0:
                managerCity.audioBuy.Play();
                managerCity.cantPokeball[0] = managerCity.cantPokeball[0] + 3;
                managerCity.cantCash = managerCity.cantCash - 50;
                textBuyCubeballs.SetActive(false);
                break;
            case 1:
                managerCity.audioBuy.Play();
                managerCity.cantPokeball[1] = managerCity.cantPokeball[1] + 3;
                managerCity.cantCash = managerCity.cantCash - 80;
                textBuyCubeballs.SetActive(false);
                break;
            case 2:
                managerCity.audioBuy.Play();
                managerCity.cantPokeball[2] = managerCity.cantPokeball[2] + 3;
                managerCity.cantCash = managerCity.cantCash - 120;
                textBuyCubeballs.SetActive(false);
                break;
            case 3:
                managerCity.audioBuy.Play();
                managerCity.cantPokeball[3] = managerCity.cantPokeball[3] + 3;
                managerCity.cantCash = managerCity.cantCash - 150;
                textBuyCubeballs.SetActive(false);
                break;
            case 4:

                // Passes null rather than an empty string to the ad call.
                if (string.IsNullOrEmpty(ads.zoneId))
                {
                    ads.zoneId = null;
                }

                ShowOptions options = new ShowOptions();
                // The result arrives later in HandleShowResultBalls. CloseShopBuy below runs as
                // soon as Show returns, not when the video ends.
                options.resultCallback = HandleShowResultBalls;
                Advertisement.Show(ads.zoneId, options);
                break;


        }
        CloseShopBuy();

    }

    public void CloseShopBuy()
    {

        ActiveButtonBuy();
        // Unlike the other handlers, this goes through PlaySound, which respects
        // managerCity.sound.
        PlaySound();
        showPanelBuy = false;

    }




    private void ActiveButtonBuy()
    {
        // Stops one short of the array's length. With 100 cash and prices 50, 80, 120 and 150,
        // only the first two buttons become interactable.
        for (int i = 0; i < btn_ShopBuy.Length - 1; i++)
        {
            if (managerCity.cantCash >= btn_ShopBuy[i].GetComponent<ButtonBuy>().valor)
            {
                btn_ShopBuy[i].GetComponent<Button>().interactable = true;
            }
            else { btn_ShopBuy[i].GetComponent<Button>().interactable = false; }
        }
    }





    private void HandleShowResultBalls(ShowResult result)
    {
        // Only Finished marks the reward. Every result still starts ResultVideo, so the player
        // sees the message.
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

    private IEnumerator ResultVideo()
    {

        panelVideo.SetActive(true);
        // Shows the result for two seconds. Cash is added after the panel hides, and the buttons
        // are then refreshed for the new balance.
        yield return new WaitForSeconds(2);
        panelVideo.SetActive(false);
        if (videoCompleted)
        {
            managerCity.cantCash += 500;
            videoCompleted = false;
        }

        ActiveButtonBuy();
       
    }



    public void PlaySound()
    {
        // Plays the click only when ManagerCity's sound setting is on.
        if (managerCity.sound == true)
        {
            managerCity.PlaySound();
        }
    }
    public void TakePhoto(bool active)
    {
        // Passing true hides the held ball and passing false shows it again.
        actualPokeball.SetActive(!active);
    }
}
