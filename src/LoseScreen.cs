/*
 * Defeat window: Show opens it and sets the skull sprite, its scale and the message for the cause
 * of death. The buttons reload the MainMenu scene, and Restart also chooses which menu appears
 * first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoseScreen : BaseInGameScreen
{
	[SerializeField]
	private tk2dSprite _skull;

	[SerializeField]
	private tk2dTextMesh _DieFromText;

	[SerializeField]
	private Animation _screenAnim;

	protected Animation _showAnim
	{
		get
		{
			return _screenAnim;
		}
	}

	protected override void ShowAnim()
	{
		_showAnim.Play();
	}

	public override void Open()
	{
		base.gameObject.SetActive(true);
		UIManager.Instance.CurrentOpenedWindow = this;
		ShowAnim();
	}

	public void Show(DieFrom dieFrom)
	{
		Open();
		// A cause other than HealsEnd or Trindun leaves the sprite and text as they were last set.
		switch (dieFrom)
		{
		case DieFrom.HealsEnd:
			_skull.SetSprite("ExitGame");
			_skull.scale = new Vector3(0.66f, 0.66f, 1f);
			_DieFromText.text = PlayerData.Instance.GetLocalization("146");
			break;
		case DieFrom.Trindun:
			_skull.SetSprite("trundoon");
			_skull.scale = new Vector3(2.02f, 1.56f, 1f);
			_DieFromText.text = PlayerData.Instance.GetLocalization("145");
			break;
		}
	}

	public void Restart()
	{
		SoundManager.PlaySFX("ButtonClick");
		// Replay is chosen unless the coins tutorial has not been shown and the player has died
		// before; in that case the main menu opens instead.
		if (!PlayerData.Instance.IsCoinsTutorialShowed && PlayerData.Instance.DeathCount > 0)
		{
			PlayerData.Instance.CurrenFirstMainMenu = FirstLoadMenu.MainMenu;
		}
		else
		{
			PlayerData.Instance.CurrenFirstMainMenu = FirstLoadMenu.Replay;
		}
		SceneManager.LoadScene("MainMenu");
	}

	public void MainMenu()
	{
		SoundManager.PlaySFX("ButtonClick");
		SceneManager.LoadScene("MainMenu");
	}

	public void Next()
	{
	}

	public override void Close()
	{
		MainMenu();
	}
}
