/*
 * Hides the MeshRenderer of every collider staying inside this trigger and turns it back on when
 * that collider leaves; colliders without one are ignored.
 */
using UnityEngine;

public class ColliderCamera : MonoBehaviour
{


    private void OnTriggerStay(Collider col)
    {
        if (col.GetComponent<MeshRenderer>() != null)
        {
            col.GetComponent<MeshRenderer>().enabled = false;
        }

    }

    private void OnTriggerExit(Collider col)
    {

        if (col.GetComponent<MeshRenderer>() != null)
        {
            col.GetComponent<MeshRenderer>().enabled = true;
        }
    }
}
