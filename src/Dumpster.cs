/*
 * Lets the player search a dumpster for a random reward through a shared button. In Start, one
 * dumpster in three gets a container holding an item from ManagerCity.items, with cash and
 * cubeball models shrunk to zero scale. Pressing the button plays a sound, hides the button
 * through openYet and sets open after 1.2 s. The item's Gift then calls OpenDumpster, which
 * reveals the model, pays the reward through ManagerCity and sets rnd to 1. Dumpsters with rnd
 * above 0 show the empty label instead when searched.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Dumpster : MonoBehaviour {

    private ManagerCity mc;
    private PlayerController player;

    private Button btn_CheckGarbage;

    private int it;

    public bool open;
    public bool openYet;

    public GameObject contenedor;
    public Animation anim;

    private GameObject animCont;
    private GameObject item;

    /// <summary>
    /// 0 means the dumpster still holds an item; 1 or 2 means it is empty or already looted.
    /// </summary>
    private int rnd;

    private bool stay;

    private Text empty;
    // Use this for initialization
    void Start () {
        mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        empty = GameObject.FindGameObjectWithTag("TxtEmpty").GetComponent<Text>();
        empty.enabled = false;
        stay = false;


        btn_CheckGarbage = GameObject.FindGameObjectWithTag("Btn_CheckDumpster").GetComponent<Button>();
        ActButtonOpen(false);
        rnd = Random.Range(0, 3);

        // Only rnd 0, one chance in three, fills the dumpster.
        if (rnd == 0)
        {




            // nro is 0..49: 0..5 gives index 2 (6 of 50), 6..10 gives index 1 (5), 11..25 gives
            // index 0 (15), and 26..49 (24) picks any index from 3 to the last item, so nro 30
            // draws a random index of 3 or more.
            int nro = Random.Range(0, 50);
            if (nro <= 5)
            {
                it = 2;
            }
            if (nro > 5 && nro <= 10)
            {
                it = 1;
            }
            if (nro > 10 && nro <= 25)
            {
                it = 0;
            }
            if (nro > 25 && nro <= 50)
            {
                it = Random.Range(3, mc.items.Length);
            }


            // The container spawns one unit above the dumpster as its child, and the item spawns
            // at the container as its child.
            animCont = Instantiate(contenedor, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1, gameObject.transform.position.z), Quaternion.Euler(gameObject.transform.eulerAngles));
            animCont.transform.parent = transform;

            item = Instantiate(mc.items[it], new Vector3(animCont.transform.position.x, animCont.transform.position.y, animCont.transform.position.z), Quaternion.Euler(animCont.transform.eulerAngles));
            item.transform.parent = animCont.transform;

            // Zero scale hides cash and cubeball models until OpenDumpster restores them.
            Resize(0);

            anim = transform.GetComponentInChildren<Animation>();

            open = false;
            openYet = false;
        }
    }

    private void Update()
    {
        // For an empty or looted dumpster, a search only shows the empty label; open is cleared
        // every frame, so each search acts once.
        if (rnd > 0)
        {
            if (open && stay)
            {
                empty.enabled = true;              
            }

            open = false;
        }
        else if(open && !stay)
        {
            open = false;
        }

        // openYet is kept only while the player stays, so the button can return after the player
        // leaves and comes back.
        if(openYet && !stay)
        {
            openYet = false;
        }



    }


    private void OnTriggerStay(Collider other)
    {
        if (other.tag == ("Player"))
        {
            // Once a search has started, the button stays hidden until the player leaves.
            if (openYet)
            {
                ActButtonOpen(false);
            }

            else
            {
                ActButtonOpen(true);
                stay = true;
            }
          
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == ("Player"))
        {
            ActButtonOpen(false);
            open = false;
            stay = false;
            empty.enabled = false;
            openYet = false;
        }
    }

    /// <summary>
    /// Sets every direct child of the item to the given scale on all axes, only for cash and
    /// cubeball items; other tags are left alone. 0 hides the model and 1 shows it.
    /// </summary>
    public void Resize(int size)
    {
        if(item.tag == "GiftCash")
        {
            for (int i = 0; i < item.transform.childCount; i++)
            {
                item.transform.GetChild(i).localScale = new Vector3(size, size, size);
            }
        }

        else if(item.tag == "GiftPokeball")
        {
            for (int i = 0; i < item.transform.childCount; i++)
            {
                item.transform.GetChild(i).localScale = new Vector3(size, size, size);
            }
        }

        else
        {
            
        }
    }

    private void ActButtonOpen(bool isAct)
    {
        btn_CheckGarbage.interactable = isAct;
        btn_CheckGarbage.enabled = isAct;
        btn_CheckGarbage.GetComponent<Image>().enabled = isAct;
        btn_CheckGarbage.GetComponentInChildren<Text>().enabled = isAct;

        // Searching hides the button at once through openYet. After 1.2 s open is set, and the
        // gift's OnTriggerStay then calls OpenDumpster. The shared button keeps only the latest
        // dumpster's listener.
        btn_CheckGarbage.onClick.RemoveAllListeners();
        btn_CheckGarbage.onClick.AddListener(() => { StartCoroutine(CheckGarbage()); });
    }

    private IEnumerator CheckGarbage()
    {
        mc.audioItem.clip = mc.soundGarbage;
        mc.audioItem.Play();

        openYet = true;
        yield return new WaitForSeconds(1.2f);
        open = true;
        yield return 0;
    }

    /// <summary>
    /// Called by the item's Gift with its tag, valor and regItem; food uses regItem and the other
    /// rewards use valor.
    /// </summary>
    public void OpenDumpster(string tag, int valor, int regItem)
    {
        Resize(1);

        if (tag == "GiftKey")
        {
            StartCoroutine(mc.ItemKey(valor));
        }

        if (tag == "GiftCash")
        {
            StartCoroutine(mc.ItemCash(valor));
        }

        if (tag == "GiftPokeball")
        {
            StartCoroutine(mc.ItemCubeballs(valor));
        }

        if (tag == "GiftFood")
        {
            StartCoroutine(mc.ItemFood(regItem));
        }

        open = false;

        // Marks the dumpster as looted so later searches show the empty label.
        rnd = 1;
    }
}
