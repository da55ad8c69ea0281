/*
 * Shows the drink button object while the player stands in the machine's trigger and hides it on
 * exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrinkMachine : MonoBehaviour {
    public GameObject btn_Drink;
    // Use this for initialization
    void Awake () {

        // Found in Awake because FindGameObjectWithTag skips inactive objects, and Start
        // deactivates this one.
        btn_Drink = GameObject.FindGameObjectWithTag("Btn_Drink");

    }

    void Start()
    {

        btn_Drink.SetActive(false);

    }

    private void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player")
        {
            btn_Drink.SetActive(true);
        }

    }

    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            btn_Drink.SetActive(false);
        }
    }
}
