/*
 * Debug buttons for a running level that change the GameController directly: armor, health and
 * survival wave counters. Open freezes the game by pausing sound and setting Time.timeScale to 0,
 * and Close undoes both, so the two are meant to be used as a pair.
 */
using UnityEngine;

public class CheatsInGame : MonoBehaviour
{
	[SerializeField]
	GameController _gameController;

	[SerializeField]
	GameObject _cheatMenu;

	SurvivalModeController _survivalModeController;
	
	public void AddArmor()
	{
		_gameController.FindArmor(50);
	}
	
	public void AddHeals()
	{
		_gameController.GoopaloCurrentHealth += 5000;  
	}
	
	public void AddSurvivalWave()
	{
		_survivalModeController = _gameController.SurvivalModeController;
		// levelID and CurrentWave move by the same step, and the wave label is rewritten from the
		// new count. Nothing here bounds either value.
		_survivalModeController.levelID++;
		_survivalModeController.CurrentWave++;
		_gameController.WaveCountUi.text = _survivalModeController.CurrentWave.ToString();
	}
	
	public void AddSurvivalWaveX10()
	{
		_survivalModeController = _gameController.SurvivalModeController;
		_survivalModeController.levelID += 10;
		_survivalModeController.CurrentWave += 10;
		_gameController.WaveCountUi.text = _survivalModeController.CurrentWave.ToString();
	}
	
	public void DelSurvivalWave()
	{
		_survivalModeController = _gameController.SurvivalModeController;
		_survivalModeController.levelID--;
		_survivalModeController.CurrentWave--;
		_gameController.WaveCountUi.text = _survivalModeController.CurrentWave.ToString();
	}
	
	public void DelSurvivalWaveX10()
	{
		_survivalModeController = _gameController.SurvivalModeController;
		_survivalModeController.levelID -= 10;
		_survivalModeController.CurrentWave -= 10;
		_gameController.WaveCountUi.text = _survivalModeController.CurrentWave.ToString();
	}

	public void ShowConsole()
	{
		// Looks the Reporter up by tag on each call rather than caching it.
		Reporter report = GameObject.FindWithTag("Reporter").GetComponent<Reporter>();
		report.doShow();
	}

	public void Close()
	{
		_cheatMenu.SetActive(false);
		
		SoundManager.UnPause();
		
		Time.timeScale = 1;
	}

	public void Open()
	{
		_cheatMenu.SetActive(true);

		SoundManager.Pause();

		Time.timeScale = 0;
	}
}
