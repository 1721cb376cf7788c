/*
 * Plays its Animation each time the window is enabled. Exit quits the application, and Close only
 * deactivates the window.
 */
using UnityEngine;

public class ExitWindow : MonoBehaviour 
{
	private Animation _showAnim;

	private void Awake()
	{
		_showAnim = GetComponent<Animation>();
	}

	public void ShowAnim()
	{
		_showAnim.Play();
	}

	private void OnEnable()
	{
		ShowAnim();
	}

	private void Exit()
	{
		Application.Quit();
	}

	private void Close()
	{
		gameObject.SetActive(false);
	}
}
