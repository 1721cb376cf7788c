/*
 * On enable, narrows this object's x scale to 90% once for aspect ratios between 1.40 and 1.65;
 * other ratios are checked again on each enable.
 */
using UnityEngine;

public class ShopRescale : MonoBehaviour {

    private bool _done;
    private void OnEnable()
    {
        if(_done) return;

        var aspect = (float) Screen.width/Screen.height;
        if (aspect > 1.40f && aspect < 1.65f)
        {
            transform.localScale = new Vector3(transform.localScale.x*0.90f, transform.localScale.y,transform.localScale.z);
            _done = true;
        }
    }
}
