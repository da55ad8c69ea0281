/*
 * Holds five parallel arrays, each sized in Start to the length of mc.cubemons so that an index
 * lines up across all of them; mc must be assigned before Start runs.
 */
using UnityEngine;

public class CubemonData : MonoBehaviour {

    public ManagerCity mc;
    public int[] dato1;
    public int[] dato2;
    public int[] dato3;
    public float[] dato4;
    public string[] dato5;

    void Start () {

        dato1 = new int[mc.cubemons.Length];
        dato2 = new int[mc.cubemons.Length];
        dato3 = new int[mc.cubemons.Length];
        dato4 = new float[mc.cubemons.Length];
        dato5 = new string[mc.cubemons.Length];
    }
	
}
