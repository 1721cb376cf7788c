/*
 * Drives one level button in a menu: it shows the level as open or locked, with its earned stars
 * and a booster marker taken from a LevelModel, and starts the level when tapped. SetLevelModel
 * must run first, since it stores the model and the menu controller that PlayLevel and
 * SetModelView read. When a model is replaced with anim on, the level sprite shrinks to zero, and
 * HideComplete then redraws it and grows it back. A first animated model grows in from zero, while
 * a non-animated call redraws at once.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelView : MonoBehaviour 
{
	public tk2dTextMesh levelNumberText;
	public tk2dSprite boosterSprite;
	public Transform levelTransform;
	public GameObject lockIcon;
	public GameObject starsObject;
	public Transform[] stars;

	[SerializeField] private LevelModel _levelModel;
	private MenuController _menuController;
	public GameObject lockObject;
	public bool need = false;
	public bool animplayed = false;

	public void SetLevelModel(LevelModel level, bool anim, MenuController mc)
	{
		lockIcon.SetActive (false);
		// Child index 2 of this object is taken as the lock object, looked up again on every call.
		lockObject = gameObject.transform.GetChild (2).gameObject;
		// Keeps the old model so the check below can tell a first assignment from a replacement
		// after _levelModel is overwritten.
		LevelModel previousModel = _levelModel;
		if (_levelModel != null && anim) {
			AnimateLevelTransform (false, 0.25f, HideComplete);
			AnimateStars (0.5f, _levelModel.StarCount, level.StarCount);
			lockObject.GetComponent<Animation> ().enabled = true;
			lockObject.GetComponent<Animation> ().Play ();
			lockObject.SetActive (false);

		} 

		_levelModel = level;

		if (previousModel == null && anim) {
			SetModelView ();
			AnimateLevelTransform (true, 0.5f);
		}
			
		if (!anim) {
			SetModelView ();
		}
		_menuController = mc;
	}

	public void PlayLevel()
	{
		// Taps on an unassigned or locked level do nothing.
		if((_levelModel == null) || !_levelModel.IsOpen)
			return;

		SoundManager.PlaySFX ("ButtonClick");
		PlayerData.Instance.CurrentLevel = _levelModel;
		PlayerData.Instance.CurrentLevelText = levelNumberText.text;
		// With boosters open, the booster menu is shown first and the energy check below is not
		// reached.
		if (BoostersModel.Instance.BoostersIsOpen) {
			_menuController.NextMenu (MenuType.boosters);
			return;
		}
		// Energy of zero or less opens the energy popup instead of loading the scene.
		if (PlayerData.Instance.Energy > 0) {
			_menuController.SetAntiClickWindow = true;
			SceneManager.LoadScene ("Interim");
		} else {
			_menuController.OpenEnergyPopup ();
		}
	}

	private void HideComplete()
	{
		SetModelView ();
		AnimateLevelTransform (true, 0.25f);
	}

	private void SetModelView()
	{
		if (_levelModel.IsOpen) {
			if (lockIcon.activeSelf) 
				lockIcon.SetActive (false);
			levelTransform.GetComponent<tk2dSprite> ().SetSprite ("level_open");
			SetStars (_levelModel.StarCount);

		} else {
			SetLock ();
		}
		// The booster child follows whether the first star is active in the hierarchy; on a locked
		// level starsObject is hidden, so this is false.
		SetBoosterUnlockStatus (stars [0].gameObject.activeInHierarchy);
	}

	private void SetStars(int count)
	{
		if (!starsObject.activeSelf)
			starsObject.SetActive (true);
		// For example, count 2 with three stars shows stars 0 and 1 and hides star 2; a count
		// above the array length shows all.
		for(int i=0; i<stars.Length; i++)
		{
			if (i < count) {
				stars [i].gameObject.SetActive (true);
			}
			else {
				stars [i].gameObject.SetActive (false);
			}
		}

	}

	private void SetText(int number)
	{
		if (!levelNumberText.gameObject.activeSelf)
			levelNumberText.gameObject.SetActive (true);
		levelNumberText.text = number.ToString ();
	}

	private void SetBoosterIcon(string iconName)
	{
		if (boosterSprite != null) {
			boosterSprite.gameObject.SetActive (true);
			boosterSprite.SetSprite (iconName);
		}
	}

	private void SetBoosterUnlockStatus(bool IsUnlock)
	{
		if (boosterSprite == null)
			return;

		boosterSprite.gameObject.SetActive (true);
		boosterSprite.transform.GetChild (0).gameObject.SetActive (IsUnlock);

	}

	private void ClearBoosterIcon()
	{
		if (boosterSprite != null) {
			boosterSprite.gameObject.SetActive (false);
		}
	}

	private void SetLock()
	{
		levelTransform.GetComponent<tk2dSprite> ().SetSprite ("level_closed");
		starsObject.SetActive (false);
		// With need set, the lock animation component is turned off while the level is locked.
		if (need) {
			lockObject.GetComponent<Animation> ().enabled = false;
		}
		SetBoosterUnlockStatus (false);
	}

	private void AnimateStars(float time, int from, int to)
	{
		
	}

	public void ShowAnimation()
	{
		StartCoroutine (ShowAnimationEnumerator ());
	}

	public IEnumerator LockAnim() {
		lockObject.SetActive (true);
		GameObject back = gameObject.transform.GetChild (1).gameObject;
		// The lock is visible for 0.7 s before both animations play, then it is hidden 1 s later.
		yield return new WaitForSeconds (0.7f);
		back.GetComponent<Animation> ().enabled = true;
		back.GetComponent<Animation> ().Play ();
		lockObject.GetComponent<Animation> ().enabled = true;
		lockObject.GetComponent<Animation> ().Play ();
		yield return new WaitForSeconds (1f);
		lockObject.SetActive (false);
		back.GetComponent<Animation> ().enabled = false;
	}

	private IEnumerator ShowAnimationEnumerator()
	{
		// Shows the locked look for 0.5 s, then swaps to the open sprite; the stars keep whatever
		// active states they already had.
		SetLock ();
		yield return new WaitForSeconds (0.5f);
		levelTransform.GetComponent<tk2dSprite> ().SetSprite ("level_open");
		lockIcon.SetActive (false);
		starsObject.SetActive (true);
		SetBoosterUnlockStatus (stars [0].gameObject.activeInHierarchy);
	}

	private void AnimateLevelTransform(bool show, float time, TweenCallback action = null)
	{
		

		if (show) {
			// Showing starts from zero scale and overshoots past one with OutBack before settling.
			levelTransform.localScale = Vector3.zero;
			Tween t = levelTransform.DOScale (Vector3.one, time)
				.SetEase (Ease.OutBack, 2f)
				.OnComplete (action);
		} else 
		{
			Tween t = levelTransform.DOScale (Vector3.zero, time).OnComplete (action);
		}
	}

}
