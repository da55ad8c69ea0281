/*
 * Runs the photo mode: TakePhoto swaps the normal buttons for the shutter and close buttons,
 * ButtonScreenShot starts a capture, and Capture grabs the rendered screen, saves it as a PNG and
 * shows it in a share panel. ShareImage passes the saved file's path to NativeShare, so it depends
 * on Capture having set that path first. A flag blocks further captures until ClosePanelShare
 * resets it and brings the photo buttons back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using UnityEngine;

public class SaveScreen : MonoBehaviour
{
    private ManagerCatch mc;
    private ManagerCity mCity;

    public GameObject panelShare,btn_Photo,btn_Shop,btn_Menu,btn_Close,btn_ClosePhoto,btn_Camera;
    public RawImage imageShot;
    
    private string ShareSubject = "Block City Go! Pocket Edition";
    private string shareLink = "https://play.google.com/store/apps/details?id=com.example.citygame";
    private string textToShare = "Be the best monster hunter and show your collection!";
 
    string destination;
    private Texture2D screenTexture;

    private bool shot;
    void Awake()
    {
        // Every other method uses these managers, so objects tagged "CodeMaster" and "Code" must
        // exist when this wakes.
        mc = GameObject.FindGameObjectWithTag("CodeMaster").GetComponent<ManagerCatch>();
        mCity = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
    }
    void Start()
    {
        panelShare.SetActive(false);
        btn_Photo.SetActive(false);
        btn_ClosePhoto.SetActive(false);
    }
    public void TakePhoto(bool active)
    {
        mCity.PlaySound();
        mc.TakePhoto(active);

        // Passing false reverses each toggle below, restoring the normal buttons.
        btn_Camera.SetActive(!active);
        btn_Menu.GetComponent<Button>().interactable = !active;
        btn_Menu.GetComponent<Image>().enabled = !active;
        btn_Close.SetActive(!active);
        btn_Shop.SetActive(!active);
        btn_Photo.SetActive(active);
        btn_ClosePhoto.SetActive(active);
    }

    public void ButtonScreenShot()
    {
        if(!shot)
        {
            // Stays true until ClosePanelShare clears it, so repeated taps start only one capture.
            shot = true;
            // Hidden before the frame ends so they are not rendered into the screenshot.
            btn_Photo.SetActive(false);
            btn_ClosePhoto.SetActive(false);
            StartCoroutine(Capture());
        }
    }
    IEnumerator Capture()
    {
        // ReadPixels copies the frame buffer, so it must run after rendering of this frame is
        // finished.
        yield return new WaitForEndOfFrame();
 
        // A new texture is made on every capture, sized to the current screen; the previous one is
        // released.
        Destroy(screenTexture);
        screenTexture=new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,true);
        screenTexture.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
        screenTexture.Apply();
        
        byte[] byteArray=screenTexture.EncodeToPNG();
        // The same file name is reused, so each capture overwrites the previous screenshot on
        // disk.
        destination=Path.Combine(Application.persistentDataPath, "screenshot.png");

        System.IO.File.WriteAllBytes(destination,byteArray);
        imageShot.texture = screenTexture;

        panelShare.SetActive(true);
        if(mCity.sound)
        {
            panelShare.GetComponent<AudioSource>().Play();
        }
    }
    
    public void ShareImage()
    {
        StartCoroutine(ShareScreenShot());
    }
    
    IEnumerator ShareScreenShot()
    {
        NativeShare.Share(destination,ShareSubject,textToShare + " " + shareLink,true, "CUBE_WORLD_AUTHORITY");
        yield return 0;
    }
    public void ClosePanelShare()
    {
        mCity.PlaySound();
        shot = false;
        panelShare.SetActive(false);
        btn_Photo.SetActive(true);
        btn_ClosePhoto.SetActive(true);
    }
}
