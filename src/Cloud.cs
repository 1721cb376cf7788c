/*
 * Drifts a cloud sideways each frame and wraps it to the opposite edge once its local x passes 18
 * or -18; Freez pauses the motion and UnFreez resumes it.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float cloudSpeed;
    private bool isFreez = false;

    void Update()
    {
        if (cloudSpeed != 0 && !isFreez)
        {
            transform.Translate(Vector3.right * cloudSpeed * Time.deltaTime);

            if (cloudSpeed > 0)
            {
                // For example, a cloud moving right that reaches x 18.2 reappears at -18, with y
                // and z unchanged.
                if (transform.localPosition.x > 18.0f)
                {
                    transform.localPosition = new Vector3(-18.0f, transform.localPosition.y, transform.localPosition.z);
                }
            }
            else if (cloudSpeed < 0)
            {
                if (transform.localPosition.x < -18.0f)
                {
                    transform.localPosition = new Vector3(18.0f, transform.localPosition.y, transform.localPosition.z);
                }
            }
        }
    }

    public void Freez()
    {
        isFreez = true;
    }

    public void UnFreez()
    {
        isFreez = false;
    }
}
