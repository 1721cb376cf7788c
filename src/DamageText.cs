/*
 * Drives a pooled damage label: Show places and activates the parent object, sets the text and
 * plays its animation; Hide deactivates the parent and returns this component to poolController.
 */
using UnityEngine;

public class DamageText : MonoBehaviour {
    public PoolController poolController;


    [SerializeField]
    private tk2dTextMesh text;
    [SerializeField]
    private Animation anim;


    public void Show(Vector3 spawnPosition, string damage)
    {
        transform.parent.transform.position = spawnPosition;
        transform.parent.gameObject.SetActive(true);
        text.text = damage;
        anim.Play();
    }

    public void Hide()
    {
        transform.parent.gameObject.SetActive(false);
        poolController.addToPool(this);
    }
}
