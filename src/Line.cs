/*
 * Holds editable points: Reset clears the transform and seeds two points, BakeTransform converts
 * them with TransformPoint and resets the transform, AddPoint appends one.
 */
using UnityEngine;

public class Line : MonoBehaviour {

    public Vector3[] points;

    public void Reset()
    {
        Debug.Log(transform.position);
        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        Debug.Log(transform.position);

        points = new Vector3[]
        {
            new Vector3(1f, 0f, 0f),
            new Vector3(2f, 0f, 0f),
        };
    }

    public void BakeTransform()
    {
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = transform.TransformPoint(points[i]);
        }

        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Appends a copy of the last point shifted one unit in x, so (2,0,0) gives (3,0,0); an empty
    /// array throws.
    /// </summary>
    public void AddPoint()
    {
        Vector3 last = points[points.Length - 1];
        System.Array.Resize(ref points, points.Length + 1);
        last.x += 1;
        points[points.Length - 1] = last;
    }
}
