/*
 * Intercepts the Escape key to show either a rating prompt or an exit confirmation, and handles
 * the buttons on both panels. Whether the rating prompt appears depends on a "Rated" string kept
 * in PlayerPrefs across sessions and on a random roll made at start and after each cancelled exit.
 * Declining the rating prompt passes the user on to the exit panel.
 */
using UnityEngine;

public class RateAndExit : MonoBehaviour
{
    private int randomRate;
    private bool rated;

    public GameObject panelExit, panelRate;

    void Start()
    {
        panelExit.SetActive(false);
        panelRate.SetActive(false);
        // Integer Random.Range excludes its upper bound, so this gives 1 to 4 and a one-in-four
        // chance of the rating prompt.
        randomRate = Random.Range(1, 5);
        if(PlayerPrefs.GetString("Rated") == "Yes")
        {
            rated = true;
        }
        else
        {
            rated = false;
        }
    }
    public void Exit(bool userExit)
    {
        if(userExit)
        {
            Application.Quit();
        }
        else
        {
            // Re-enables the camera that Update turned off on Escape, then rolls again for the
            // next Escape press.
            GetComponent<Camera>().enabled = true;
            panelExit.SetActive(false);
            randomRate = Random.Range(1, 5);
        }
    }
    public void Rate(bool userRate)
    {
        if(userRate)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.citygame");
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
    void Update()
    {
        // GetKey is true on every frame the key is held, so these panels are re-activated each
        // frame until it is released.
        if(Input.GetKey(KeyCode.Escape))
        {
            GetComponent<Camera>().enabled = false;
            if(!rated & randomRate == 1)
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
