using UnityEngine;

/// <summary>
/// Destroys its own object 4 seconds after it starts.
/// </summary>
public class EffectCubemon : MonoBehaviour
{

    private float t;
    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        if (t >= 4)
        {
            Destroy(gameObject);
        }
    }
}
