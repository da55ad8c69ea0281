/*
 * Spawns two random reward items inside a crate and lets the player open it with a key through a
 * shared on-screen button. Start picks each item from ManagerCity.items and parents it to the
 * crate, marking the second one with boxturn 1. While the player stands in the trigger holding at
 * least one key, the button is shown and stay is set, and a click sets open. The child Gift
 * components see open and stay and start BoxAnimation, which spends one key, plays the crate
 * animation and hands rewards to ManagerCity, with boxturn 1 gifts paying out in a later second
 * pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Box : MonoBehaviour {

    private GameObject player;

    private ManagerCity mc;
    /// <summary>
    /// Item index picked on each loop pass in Start and used to index mc.items.
    /// </summary>
    private int it;

    /// <summary>
    /// Spawn anchors; Start places items at points[0] and points[2], so the array needs at least
    /// three entries.
    /// </summary>
    public Transform[] points;

    public Text msjKey;
    public Image withKey;
    public Image key;

    public Button btn_openBox;

    /// <summary>
    /// open is set by the button click and stay is set while a player with a key is in the trigger;
    /// gifts need both to be true before paying out.
    /// </summary>
    public bool open;
    public bool stay;

    /// <summary>
    /// Shared label shown for three seconds when an opened crate has nothing left.
    /// </summary>
    private Text empty;

    private void Awake()
    {

        // Resolved in Awake, ahead of Start, where ActButtonOpen first uses it.
        btn_openBox = GameObject.FindGameObjectWithTag("Btn_OpenBox").GetComponent<Button>();
    }
    void Start () {
        mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
        player = GameObject.FindGameObjectWithTag("Player");
        msjKey = GameObject.FindGameObjectWithTag("MsjKey").GetComponentInChildren<Text>();
        // msjKey and key are the first Text and Image under the MsjKey object; both stay hidden
        // until a player without a key enters.
        key = GameObject.FindGameObjectWithTag("MsjKey").GetComponentInChildren<Image>();
        withKey = GameObject.FindGameObjectWithTag("WithKeyBox").GetComponent<Image>();
        ActButtonOpen(false);

        empty = GameObject.FindGameObjectWithTag("TxtEmpty").GetComponent<Text>();
        empty.enabled = false;

        if(msjKey != null)
        {
            msjKey.enabled = false;
        }

        if (key != null)
        {
            key.enabled = false;
        }

        int rnd = Random.Range(0, points.Length);
        // The random count is overwritten, so the loop runs two passes: the first item goes to
        // points[0] and the second to points[2].
        rnd = 2;
        for (int i = 0; i < rnd; i++)
        {
            // nro is 0..16, so index 0 gets 6 of 17 values, index 3 gets 5, indices 2 and 4 get 2
            // each, and indices 1 and 5 get 1 each; for example, nro 11 selects it = 2.
            int nro = Random.Range(0, 17);
            if (nro <= 5)
            {
                it = 0;
            }
            if (nro > 5 && nro <= 10)
            {
                it = 3;
            }
            if (nro > 10 && nro <= 12)
            {
                it = 2;
            }
            if (nro > 12 && nro <= 14)
            {
                it = 4;
            }
            if (nro == 15)
            {
                it = 1;
            }
            if (nro == 16)
            {
                it = 5;
            }

            if (rnd == 2 && i==0)
            {
                GameObject it1 = Instantiate(mc.items[it], points[0].position, Quaternion.Euler(points[0].eulerAngles));
                it1.transform.parent = gameObject.transform;

            }

            if (rnd == 2 && i == 1)
            {
                GameObject it1 = Instantiate(mc.items[it], points[2].position, Quaternion.Euler(points[2].eulerAngles));
                it1.transform.parent = gameObject.transform;

                // Marking the second item with boxturn 1 makes its Gift wait before paying, so the
                // key and the crate animation are handled only by the first item.
                it1.GetComponent<Gift>().boxturn = 1;


            }            

            if (rnd == 1)
            {
                GameObject it1 = Instantiate(mc.items[it], points[1].position, Quaternion.Euler(points[1].eulerAngles));
                it1.transform.parent = gameObject.transform;

            }
        }
    }

    void Update()
    {
        // Opened with fewer than six children: runs the opening path once with zero value and
        // shows the empty label.
        if (transform.childCount < 6 && open && stay)
        {
            StartCoroutine(BoxAnimation("", 0, 0, 0));
            StartCoroutine(EmptyText());
            open = false;
        }

        // open only lasts while stay is true, so a click made before leaving is dropped.
        if (!stay)
        {
            open = false;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == ("Player"))
        {
            // With a key, the button appears and stay is set; without one, only the missing-key
            // message and icon show, stay stays false and the gifts cannot pay out.
            if (mc.cantKey > 0)
            {
                ActButtonOpen(true);
                stay = true;
            }

            else
            {

                msjKey.enabled = true;
                key.enabled = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == ("Player"))
        {
            if (msjKey != null)
            {
                msjKey.enabled = false;
                
            }

            if (key != null)
            {
                key.enabled = false;
            }

            // Leaving resets all interaction state and hides the empty label.
            ActButtonOpen(false);
            open = false;
            stay = false;
            empty.enabled = false;

        }
    }

    private void ActButtonOpen(bool isAct)
    {
        btn_openBox.interactable = isAct;
        btn_openBox.enabled = isAct;
        btn_openBox.GetComponent<Image>().enabled = isAct;
        btn_openBox.GetComponentInChildren<Text>().enabled = isAct;
        // withKey is the key icon shown next to the button.
        withKey.enabled = isAct;

        // Clicking only sets open. A gift's OnTriggerStay then starts BoxAnimation while the
        // player stays inside. The shared button keeps only the latest crate's listener.
        btn_openBox.onClick.RemoveAllListeners();
        btn_openBox.onClick.AddListener(() => {

            open = true;
            // The camera zoom toward the crate starts on the same click that sets open.
            StartCoroutine(GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>()
                .BoxZoomCamera(transform.position));



        });
    }

    /// <summary>
    /// Runs the opening sequence and pays rewards: regItem goes only to food, valor to keys, cash
    /// and cubeballs. boxturn 0 spends one key, plays the crate's Animation and after 1.2 s pays
    /// each child gift whose own boxturn is 0. Any other boxturn pays every gift-tagged child still
    /// attached, without spending a key. Each matching child is paid with the valor and regItem
    /// passed in, not with its own values.
    /// </summary>
    public IEnumerator BoxAnimation(string tag, int regItem, int valor, int boxturn)
    {
        // Until this delay ends, open and stay stay set, so the other gift in the crate can still
        // see them in its own trigger callback.
        yield return new WaitForSeconds(0.1f);
        ActButtonOpen(false);
        stay = false;
        open = false;

        // Turning off the crate's trigger stops OnTriggerStay from offering the button again.
        GetComponent<BoxCollider>().enabled = false;


        if (boxturn == 0)
        {

            // Only the boxturn 0 pass decrements cantKey, so each crate costs one key.
            mc.cantKey--;
            GetComponent<Animation>().Play();
            yield return new WaitForSeconds(1.2f);

            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).tag == "GiftKey" && transform.GetChild(i).GetComponent<Gift>().boxturn == 0)
                {
                    StartCoroutine(mc.ItemKey(valor));
                }

                if (transform.GetChild(i).tag == "GiftCash" && transform.GetChild(i).GetComponent<Gift>().boxturn == 0)
                {
                    StartCoroutine(mc.ItemCash(valor));
                }

                if (transform.GetChild(i).tag == "GiftPokeball" && transform.GetChild(i).GetComponent<Gift>().boxturn == 0)
                {
                    StartCoroutine(mc.ItemCubeballs(valor));
                }

                

                if (transform.GetChild(i).tag == "GiftFood" && transform.GetChild(i).GetComponent<Gift>().boxturn == 0)
                {
                    StartCoroutine(mc.ItemFood(regItem));
                }
            }


        }

        else
        {
            // Pays every gift-tagged child whatever its boxturn; the calling gift is still a child
            // here, because it is destroyed only 0.5 s after this pass starts.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).tag == "GiftKey") 
                {
                    StartCoroutine(mc.ItemKey(valor));
                }

                if (transform.GetChild(i).tag == "GiftCash")
                {
                    StartCoroutine(mc.ItemCash(valor));
                }

                if (transform.GetChild(i).tag == "GiftPokeball")
                {
                    StartCoroutine(mc.ItemCubeballs(valor));
                }



                if (transform.GetChild(i).tag == "GiftFood")
                {
                    StartCoroutine(mc.ItemFood(regItem));
                }
            }

        }
        yield return 0;
    }

    /// <summary>
    /// Shows the shared empty label for three seconds; OnTriggerExit can hide it sooner.
    /// </summary>
    private IEnumerator EmptyText()
    {
        empty.enabled = true;
        yield return new WaitForSeconds(3f);
        empty.enabled = false;
    }
}
