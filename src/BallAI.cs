using UnityEngine;

public class BallAI : UnitControl
{
	protected void initializeBallAI()
	{
		InitializeControl();

	}

	// Use this for initialization
	void Start()
	{
		initializeBallAI();
		// Every listener on the main camera gets "unit_spawn" with "Ball" when this unit starts.
		Camera.main.SendMessage("unit_spawn", "Ball");
	}

	// Update is called once per frame
	void Update()
	{

	}
}
