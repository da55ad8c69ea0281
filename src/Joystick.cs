using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. horizontal and vertical run from -1 to 1, from where the finger holds the stick
/// relative to its centre and radius; a push past the rim counts as 1.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float horizontal;
    public float vertical;

    public void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        RectTransform rect = GetComponent<RectTransform>();
        Vector2 push = (eventData.position - (Vector2)rect.position) / (rect.sizeDelta.x / 2);
        if (push.magnitude > 1)
        {
            push = push / push.magnitude;
        }

        horizontal = push.x;
        vertical = push.y;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        ReseteoJoystic();
    }

    public void ReseteoJoystic()
    {
        horizontal = 0;
        vertical = 0;
    }
}
