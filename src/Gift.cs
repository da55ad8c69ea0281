/*
 * Reward item that pays out when the player touches it after its parent container is opened. Start
 * sets valor from the item's tag. Inside a Dumpster it hands its tag, valor and regItem to
 * OpenDumpster and destroys itself. Inside a Box with open and stay set, a boxturn 0 item starts
 * the crate's BoxAnimation at once, while a boxturn 1 item waits 2.5 s first.
 */
using UnityEngine;
using System.Collections;

public class Gift : MonoBehaviour
{
    private int valor;
    public int regItem;
    public int boxturn = 0;
    private ManagerCity mc;


    void Start()
    {
        mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();

        if (gameObject.tag == "GiftCash")
        {
            // Cash is 50, 100, 150 or 200, and keys are 1 or 2, because int Random.Range excludes
            // its upper bound.
            valor = Random.Range(1, 5) * 50;

        }

        if (gameObject.tag == "GiftKey")
        {
            valor = Random.Range(1, 3);

        }

        if (gameObject.tag == "GiftPokeball")
        {
            valor = 3;
        }

        if (gameObject.tag == "GiftFood")
        {
            valor = 1;
        }


    }

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player")
        {
            

            if (transform.GetComponentInParent<Dumpster>() != null && transform.GetComponentInParent<Dumpster>().open)

            {
                transform.GetComponentInParent<Dumpster>().OpenDumpster(tag, valor, regItem);



                Destroy(gameObject);

            }

            if (transform.GetComponentInParent<Box>() != null && transform.GetComponentInParent<Box>().open && transform.GetComponentInParent<Box>().stay)
            {
                if(boxturn == 0)
                {
                    // Turning off this trigger stops the callback from starting the sequence a
                    // second time.
                    GetComponent<SphereCollider>().enabled = false;
                    // The coroutine runs on this gift, which lives 1.5 s, longer than the 1.3 s of
                    // waits inside BoxAnimation.
                    StartCoroutine(transform.GetComponentInParent<Box>().BoxAnimation(tag, regItem, valor, boxturn));
                    Destroy(gameObject, 1.5f);
                }

                if(boxturn == 1)
                {
                    StartCoroutine(WaitTurn());
                    GetComponent<SphereCollider>().enabled = false;
                }
  
                
            }
        }
    }

    IEnumerator WaitTurn()
    {
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(transform.GetComponentInParent<Box>().BoxAnimation(tag, regItem, valor, boxturn));
        Destroy(gameObject, 0.5f);
        yield return 0;

    }

    public void Destroy(float time)
    {
        Destroy(gameObject, time);
    }

}
