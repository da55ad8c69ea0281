/*
 * Carries one public integer, valor, and defines no behavior of its own.
 */
using UnityEngine;

public class Cash : MonoBehaviour
{

    public int valor;

}
