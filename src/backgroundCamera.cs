using UnityEngine;

/// <summary>
/// The phone camera's picture behind the catch scene, shown on this object's own renderer.
/// </summary>
public class backgroundCamera : MonoBehaviour
{
    private WebCamTexture webCam;

    void Awake()
    {
        webCam = new WebCamTexture();
        GetComponent<Renderer>().material.mainTexture = webCam;
    }

    public void PlayCamera()
    {
        webCam.Play();
    }

    public void StopCamera()
    {
        webCam.Stop();
    }
}
