/*
 * Moves the Player-tagged object through a door. When doorOpen is set, Open decrements
 * ManagerCity's cantKey and resets the flag. It then places the player at doorUp or doorDown,
 * turned 180 degrees from that door's heading.
 */
using UnityEngine;

public class Office : MonoBehaviour
{
    GameObject player;
    public bool doorOpen;
    public Transform doorDown, doorUp;
    public bool toDoorDown, toDoorUp;

    public float rotY;

    // Use this for initialization
    void Start()
    {
        doorOpen = false;

        player = GameObject.FindGameObjectWithTag("Player");
    }

    //Abrir Puerta =============================================== 
    public void Open()
    {
        if (doorOpen)
        {
            player.GetComponent<PlayerController>().mc.cantKey--;
            doorOpen = false;

        }

        if (toDoorUp)
        {
            player.transform.position = doorUp.position;
            // GetComponentInParent checks doorUp itself first, so this reads doorUp's own world y
            // angle.
            player.transform.eulerAngles = new Vector3(doorUp.transform.localEulerAngles.x, doorUp.GetComponentInParent<Transform>().eulerAngles.y + 180, doorUp.transform.localEulerAngles.z);
        }

        // If both flags are set this block runs last, so the player ends at doorDown.
        if (toDoorDown)
        {
            player.transform.position = doorDown.position;
            player.transform.eulerAngles = new Vector3(doorDown.transform.localEulerAngles.x, doorDown.eulerAngles.y + 180, doorDown.transform.localEulerAngles.z);
        }
    }
}
