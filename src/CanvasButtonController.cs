/*
 * Gives a UI button a press effect: DOTween grows it while a pointer is down and returns it to the
 * scale recorded in Start when the pointer is released.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CanvasButtonController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    Button btn;
    Vector3 savedScale = Vector3.zero;
    float scale = 0.15f;

	// Use this for initialization
	void Start () {
        savedScale = transform.localScale;
        btn = GetComponent<Button>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Buttons that are not interactable skip the grow. DOScale with one float sets every axis
        // to savedScale.x + 0.15, so a saved scale of 1 becomes 1.15.
        if (btn.interactable)
            gameObject.transform.DOScale(savedScale.x + scale, 0.1f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        gameObject.transform.DOScale(savedScale, 0.1f);
    }
}
