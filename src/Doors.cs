/*
 * Slides a door from its closed anchor to its open anchor after the player presses a shared open
 * button. The button is shown while the player stays in the trigger. Every Doors instance adds
 * Open as a listener in Start, and Open acts only on the door whose inFront flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Doors : MonoBehaviour
{


    public Button btn_Open;
    public GameObject door;

    public Transform closeDoor;
    public Transform openDoor;
    public float speed = 1f;
    public bool doorOpen;
    public bool active;
    private float startTime;
    private float journeyLenght;
    public bool inFront;

    void Start()
    {
        btn_Open = GameObject.FindGameObjectWithTag("btn_Open").GetComponent<Button>();
        btn_Open.onClick.AddListener(Open);

        inFront = false;
        active = false;
        ActButtonOpen(active);

        doorOpen = false;
        // Distance between the anchors, used to turn elapsed time into a 0..1 fraction.
        journeyLenght = Vector3.Distance(closeDoor.position, openDoor.position);
    }

    void Update()
    {
        if (doorOpen)
        {
            // Example: with anchors 2 units apart and speed 1, movPercent reaches 1 after 2 s;
            // Vector3.Lerp clamps past that, so the door rests at openDoor.
            float linearVelocity = (Time.time - startTime) * speed;
            float movPercent = linearVelocity / journeyLenght;

            door.transform.position = Vector3.Lerp(closeDoor.position, openDoor.position, movPercent);
        }

    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            inFront = true;
            active = true;
            
            ActButtonOpen(active);
        }

        
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            inFront = false;
            active = false;
            ActButtonOpen(active);
        }
    }

    public void Open()
    {
        if (inFront)
        {
            doorOpen = true;
            startTime = Time.time;
            // Turning off the SphereCollider on this object or a parent stops further trigger
            // callbacks, so the button is not offered again.
            gameObject.GetComponentInParent<SphereCollider>().enabled = false;
            
            active = false;
            ActButtonOpen(active);
            inFront = false;

        }
    }

    private void ActButtonOpen(bool isAct)
    {
        btn_Open.interactable = isAct;
        btn_Open.enabled = isAct;
        btn_Open.GetComponent<Image>().enabled = isAct;
        btn_Open.GetComponentInChildren<Text>().enabled = isAct;
    }

}
