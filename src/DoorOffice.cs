using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DoorOffice : MonoBehaviour {

    private Office officeScript;
    private string name;

    public Button btn_Office;

    public Image withKey;
    public Text msjKey;
    public Image key;
    // Use this for initialization
    void Start () {

        name = gameObject.name;
        officeScript = gameObject.GetComponentInParent<Office>();
        btn_Office = GameObject.FindGameObjectWithTag("Btn_Office").GetComponent<Button>();
        withKey = GameObject.FindGameObjectWithTag("WithKey").GetComponent<Image>();

        msjKey = GameObject.FindGameObjectWithTag("MsjKey").GetComponentInChildren<Text>();
        key = GameObject.FindGameObjectWithTag("MsjKey").GetComponentInChildren<Image>();


        ActButton(false, false);


    }

    /// <summary>
    /// haveKey controls the button, its image and its label, and isAct controls the missing-key
    /// message; the key icon shows only when a key is held and the door leads up.
    /// </summary>
    private void ActButton(bool haveKey, bool isAct)
    {
        btn_Office.interactable = haveKey;
        btn_Office.GetComponentInParent<Image>().enabled = haveKey;
        btn_Office.GetComponentInChildren<Text>().text = "Enter";
        btn_Office.GetComponentInChildren<Text>().enabled = haveKey;

        if (haveKey && officeScript.toDoorUp)
        {
            withKey.enabled = true;
        }
        else
        {
            withKey.enabled = false;
        }

        // The shared button keeps only the latest door's listener.
        btn_Office.onClick.RemoveAllListeners();
        btn_Office.onClick.AddListener(() =>
        {
            officeScript.Open();

        });

        msjKey.enabled = isAct;
        key.enabled = isAct;

    }


    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (name == "DoorDown")
            {
                // The key count is read through the player's own ManagerCity reference.
                if (col.gameObject.GetComponent<PlayerController>().mc.cantKey > 0)
                {
                    ActButton(true, false);

                    officeScript.toDoorUp = true;
                    officeScript.toDoorDown = false;
                    officeScript.doorOpen = true;

                }

                else
                {
                    ActButton(false, true);
                }
            }

            if (name == "DoorUp")
            {
                ActButton(true, false);
                officeScript.toDoorDown = true;
                officeScript.toDoorUp = false;
            }

        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            ActButton(false, false);

            officeScript.toDoorUp = false;
            officeScript.toDoorDown = false;
            officeScript.doorOpen = false;

        }
    }


}
