/*
 * Switches this object to a given layer once a delay has passed, using a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeLayerByTime : MonoBehaviour
{
    public void ChangeLayerAfter(float seconds, int layerId)
    {
        // Calls don't cancel each other, so each pending change applies when its own delay ends.
        StartCoroutine(ChangeLayerByDelay(seconds, layerId));
    }

    private IEnumerator ChangeLayerByDelay(float seconds, int layerId)
    {
        yield return new WaitForSeconds(seconds);
        gameObject.layer = layerId;
    }
}
