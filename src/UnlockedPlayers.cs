/*
 * Acts as a one-time pickup. When an object tagged Player enters its trigger, it asks the
 * ManagerCity found by the "Code" tag to show the unlocked-player panel with numPlayer and numBag,
 * then destroys itself.
 */
using UnityEngine;

public class UnlockedPlayers : MonoBehaviour {

    public int numPlayer;
    public int numBag;
    public ManagerCity mc;

    public Animation anim;
    // Use this for initialization
    void Start ()
    {

        mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
        anim = gameObject.GetComponent<Animation>();
    }


    void OnTriggerEnter(Collider col)
    {        
        if (col.gameObject.tag == "Player")
        {
            mc.ShowPanelPlayerUnlocked(numPlayer,numBag);
            Destroy(gameObject);
        }
            
    }
}
