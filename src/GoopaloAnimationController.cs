/*
 * Empty MonoBehaviour whose constructor, Start and Update do nothing.
 */
using UnityEngine;

public class GoopaloAnimationController : MonoBehaviour {

	public GoopaloAnimationController() {
	}

	void Start() {
	
	}
	
	void Update() {
	
	}
}
