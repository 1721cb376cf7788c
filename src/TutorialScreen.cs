/*
 * Runs a two-stage starter tutorial inside notification windows. ShowTutorial opens a window with
 * the text for the given type and starts the matching coroutine: the tap stage spawns one
 * swordsman and a hand animation, waits until that unit stops reporting alive, then moves to the
 * swipe stage. The swipe stage spawns a tank and three pistol units, and the tank's TutorialEnd
 * callback starts CheckTutorial. CheckTutorial counts the surviving units after a second, clears
 * them, and either repeats the swipe stage or marks the tutorial complete and opens a window whose
 * callbacks call Play. Spawned units are tracked in tutorialUnits so that Clear can destroy their
 * root objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialScreen : MonoBehaviour 
{
    Dictionary<TutorialType,string> tutorialTexts = new Dictionary<TutorialType,string>
    { 
        {TutorialType.Tap,"TAP ON SWORDSMAN\nTO KILL HIM!"},
        {TutorialType.Swipe,"SWIPE TANK ON PISTOLLERS\nTO KILL THEM ALL!"}
    };

    public NotificationWindowController notificationController;
	List<UnitControl> tutorialUnits = new List<UnitControl>();

	GameObject border;
	GameObject tutorialHand;

	public void Show()
	{
	}

	public void HelpWindow()
	{
    }


    public void ShowTutorial(TutorialType tutorialType)
	{
        // tutorialTexts has entries only for Tap and Swipe, so any other type throws
        // KeyNotFoundException here before any coroutine starts.
        notificationController.CreateNotificationWindow(null, null, null).SetBackground().SetLayer("Default").SetTitleAndText("TUTORIAL", tutorialTexts[tutorialType], TextAnchor.MiddleCenter).SetWindow(new Vector3(0f, 0f, -8f)).ShowWindow(true);
            if (tutorialType == TutorialType.Tap)
        {
            StartCoroutine(ShowTapTutorial());
        }
        else
       if (tutorialType == TutorialType.Swipe)
        {
            StartCoroutine(ShowSwipeTutorial());
        }
    }
    
    IEnumerator ShowTapTutorial()
    {
        PlayerData.Instance.TutorialType = TutorialType.Tap;
        var swordsman = Instantiate(Resources.Load("swordsman"), new Vector3(0f, -0.3f, -9f), Quaternion.identity) as GameObject;
        swordsman.transform.parent = notificationController.currentNotificationWindow.transform;
        UnitControl uc = swordsman.transform.GetChild(0).GetComponent<UnitControl>();
        tutorialUnits.Add(uc);

        tutorialHand = Instantiate(Resources.Load("Tutorial/TutorialHand"), new Vector3(0f,0.5f,-9.5f), Quaternion.identity) as GameObject;
        tutorialHand.SetActive(true);
        tutorialHand.GetComponent<Animation>().Play("TutorialTap");

        // Polled once per frame until aliveInTutorial turns false.
        while (uc.aliveInTutorial)
        {
            yield return null;
        }
        // Only the list is cleared here; the swordsman object itself is not destroyed by this
        // coroutine.
        tutorialUnits.Clear();
        yield return new WaitForSeconds(1);
        notificationController.Close();

        ShowTutorial(TutorialType.Swipe);

        StopCoroutine(ShowTapTutorial());
    }

    IEnumerator ShowSwipeTutorial()
    {
        PlayerData.Instance.TutorialType = TutorialType.Swipe;
        var tank = Instantiate(Resources.Load("lightTank"), new Vector3(-3f, 0.5f, -9f), Quaternion.identity) as GameObject;
        LightTank ucTank  = tank.transform.GetChild(0).GetComponent<LightTank>();
        tank.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        ucTank.EnemyType = EnemyType.LightTechnique;
        ucTank.TutorialEnd = CheckTutorialEnd;
        tutorialUnits.Add(ucTank);

        for (int i = 0; i < 3; i++)
        {
            PlayerData.Instance.TutorialType = TutorialType.Swipe;

            // Pistol units line up diagonally: i = 0, 1, 2 gives x = 3, 4, 5 and y = 0.5, 0, -0.5.
            var pist = Instantiate(Resources.Load("pistoler"), new Vector3(3 + i, 0.5f - i * 0.5f, -9f), Quaternion.identity) as GameObject;
            UnitControl ucPist = pist.transform.GetChild(0).GetComponent<UnitControl>();
            // A negative x scale mirrors each pistol unit horizontally.
            pist.transform.localScale = new Vector3(-1f, 1f, 1f);
            tutorialUnits.Add(ucPist);
        }

        // The hand exists only if the tap stage ran earlier; it is reused here with the swipe
        // clip.
        if (tutorialHand != null)
        {
            tutorialHand.SetActive(true);
            tutorialHand.GetComponent<Animation>().Play("TutorialSwipe");
        }

        // A new border is created on each swipe stage; on a retry, Clear has already destroyed the
        // previous one.
        border = Instantiate(Resources.Load("Tutorial/TutorialBorder"),new Vector3(0f,0f,-9f), Quaternion.identity) as GameObject;
        yield return null;
    }

	void CheckTutorialEnd()
	{
		StartCoroutine (CheckTutorial());
	}

	void Clear()
	{
		if (border != null) {
			Destroy (border);
		}
		foreach (var u in tutorialUnits) 
		{
			// Null entries are units already destroyed; the parent is removed because each unit
			// script sits on the first child of its spawned root.
			if(u!=null)
				Destroy (u.transform.parent.gameObject);
		}

        tutorialUnits.Clear();
	}

	IEnumerator CheckTutorial()
	{
		if (tutorialHand != null)
			tutorialHand.SetActive (false);
		yield return new WaitForSeconds(1);
		int unitsLeft = 0;
		foreach (var u in tutorialUnits) 
		{
			if(u!=null)
				unitsLeft++;
		}
		
		// The tank and three pistol units count together: tank plus two pistols alive gives 3,
		// which restarts the stage, while the tank alone gives 1, which completes it.
		if (unitsLeft >= 3)
		{
            Clear();
			ShowTutorial (TutorialType.Swipe);
		}
        else
        {
            Clear();
            PlayerData.Instance.TutorialComplete = true;
            PlayerData.Instance.TutorialType = TutorialType.None;
            notificationController.CreateNotificationWindow(() => { Play(); }, () => { Play(); }, null).SetBackground().SetTitleAndText("TUTORIAL", "CONGRATILATIONS!\nTUTORIAL IS COMPLETE!", TextAnchor.LowerCenter).SetWindow(new Vector3(0f, 0f, -8f)).SetOkButton().ShowWindow(true);
        }

        notificationController.Close();
	}
	
	public void Play()
	{
		gameObject.SetActive(false);
        // Reached from both completion window callbacks; hides this screen and starts unit
        // spawning with 1.0 passed.
        UIManager.Instance.gameController.StartSpawnUnits(1.0f);
		
	}
}
