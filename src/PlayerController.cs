/*
 * Drives the player in the city. A joystick moves and turns it, and health drains at a per-second
 * damage rate chosen from speed and water contact. Footstep, running or water loops follow the
 * movement state. Awake replaces the scene's Personaje object with the saved skin; Start then
 * takes that skin's Animator and finds ManagerCity by the Code tag. Update feeds the animator and
 * health bar and applies damage, while FixedUpdate picks velocity and damage. Death comes from
 * health dropping below 1 or from a collision after the Dead trigger, and both run PlayerDeath,
 * which ends in ManagerCity.Death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public ManagerCity mc;

    public int regPersonaje;
    public GameObject[] personajes;
    public GameObject actualSkinPlayer;
    public GameObject skinPlayer;

    public Joystick joy;
    public float velocity;
    public Rigidbody rb;
    public float angularVel = 5;
    public float maxVel;
    public Quaternion actualRot;

    public float Speed_f;
    public Image imageHealth;
    float maxHealth;
    public float curHealth;
    public Animator anim;

    public AudioSource sound;
    public AudioClip camina, corre,agua;
    public AudioClip dead,deadInWater;
    public float pitch_walk;
    public float pitch_run;
    public bool walk, run,waterSound;

    bool isDeath;

    public bool isDown;
    public Vector3 target;
    float damage;


    public bool inWater;




    // Use this for initialization
    void Awake()
    {
        // The old tagged object is removed first, so the new skin is the one carrying the tag.
        actualSkinPlayer = GameObject.FindGameObjectWithTag("Personaje");
        Destroy(actualSkinPlayer);

        // The saved "skin" index must lie within personajes. The skin is placed 1.55 below the
        // player's pivot, parented to it and tagged; Start takes its Animator.
        regPersonaje = PlayerPrefs.GetInt("skin");

        skinPlayer = Instantiate(personajes[regPersonaje],new Vector3(this.transform.position.x,this.transform.position.y-1.55f,this.transform.position.z) , this.transform.rotation);
        skinPlayer.transform.parent = this.transform;
        skinPlayer.gameObject.tag = "Personaje";

    }

    void Start()
    {

        anim = skinPlayer.GetComponent<Animator>();
        rb = gameObject.GetComponent<Rigidbody>();

        mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();

        maxHealth = 100;
        curHealth = maxHealth;
        isDeath = false;
        isDown = false;

    }

    // Update is called once per frame
    void Update()
    {
        anim.SetFloat("Speed_f", velocity);
        anim.SetBool("Death_b", isDeath);

        // The fill is the health fraction: 75 of 100 shows 0.75.
        imageHealth.GetComponent<Image>().fillAmount = (curHealth / maxHealth);

        // Resting sets damage to -1, so health climbs and must be capped here.
        if (curHealth >= maxHealth)
        {
            curHealth = maxHealth;

        }

        // StartCoroutine runs PlayerDeath up to its first wait at once, so isDeath is already true
        // and FixedUpdate stops setting damage. With damage 0, health stays at 1 and this branch
        // does not repeat.
        if (curHealth < 1)
        {
            curHealth =1;
            damage = 0;
            walk = false;
            run = false;
            waterSound = false;
            StartCoroutine(PlayerDeath());
        }
        // damage is per second: running on land loses 1 per second, running in water loses 8, and
        // resting on land gains 1.
        curHealth -= damage*Time.deltaTime;
        
    }

    void FixedUpdate()
    {
        if (!isDeath)
        {

            // Movement needs the city camera to be present and enabled. Otherwise ReseteoJoystic
            // is called on the joystick every physics step.
            if (mc.mainCameraCity && mc.mainCameraCity.enabled)
            {
                // Stick values inside ±0.02 count as no input.
                if (joy.vertical <= -0.02f || joy.vertical >= 0.02)
                {
                    // Above 10 health the player walks or runs. At 10 or less, speed drops to 2.5
                    // and walking damage is halved, to 0.25 on land and 4 in water.
                    if (curHealth > 10)
                    {
                        // A push of at least half the stick is a run: speed 10 on land, but water
                        // caps it at 5 with damage 8.
                        if (Mathf.Abs(joy.vertical) >= 0.5f)
                        {

                            if (inWater)
                            {
                                velocity = 5;
                                damage = 8;
                                // The flags make each clip start only when the movement state
                                // changes, not every physics step. With sound off, they stay
                                // unchanged.
                                if (!waterSound)
                                {
                                    if (mc.sound)
                                    {
                                        sound.Stop();
                                        sound.clip = agua;
                                        sound.pitch = 1.4f;
                                        sound.Play();
                                        run = false;
                                        walk = false;
                                        waterSound = true;
                                    }
                                }
                            }
                            else
                            {
                                velocity = 10;
                                damage = 1;
                                if (!run)
                                {
                                    if (mc.sound)
                                    {
                                        sound.clip = corre;
                                        sound.pitch = pitch_run;
                                        sound.Play();
                                        run = true;
                                        walk = false;
                                        waterSound = false;
                                    }
                                }
                            }


                        }
                        else
                        {
                            velocity = 5;
                            if (inWater)
                            {
                                damage = 8;
                                if (!waterSound)
                                {
                                    if (mc.sound)
                                    {
                                        sound.Stop();
                                        sound.clip = agua;
                                        sound.pitch = 1.4f;
                                        sound.Play();
                                        run = false;
                                        walk = false;
                                        waterSound = true;
                                    }
                                }
                            }
                            else
                            {
                                damage = 0.5f;
                                if (!walk )
                                {
                                    if (mc.sound)
                                    {
                                        sound.clip = camina;
                                        sound.pitch = pitch_walk;
                                        sound.Play();
                                        walk = true;
                                        run = false;
                                        waterSound = false;
                                    }
                                }
                            }

                        }

                    }
                    else
                    {
                        velocity = 2.5f;

                        if (inWater)
                        {
                            damage = 4;
                            if (!waterSound)
                            {
                                if (mc.sound)
                                {
                                    sound.Stop();
                                    sound.clip = agua;
                                    sound.pitch = 1.4f;
                                    sound.Play();
                                    run = false;
                                    walk = false;
                                    waterSound = true;
                                }
                            }
                        }
                        else
                        {
                            damage = 0.25f;
                            if (!walk )
                            {
                                if (mc.sound)
                                {
                                    sound.clip = camina;
                                    sound.pitch = pitch_walk;
                                    sound.Play();
                                    walk = true;
                                    run = false;
                                    waterSound = false;
                                }
                            }
                        }
                    }




                    // Translate moves along the player's local forward, and negative input backs
                    // up. For example, 0.8 at velocity 10 covers 8 units per second.
                    transform.Translate(Vector3.forward * joy.vertical * velocity * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.zero);
                    sound.Stop();

                    walk = false;
                    run = false;
                    waterSound = false;
                    // While standing still below full health, health regenerates on land; water
                    // holds it steady.
                    if (curHealth < maxHealth)
                    {
                        if (inWater)
                        {
                            damage = 0;
                        }
                        else
                        {
                            damage = -1;
                        }
                        
                        velocity = 0;
                    }
                }


                // Turning is 2 degrees per physics step at full sideways input when slow or still,
                // and 1 degree when running.
                if (Mathf.Abs(joy.vertical) <= 0.5f)
                {
                    transform.localEulerAngles += new Vector3(0, joy.horizontal * 2, 0);
                }
                else
                {
                    transform.localEulerAngles += new Vector3(0, joy.horizontal, 0);
                }

            }
            else
            {
                joy.ReseteoJoystic();
            }
        }


    }




    void OnCollisionEnter(Collision col)
    {
        // Water contact is detected by tag and cleared in OnCollisionExit.
        if(col.gameObject.tag== "Water")
        {
            inWater = true;
        }

        if (col.gameObject != null)
        {
            // After the Dead trigger has set isDown, the next collision of any kind kills the
            // player, unless the death has already started.
            if (isDown && !isDeath)
            {
                StartCoroutine(PlayerDeath());
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // This matches the collider's object name, not its tag.
        if (col.gameObject.name == "Dead")
        {
            isDown = true;
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Water")
        {
            inWater = false;
        }
    }

    public IEnumerator PlayerDeath()
    {
        // isDeath is set before the first wait, so FixedUpdate and OnCollisionEnter stop at once.
        isDeath = true;
        if (inWater)
        {
            sound.clip = deadInWater;
        }
        else
        {
            sound.clip = dead;
        }
        
        sound.pitch = 1;
        sound.loop = false;
        // The death clip starts 0.9 seconds in, and ManagerCity.Death follows 0.1 seconds later.
        yield return new WaitForSeconds(0.9f);
        sound.Play();
        yield return new WaitForSeconds(0.1f);
        mc.Death();
    }

    public IEnumerator BoxZoomCamera(Vector3 posBox)
    {
        // Stores the box position and shows the zoom camera for one second.
        target = posBox;
        mc.zoomCamera.enabled = true;
        yield return new WaitForSeconds(1f);
        mc.zoomCamera.enabled = false;
    }
}
