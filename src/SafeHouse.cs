/*
 * Shows the city manager's save button while the player stays inside this object's trigger and
 * hides it when the player leaves; the manager is found by the "Code" tag at start.
 */
using UnityEngine;

public class SafeHouse : MonoBehaviour
{
    public ManagerCity mc;
    void Start()
    {
        mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
    }
    void OnTriggerStay(Collider col)
    {
        if(col.tag == "Player")
        {
            mc.btn_Save.SetActive(true);
        }
    }
    void OnTriggerExit(Collider col)
    {
        if(col.tag == "Player")
        {
            mc.btn_Save.SetActive(false);
        }
    }
}
