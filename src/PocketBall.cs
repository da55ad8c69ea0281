/*
 * Drives one thrown ball through a catch attempt. Update reads a touch swipe or the Jump button
 * and sets directionChosen. FixedUpdate turns that flag into a single physics impulse and uses up
 * one ball of type numReg from managerCity.cantPokeball. OnTriggerEnter either returns the ball to
 * its holding point on the ground or, on an enemy hit, starts the Catched coroutine. Catched
 * switches Update into its scripted-motion branch through prueba, plays timed effects, rolls the
 * catch chance, and hands control back to ManagerCatch or ManagerCity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PocketBall : MonoBehaviour {

    /// <summary>
    /// Found again by tag in Catched just before its color is set: red on a catch, white on an
    /// escape.
    /// </summary>
    [SerializeField] private MeshRenderer btnPokeball;

    /// <summary>
    /// Seconds the current touch has lasted. It is reset on TouchPhase.Began and grows in Update
    /// only while inTimeTouch is true.
    /// </summary>
    float timeTouch;
    /// <summary>
    /// Set by a valid swipe or by Jump, and consumed by the next FixedUpdate, so each set produces
    /// exactly one impulse.
    /// </summary>
    public bool directionChosen;
    bool inTimeTouch;
    public bool ready;
    /// <summary>
    /// While true, Update spins the ball every frame; it is cleared when the ball hits the ground
    /// or the enemy.
    /// </summary>
    bool rotateNow;
    bool inAnim;

    public GameObject particle;
    public GameObject particle1;
    public GameObject particle2;
    public GameObject cloud;
    public GameObject star;
    public GameObject efect;

    Rigidbody rb;
    public Transform pokeballPos;
    GameObject finalPosCubeball;
    public Transform enemy;
    Vector2 startPos;
    Vector2 direction;
    public Vector3 pokePos;
    private ManagerCity managerCity;
    public ManagerCatch managerCatch;
    backgroundCamera bc;

    public int maxRandomCatch;
    public string animCatch;
    public string animCatchYes;
    public string animOpen;
    public int numReg;
    Color currentColor;

    public moveCamera mCamera;
    /// <summary>
    /// Speed in units per second for the MoveTowards approach to finalPosCubeball while
    /// managerCatch.cameraApproach is set.
    /// </summary>
    private float smoothFactor = 1f;

    private bool barra;
    public bool pulsado;
    /// <summary>
    /// When true, touch input is ignored and Update runs the scripted glide instead. Only Catched
    /// sets it, so it stays on for the rest of this object's life.
    /// </summary>
    public bool prueba;
    /// <summary>
    /// Set once the glide toward posInstance has come within 0.05 units, which stops that movement.
    /// </summary>
    public bool llegoPtoSup;
    public bool llegoPtoCentro;
    public bool comeBackCenter;

    Vector3 posEnemy;
    /// <summary>
    /// Side point the ball glides to after hitting the enemy, taken from posDerecha or posIzquierda
    /// according to the sign of the hit x.
    /// </summary>
    public Vector3 posInstance;
    Vector3 target;

    Ads ads;

    /// <summary>
    /// Indexed by numReg, so it needs at least numReg+1 entries.
    /// </summary>
    public Material[] materialRay;

    // Use this for initialization
    void Start () {

        finalPosCubeball = GameObject.FindGameObjectWithTag("FinalPosCubeball");
        comeBackCenter = false;
        prueba = false;

        llegoPtoSup = false;
        llegoPtoCentro = false;

        mCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<moveCamera>();
        managerCatch = GameObject.FindGameObjectWithTag("CodeMaster").GetComponent<ManagerCatch>();
        rb = GetComponent<Rigidbody>();
        // The ball waits at pokeballPos without falling until FixedUpdate launches it.
        rb.useGravity = false;
        directionChosen = false;
        managerCity = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
        bc = GameObject.FindGameObjectWithTag("Background").GetComponent<backgroundCamera>();
        inTimeTouch = false;
        ready = false;
        inAnim = false;

        pokeballPos = GameObject.FindGameObjectWithTag("PokeballPos").GetComponent<Transform>();
        enemy = GameObject.FindGameObjectWithTag("EnemyCollider").GetComponent<Transform>();

        pulsado = false;
        // The blocking panel starts hidden; it is shown for the length of every throw.
        managerCatch.panelDontTouch.SetActive(false);

        // Snaps to the holding point, the same pose the ground trigger restores after a miss.
        transform.position = pokeballPos.position;
        transform.rotation = pokeballPos.rotation;

        ads = GameObject.FindGameObjectWithTag("Ads").GetComponent<Ads>();
	}

    void Update()
    {
        if (!prueba)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                switch (touch.phase)
                {

                    case TouchPhase.Began:
                        directionChosen = false;
                        startPos = touch.position;
                        direction = Vector2.zero;
                        timeTouch = 0;
                        inTimeTouch = true;
                        break;

                    case TouchPhase.Moved:
                        // Measured from where the touch began, not from the last frame. For
                        // example, start (300,100) and current (400,350) give (100,250).
                        direction = touch.position - startPos;
                        break;

                    case TouchPhase.Ended:
                        // The swipe must move at least 200 pixels upward, and timeTouch must reach
                        // 0.2 seconds. timeTouch only grows while inTimeTouch is set. No swipe throws
                        // while a ball is in flight.
                        if (timeTouch >= 0.2f && direction.y >= 200 && !pulsado)
                        {
                            inTimeTouch = false;
                            directionChosen = true;
                            ready = false;
                            managerCatch.panelDontTouch.SetActive(true);
                        }
                        break;
                }
            }
        }
        else
        {
            if (!llegoPtoSup)
            {
                // Lerp with a factor of deltaTime*5 covers a fixed fraction of the remaining gap
                // each frame, so the ball slows as it nears the point and the 0.05 threshold ends
                // the motion.
                transform.position = Vector3.Lerp(transform.position, posInstance, Time.deltaTime * 5);
                if ((transform.position - posInstance).magnitude < 0.05f)
                {
                    llegoPtoSup = true;
                }
            }
            // comeBackCenter is raised by Catched only after the side glide has had about 2.5
            // seconds.
            if(comeBackCenter && !llegoPtoCentro)
            {
                transform.position = Vector3.Lerp(transform.position, managerCatch.posCentro.position, Time.deltaTime * 8);
                transform.rotation = Quaternion.Lerp(transform.rotation, managerCatch.posCentro.transform.rotation, Time.time * 8);
                if ((transform.position - managerCatch.posCentro.position).magnitude < 0.06f)
                {
                    llegoPtoCentro = true;
                }
            }
            
        }

        // pulsado blocks repeated throws until it is cleared on landing or after a failed last
        // ball. barra selects the random-lift impulse.
        if (Input.GetButtonDown("Jump"))
        {
            if (!pulsado)
            {
                barra = true;
                directionChosen = true;
                pulsado = true;
                managerCatch.panelDontTouch.SetActive(true);
            }
        }

        // Placed after the switch so that a touch that begins this frame already counts the time
        // of this frame.
        if (inTimeTouch)
        {
            timeTouch += Time.deltaTime;
        }

        if (rotateNow)
        {
            gameObject.transform.Rotate(Vector3.right * Random.Range(0f, 15f));
            // Yaw follows the horizontal swipe. A swipe of 100 pixels to the right adds 3 degrees
            // per frame.
            gameObject.transform.Rotate(Vector3.up * direction.x * 0.03f);
        }

        // Raised by Catched after the catch animation, pulling the ball toward finalPosCubeball at
        // one unit per second.
        if (managerCatch.cameraApproach)
        {
            float step = smoothFactor * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, finalPosCubeball.transform.position, step);
        }
        
    }

    /// <summary>
    /// Forces are applied here, in the physics step, rather than in Update.
    /// </summary>
    void FixedUpdate()
    {
        

        if (directionChosen)
        {
            //Lanzamiento de la pokeball
            rb.useGravity = true;
            rb.isKinematic = false;
            if (barra)
            {
                // With the Jump button the lift is random between 12 and 18 instead of coming from
                // the swipe. Sideways force still uses whatever direction.x is left from the last
                // touch, which is zero if there was none.
                rb.AddRelativeForce(direction.x * 0.01f, Random.Range(12f, 18f), 8, ForceMode.Impulse);
            }
            else
            {
                // The swipe scales into the impulse. A drag of (100,250) gives (1, 7.5, 8) in the
                // ball's local axes. The 200-pixel minimum means the lift is never below 6.
                rb.AddRelativeForce(direction.x * 0.01f, direction.y * 0.03f, 8, ForceMode.Impulse);
            }
            directionChosen = false;
            pulsado = true;
            rotateNow = true;
            // Every launch costs one ball of the current type, whichever input started it.
            managerCity.cantPokeball[numReg]--;
        }
    }

    void OnTriggerEnter(Collider col)
    {     
        // Si toca el suelo
        if (col.gameObject.CompareTag("Ground"))
        {
            // With no balls left of this type the object is destroyed. Unity delays the
            // destruction to the end of the frame, so the reset below still runs first.
            if (managerCity.cantPokeball[numReg] <= 0)
            {
                Destroy(this.gameObject);
                managerCatch.CheckCubeballsAcount();
                barra = false;
            }
            // Clearing pulsado re-enables throwing. The rest restores the waiting state used
            // before launch.
            pulsado = false;
            barra = false;
            rb.useGravity = false;
            rb.isKinematic = true;
            rotateNow = false;
            transform.position = pokeballPos.position;
            transform.rotation = pokeballPos.rotation;
            managerCatch.panelDontTouch.SetActive(false);
        }

        // Si choca con el enemigo
        if (col.gameObject.CompareTag("EnemyColliderCatch"))
        {
            barra = false;
            pokePos = this.gameObject.transform.position;
            // Kinematic with no gravity freezes the ball where it hit, so Catched can move it only
            // by setting transform.
            rb.useGravity = false;
            rb.isKinematic = true;
            rotateNow = false;
            gameObject.transform.rotation = pokeballPos.rotation;
            posEnemy = col.transform.position;        
            col.GetComponentInParent<Pixelmon>().Destroy();
            // The sphere becomes a solid collider for the physics drop that Catched allows later.
            GetComponent<SphereCollider>().isTrigger = false;
            target = col.transform.position;

            // A hit at positive world x glides to the right point, otherwise to the left.
            if(transform.position.x > 0)
            {
                posInstance = managerCatch.posDerecha.transform.position;
            }
            else
            {
                posInstance = managerCatch.posIzquierda.transform.position;
            }

            StartCoroutine(Catched());            
        }
    }

    IEnumerator Catched()
    {
        prueba = true;
        mCamera.touched = true;

        // currentColorRay keeps the opaque type color for the ray. currentColor is then made
        // nearly transparent for the two burst effects, until the next ChangeColorEfect resets
        // alpha to 1.
        ChangeColorEfect(numReg);
        Color currentColorRay = currentColor;
        currentColor.a = 0.02f;

        yield return new WaitForSeconds(0.1f);

        // Faces the enemy and then turns half a revolution, so the ball ends up facing away from
        // it.
        transform.LookAt(posEnemy);
        transform.Rotate(0, 180f, 0);
        yield return new WaitForSeconds(0.3f);
        GetComponent<Animation>().Play(animOpen);

        // Ray effect spawned at the glide point and aimed at the enemy, tinted and textured by
        // ball type. The three effects are timed to die after 1.5, 1.4 and 0.8 seconds.
        GameObject efecto = Instantiate(particle, posInstance, particle.transform.rotation);
        efecto.GetComponent<ParticleSystem>().startColor = currentColorRay;
        efecto.GetComponent<ParticleSystem>().GetComponent<Renderer>().material = materialRay[numReg];
        efecto.transform.LookAt(posEnemy);
        Destroy(efecto, 1.5f);


        // Efecto que sale cuando se abre la pokeball
        GameObject efecto1 = Instantiate(particle1, gameObject.transform.position, particle.transform.rotation);
        efecto1.GetComponent<ParticleSystem>().startColor = currentColor;
        efecto1.transform.parent = transform;
        Destroy(efecto1, 1.4f);

        // Efecto de patrulla al pasar por la pixelmon
        GameObject efecto2 = Instantiate(particle2, posEnemy, particle.transform.rotation);
        efecto2.GetComponent<ParticleSystem>().startColor = currentColor;
        efecto2.transform.parent = transform;
        Destroy(efecto2, 0.8f);

        yield return new WaitForSeconds(2f);


        yield return new WaitForSeconds(0.1f);
        // About 2.5 seconds after the hit the glide back to posCentro starts, and ManagerCatch is
        // told a catch is in progress.
        comeBackCenter = true;
        managerCatch.catched = true;                
        yield return new WaitForSeconds(1);


        // For 0.8 seconds the ball falls under gravity, then it is frozen again for the catch
        // animation.
        rb.useGravity = true;
        rb.isKinematic = false;

        yield return new WaitForSeconds(0.8f);

        GetComponent<Animation>().Play(animCatchYes);

        rb.useGravity = false;
        rb.isKinematic = true;

        


        yield return new WaitForSeconds(0.2f);
        // Both bursts spawn half a unit toward negative z from the ball and last 3 seconds.
        GameObject efecto3 = Instantiate(cloud, new Vector3 (transform.position.x, transform.position.y, transform.position.z -0.5f), cloud.transform.rotation);
        Destroy(efecto3, 3);

        GameObject efecto4 = Instantiate(star, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.5f), star.transform.rotation);
        Destroy(efecto4, 3);

        yield return new WaitForSeconds(0.5f);
        
        managerCatch.cameraApproach = true;

        yield return new WaitForSeconds(3f);

        // Random.Range with integers excludes the upper bound, so the roll is 0 to 4. With
        // maxRandomCatch 2, rolls 0, 1 and 2 succeed, a 3 in 5 chance. A value of 4 or more always
        // catches, and a negative value never does.
        int catchSucces = Random.Range(0, 5); //Probabilidad de atrapar segun la cubeball

        if (catchSucces <= maxRandomCatch)
        {
            //Indicamos que aparece un pixel
            managerCatch.txt_CubemonEscape.GetComponent<Text>().text = "Perfect !!!  you have a new cubemon";
            managerCity.hunter++;
            managerCatch.txt_CubemonEscape.SetActive(true);
            Debug.Log(managerCity.listCubemonCatched);
            managerCity.Btn_cubemon[managerCity.numberPixel].interactable = true;

            // Frees the spawn point and its creature slot, and lowers the on-screen count, so the
            // city can place another creature.
            managerCity.pointsInUse[managerCity.numberPoint] = false;
            managerCity.pixelInUse[managerCity.numberPoint] = 0;
            managerCity.contPixEnPantalla--;

            btnPokeball = GameObject.FindGameObjectWithTag("BtnCtroPokeball").GetComponent<MeshRenderer>();

            btnPokeball.material.color = new Color(1f, 0f, 0, 1f);

            yield return new WaitForSeconds(3f);
            
            GameObject efectDontCatch = Instantiate(efect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.5f), efect.transform.rotation); 
            efectDontCatch.transform.parent = transform;
            ChangeColorEfect(numReg);
            efectDontCatch.GetComponent<ParticleSystem>().startColor = currentColor;
            foreach(Transform child in efectDontCatch.transform)
                child.GetComponent<ParticleSystem>().startColor = currentColor;

            yield return new WaitForSeconds(3f);

            bc.StopCamera();
            // Keeps the remaining count from showing a negative value.
            if (managerCity.cantPokeball[numReg] <= 0)
            {
                managerCity.cantPokeball[numReg] = 0;
            }
           
            // Switches cameras, scenes and background music from the catch view back to the city
            // view.
            managerCity.mainCameraCatch.enabled = false;
            managerCity.mainCameraCity.enabled = true;

            managerCity.sceneCatch.SetActive(false);
            managerCity.sceneCity.SetActive(true);
            managerCity.audioSource.clip = managerCity.soundBackgroundCity;
            if (managerCity.music)
            {
                managerCity.audioSource.Play();
            }

            managerCatch.panelDontTouch.SetActive(false);
            managerCatch.txt_CubemonEscape.SetActive(false);

            managerCatch.catched = false;
            mCamera.touched = false;

            Destroy(this.gameObject);

            

            // GetInt returns 0 for a missing key, so a creature is added to the caught list, and
            // counted, only when that key is missing or 0.
            if (PlayerPrefs.GetInt("CubemonUnlocked" + managerCity.numberPixel) == 0)
            {
                managerCity.listCubemonCatched.Add(managerCity.numberPixel);
                
                managerCity.cubemonsCatched++;
                managerCity.CubemonData(managerCity.numberPixel);
            }

            ads.Interestitial();
            yield return 0;
        }
        
        else
        {
            managerCatch.txt_CubemonEscape.GetComponent<Text>().text = "I am sorry. It has escaped";
            managerCatch.txt_CubemonEscape.SetActive(true);

            btnPokeball = GameObject.FindGameObjectWithTag("BtnCtroPokeball").GetComponent<MeshRenderer>();

            btnPokeball.material.color = new Color(1f, 1f, 1f, 1f);

            yield return new WaitForSeconds(2f);
            ChangeColorEfect(numReg);
            GameObject efectDontCatch = Instantiate(efect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.5f), efect.transform.rotation);
            efectDontCatch.transform.parent = transform;
            efectDontCatch.GetComponent<ParticleSystem>().startColor = currentColor;
            foreach (Transform child in efectDontCatch.transform)
                child.GetComponent<ParticleSystem>().startColor = currentColor;

            // Hides the ball's meshes while the escape effect plays, without destroying the
            // object.
            MeshRenderer[] mesh = transform.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < mesh.Length; i++)
            {
                mesh[i].enabled = false;
            }

            yield return new WaitForSeconds(2f);

            // With no balls left of this type the ball is removed and ManagerCatch checks the
            // remaining balls. Otherwise ElijoPokeball is called with the same type. Both paths
            // then ask ManagerCatch to spawn a new creature.
            if (managerCity.cantPokeball[numReg] <= 0)
            {
                mCamera.touched = false;
                Destroy(this.gameObject);
                managerCatch.CheckCubeballsAcount();
                managerCatch.InstancioPixelmonNuevo();
                pulsado = false;
            }
            else
            {
                mCamera.touched = false;
                managerCatch.ElijoPokeball(numReg);
                managerCatch.InstancioPixelmonNuevo();
            }


        }


        yield return 0;
    }
    
    /// <summary>
    /// Maps ball types 0 to 3 to a fixed opaque color. Any other value leaves currentColor
    /// unchanged.
    /// </summary>
    public void ChangeColorEfect(int typeCubeball)
    {
        switch(typeCubeball)
        {
            case 0: currentColor = new Color(0.5f, 0.29f, 0.153f, 1f); break;
            case 1: currentColor = new Color(0f, 0.376f, 0.604f, 1f); break;
            case 2: currentColor = new Color(0.267f, 0.773f, 0.141f, 1f); break;
            case 3: currentColor = new Color(0.6f, 0.196f, 1f, 1f); break;
        }
        
    }
}
