/*
 * Removes anything that enters this trigger or collides with it: an IDestroy on the other object
 * or one of its parents handles the removal, otherwise that GameObject is destroyed.
 */
using UnityEngine;

public class DestroyOnEnter : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        IDestroy destroyableComponent = collision.gameObject.GetComponent<IDestroy>();

        // The parent lookup lets a child collider reach its object's handler.
        if (destroyableComponent == null)
            destroyableComponent = collision.gameObject.GetComponentInParent<IDestroy>();

        if (destroyableComponent != null)
            destroyableComponent.OnDestraction();
        else
            Destroy(collision.gameObject);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        IDestroy destroyableComponent = collision.gameObject.GetComponent<IDestroy>();

        if (destroyableComponent == null)
            destroyableComponent = collision.gameObject.GetComponentInParent<IDestroy>();

        if (destroyableComponent != null)
            destroyableComponent.OnDestraction();
        else
            Destroy(collision.gameObject);
    }
}
