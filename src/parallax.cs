using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tilting the device shifts the background layers, each by its own SpeedMultiplier, so near
/// layers move more than far ones. The tilt read is capped at MAX_ANGLE; switching the component
/// off (the parallax setting) puts the layers back.
/// </summary>
public class parallax : MonoBehaviour
{
    /// <summary>
    /// The largest tilt, in g along each screen axis, that still moves the layers further.
    /// </summary>
    public float MAX_ANGLE = 0.5f;

    /// <summary>
    /// How quickly the layers follow the tilt; higher is snappier.
    /// </summary>
    public float smoothing = 4f;

    public List<ParalaxCountainer> countainers = new List<ParalaxCountainer>();

    private readonly List<Vector3> _startPositions = new List<Vector3>();

    private void Awake()
    {
        foreach (ParalaxCountainer item in countainers)
        {
            _startPositions.Add(item.Countainer.transform.localPosition);
        }
    }

    private void Update()
    {
        Vector3 tilt = Input.acceleration;
        float x = Mathf.Clamp(tilt.x, -MAX_ANGLE, MAX_ANGLE);
        float y = Mathf.Clamp(tilt.y, -MAX_ANGLE, MAX_ANGLE);
        float step = Mathf.Clamp01(smoothing * Time.deltaTime);
        for (int i = 0; i < countainers.Count; i++)
        {
            Transform layer = countainers[i].Countainer.transform;
            Vector3 target = _startPositions[i] + new Vector3(x, y, 0f) * countainers[i].SpeedMultiplier;
            layer.localPosition = Vector3.Lerp(layer.localPosition, target, step);
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < countainers.Count && i < _startPositions.Count; i++)
        {
            countainers[i].Countainer.transform.localPosition = _startPositions[i];
        }
    }
}
