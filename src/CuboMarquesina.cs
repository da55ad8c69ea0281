/*
 * Slides a cube along z depending on where the camera is, and plays random idle animations on it.
 * Each frame, z is smoothed toward -11 when the camera's x is within 1.5 units, otherwise toward
 * posZleljos, with both cases sharing one SmoothDamp velocity. A timer starts Idle every 3 to 5
 * seconds, setting the Animator's Animation_int to 1, 2 or 3 for one second and then back to 0.
 */
using UnityEngine;
using System.Collections;

public class CuboMarquesina : MonoBehaviour
{

    private float posZ;
    private float posZleljos;

    private float smoothSpeed;
    private float smoothTime = 0.2f;

    private float posZcerca = -11;
    public GameObject camara;

    private Animator anim;

    private int idleInt;
    public float timeAnim;
    private float timeMax;

    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        idleInt = 0;
        timeAnim = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Mathf.Abs(transform.position.x - camara.transform.position.x) < 1.5f)
        {
            posZ = Mathf.SmoothDamp(transform.position.z, posZcerca, ref smoothSpeed, smoothTime);
        }
        else
        {
            posZ = Mathf.SmoothDamp(transform.position.z, posZleljos, ref smoothSpeed, smoothTime);
        }

        transform.position = new Vector3(transform.position.x, transform.position.y, posZ);



        anim.SetInteger("Animation_int", idleInt);
        timeAnim += Time.deltaTime;

        if (timeAnim > timeMax)
        {
            StartCoroutine(Idle());
            // timeMax starts at 0, so the first idle plays on the first frame; Random.Range with
            // int bounds returns 3, 4 or 5.
            timeMax = Random.Range(3, 6);
            timeAnim = 0;
        }
    }

    IEnumerator Idle()
    {
        idleInt = Random.Range(1, 4);
        yield return new WaitForSeconds(1f);
        idleInt = 0;
        yield return 0;
    }
}
