/*
 * Lets a UI panel be dragged around the screen by adding each drag event's pointer movement to the
 * panel's anchored position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BagMove : MonoBehaviour,IDragHandler
{
    public Image Bag;
    private RectTransform currentRect;

    public void OnDrag(PointerEventData eventData)
    {
        currentRect.anchoredPosition += eventData.delta;
    }

    void Start()
    {
        // Cached in Start, so OnDrag relies on Start having run and on this object having a
        // RectTransform.
        currentRect = GetComponent<RectTransform>();
    }


}
