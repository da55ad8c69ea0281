/*
 * Attaches a single public integer to a game object for other components to read.
 */
using UnityEngine;

public class PoketballReg : MonoBehaviour
{
    public int pokReg;
}
