/*
 * Controls one creature spawned in the City scene. While the city view is active it counts down a
 * random lifetime; when that runs out, it frees its spawn point in ManagerCity and destroys
 * itself. Standing in its trigger shows the shared catch button and records its numbers in
 * ManagerCity, and a click hands over to ManagerCatch. It also cycles random animations and plays
 * a sound every few seconds. After Destroy() is called, it shrinks into the ball's posInstance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pixelmon : MonoBehaviour
{
    ManagerCity managerCity;
    public int numPixel;
    public int numPoint;
    public float time;
    ManagerCatch managerCatch;
    public Button btn_Catch;
    public bool inFront;
    public AudioSource sound;
    public AudioClip sound_Default;
    public AudioClip sound_CastSpell;
    public bool audioYes;
    public float timeSound;
    public Animator anim;
    public bool animState;
    public string animName;
    float timeAnim;
    float timeMax;
    public bool catched;
    public Vector3 target;

    public string strength, resistance, attack, weight, typeAttack;



    // Use this for initialization
    void Start()
    {
        if (SceneManager.GetActiveScene().name == "City")
        {
            managerCity = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
            managerCatch = GameObject.FindGameObjectWithTag("CodeMaster").GetComponent<ManagerCatch>();
            if (managerCity.sceneCity.activeInHierarchy)
            {
                btn_Catch = GameObject.FindGameObjectWithTag("btn_Catch").GetComponent<Button>();
                // Every creature adds a listener to the same button. ActiveCatchScene checks
                // inFront, so only the one beside the player responds.
                btn_Catch.onClick.AddListener(() => { ActiveCatchScene(); });
            }
        }

        catched = false;
        sound = GetComponent<AudioSource>();
        audioYes = false;

        // The integer overload excludes the maximum, giving a whole number of seconds from 60 to
        // 179.
        time = Random.Range(60, 180);

        anim = gameObject.GetComponent<Animator>();
        animState = false;
        timeAnim = 0;
        animName = "Idle";

        ActButton(false);
        inFront = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "City")
        {
            if (managerCity.sceneCity.activeInHierarchy)
            {
                time -= Time.deltaTime;

                if (time <= 0)
                {
                    // numPoint indexes both slot arrays, so they are cleared together with the
                    // on-screen count.
                    managerCity.pointsInUse[numPoint] = false;
                    managerCity.pixelInUse[numPoint] = 0;
                    managerCity.contPixEnPantalla--;
                    if (inFront)
                    {
                        ActButton(false);
                    }
                    Destroy(gameObject);
                }
            }

            if (!managerCity.sceneCubemon.activeInHierarchy)
            {
                anim.SetBool(animName, animState);

                //Animaciones de pixel
                timeAnim += Time.deltaTime;

                // timeMax starts at 0, so a first animation is picked on the first frame. Later
                // intervals are 1 or 2 seconds.
                if (timeAnim > timeMax)
                {
                    // The previous bool is cleared before Idle picks a new name, leaving at most
                    // one animation bool true.
                    anim.SetBool(animName, false);
                    StartCoroutine(Idle());
                    timeMax = Random.Range(1, 3);
                    timeAnim = 0;
                }
            }






        }

        // timeSound starts at 0, so the first sound plays as soon as sound is on. PlaySound then
        // waits 3 to 5 seconds.
        if (managerCity != null && managerCity.sound)
        {
            //Sonido del pixel
            timeSound -= Time.deltaTime;
            if (timeSound < 0)
            {
                PlaySound(0);
            }
        }

        if (catched)
        {
            // Each frame it shrinks toward zero and drifts toward the ball's posInstance. The body
            // is made kinematic so physics does not fight the movement.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime * 10f);
            target = GameObject.FindGameObjectWithTag("Cubeball").GetComponent<PocketBall>().posInstance;
            GetComponent<Rigidbody>().isKinematic = true;
            transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * 1f);

        }
    }


    public void PlaySound(int clip)
    {
        if (clip == 0)
        {
            sound.clip = sound_Default;
        }

        if (clip == 1)
        {
            sound.clip = sound_CastSpell;
        }

        sound.Play();
        timeSound = Random.Range(3, 6);
    }

    IEnumerator Idle()
    {
        // Values 0 to 5 map one-to-one onto the six animation names.
        int r = Random.Range(0, 6);

        switch (r)
        {
            case 0:
                {
                    animName = "Idle";
                    break;
                }
            case 1:
                {
                    animName = "Cast Spell";
                    break;
                }
            case 2:
                {
                    animName = "Take Damage";
                    break;
                }
            case 3:
                {
                    animName = "Attack01";
                    break;
                }
            case 4:
                {
                    animName = "Attack02";
                    break;
                }
            case 5:
                {
                    animName = "Defend";
                    break;
                }
        }

        animState = true;
        yield return new WaitForSeconds(Random.Range(0.5f, 2.5f));
    }

    void OnTriggerStay(Collider col)
    {
        // The inFront guard makes this act once per entry rather than on every physics step.
        if (col.gameObject.tag == "Player" && inFront == false)
        {
            inFront = true;
            managerCity.numberPixel = numPixel;
            managerCity.numberPoint = numPoint;
            ActButton(true);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            ActButton(false);
            inFront = false;
        }
    }

    /// <summary>
    /// The catch effect starts at 0.7 seconds and the object is removed at 2 seconds, leaving about
    /// 1.3 seconds of shrinking.
    /// </summary>
    public void Destroy()
    {
        StartCoroutine(Delay());

        Destroy(gameObject, 2);
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.7f);
        catched = true;
    }

    public void ActButton(bool isAct)
    {
        // Outside the City scene, or while its view is hidden, the button is left untouched.
        if (SceneManager.GetActiveScene().name == "City")
        {
            if (managerCity.sceneCity.activeInHierarchy)
            {
                btn_Catch.interactable = isAct;
                btn_Catch.GetComponentInParent<Image>().enabled = isAct;
                btn_Catch.GetComponentInChildren<Text>().enabled = isAct;
            }
        }
    }

    public void ActiveCatchScene()
    {
        if (inFront)
        {
            ActButton(false);
            managerCatch.CatchPixel();
            Destroy(gameObject);
        }
    }
}
