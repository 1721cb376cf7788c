using DG.Tweening;
using UnityEngine;

/// <summary>
/// Trailer scene: two cubes bounce forever between their start and two units up-left.
/// </summary>
public class Basics : MonoBehaviour {

	public Transform cubeA, cubeB;

	void Start () {
		DOTween.Init (false, true, LogBehaviour.ErrorsOnly);
		
		// SetRelative makes the target an offset from the current position, here moving by (-2, 2,
		// 0) each way.
		cubeA.DOMove (new Vector3 (-2, 2, 0), 1).SetRelative ().SetLoops (-1, LoopType.Yoyo);
		// set relative to current value (has to be a subsequent call after To)
		DOTween.To (()=> cubeB.position, x=> cubeB.position = x, new Vector3 (-2, 2, 0), 1)
			.SetRelative ()
				.SetLoops (-1, LoopType.Yoyo);
	}
}
