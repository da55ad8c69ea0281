/*
 * Carries one public integer, valor, and has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ButtonBuy : MonoBehaviour {

    public int valor;

}
