/*
 * Orbits the city camera around a target using joystick input. Update turns the joystick into yaw
 * (currentX) and pitch (currentY) and freezes pitch input that would push currentY further past -1
 * or 2. LateUpdate then places and aims the camera, or resets the joystick while ManagerCity's
 * main city camera is disabled.
 */
using UnityEngine;

public class CamaraOrbital : MonoBehaviour
{

    public Joystick camJoy;
    public float distanceZ = 5f;
    public Transform lookAt;
    public float currentX;
    public float currentY;
    private float sensitiveX = 2f;
    private float sensitiveY = 0.1f;
    private ManagerCity mc;

    void Start()
    {
        mc = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerCity>();
    }

    void Update()
    {
        currentX -= camJoy.horizontal * sensitiveX;
        currentY += -camJoy.vertical * sensitiveY;

        if (currentY <= -1)
        {
            if (camJoy.vertical >= 0)
            {
                sensitiveY = 0f;
            }
            else
            {
                sensitiveY = 0.1f;
            }
        }

        else if (currentY >= 2)
        {
            if (camJoy.vertical <= 0)
            {
                sensitiveY = 0f;
            }
            else
            {
                sensitiveY = 0.1f;
            }
        }
    }
    

    void LateUpdate()
    {
        if (mc.mainCameraCity.enabled)
        {
            Vector3 Dir = new Vector3(0, -currentY, -distanceZ);
            Quaternion rotation = Quaternion.Euler(currentY, currentX, 0);
            // With currentX and currentY at 0 and an unrotated target, the camera sits at the
            // target plus (0, 0, -5); currentY both tilts the view by that many degrees and lowers
            // the offset by that many units.
            transform.position = lookAt.position + rotation * lookAt.rotation * Dir;


            transform.LookAt(lookAt);
        }
        else
        {
            camJoy.ReseteoJoystic();
        }



    }
}
