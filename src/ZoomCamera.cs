using UnityEngine;

/// <summary>
/// Turns this object every frame to face the player controller's current target.
/// </summary>
public class ZoomCamera : MonoBehaviour {

    private GameObject player;
    private Vector3 tgt;
    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update() {        
        // Fetches the component every frame. Throws if no object is tagged "Player".
        tgt = player.GetComponent<PlayerController>().target;
        transform.LookAt(tgt);
    }
}
