/*
 * One-time energy pickup: on the player's first entry the mesh is hidden, and Espera shows the
 * shared energy text, calls mc.CatchEnergy after 0.5 s, hides the text 0.5 s later and destroys
 * the pickup.
 */
using UnityEngine;
using System.Collections;

public class Energizing : MonoBehaviour
{
    private ManagerCity mc;
    private bool datoPasado;
    public GameObject texto;

    private void Awake()
    {
        // Looked up in Awake, before any Start deactivates it, since FindGameObjectWithTag skips
        // inactive objects.
        texto = GameObject.FindGameObjectWithTag("Txt_Energy");
    }

    void Start()
    {
        mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();

        if (texto)
        {
            texto.SetActive(false);
        }

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && datoPasado == false)
        {
            // datoPasado blocks further entries during the one-second sequence.
            datoPasado = true;
            StartCoroutine(Espera());

            gameObject.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    IEnumerator Espera()
    {
        texto.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        mc.CatchEnergy();
        yield return new WaitForSeconds(0.5f);
        texto.SetActive(false);
        Destroy(gameObject);
        yield return 0;
    }

}
