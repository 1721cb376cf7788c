/*
 * Each frame, copies one of two serialized poses (local position, Euler rotation, scale) onto the
 * target transform. It uses the back pose while the shared static flag is set, and the front pose
 * otherwise.
 */
using UnityEngine;

public class MaceTransformUpdate : MonoBehaviour
{
    [SerializeField]
    private Transform _transform;
    [SerializeField]
    public Position _front;
    [SerializeField]
    public Position _back;

    /// <summary>
    /// Static, so one assignment switches every instance. Each instance picks up the change on its
    /// next Update.
    /// </summary>
    public static bool IsInvert { private get; set; }

    // Update is called once per frame
    void Update()
    {
        if (IsInvert)
        {
            BackUpdate();
        }
        else
        {
            FrontUpdate();
        }
    }

    private void FrontUpdate()
    {
        FrontUpdatePosition();
        FrontUpdateRotation();
        FrontUpdateScale();
    }

    private void BackUpdate()
    {
        BackUpdatePosition();
        BackUpdateRotation();
        BackUpdateScale();
    }

    private void FrontUpdatePosition()
    {
        _transform.localPosition = _front.position;
    }
    private void FrontUpdateRotation()
    {
        // Stored as Euler degrees, so (0, 90, 0) becomes a quarter turn about Y.
        _transform.localRotation = Quaternion.Euler(_front.rotation);
    }
    private void FrontUpdateScale()
    {
        _transform.localScale = _front.scale;
    }
    private void BackUpdatePosition()
    {
        _transform.localPosition = _back.position;
    }
    private void BackUpdateRotation()
    {
        _transform.localRotation = Quaternion.Euler(_back.rotation);
    }
    private void BackUpdateScale()
    {
        _transform.localScale = _back.scale;
    }

    /// <summary>
    /// Serializable so Unity can edit and save each pose in the Inspector. Its values are applied
    /// relative to the parent.
    /// </summary>
    [System.Serializable]
    public class Position
    {
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale;
    }
}
