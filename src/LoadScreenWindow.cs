/*
 * Shows a loading screen with a background sprite and a localized tip, both picked at random and
 * remembered in PlayerData, so repeated Show calls display the same pair until Hide clears them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScreenWindow : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite _backGround;

	[SerializeField]
	private tk2dTextMesh _tips;

	[SerializeField]
	private bool ShowAtStart;

	private tk2dSpriteCollectionData _collData;

	public void Show()
	{
		base.gameObject.SetActive(true);
		if (PlayerData.Instance.LoadingScreenId == -1)
		{
			_collData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(PlayerData.Instance.ReturnCurrentLoadingScreenCollection);
			// Random.Range with ints excludes the upper bound, giving an index from 0 to Count -
			// 1.
			PlayerData.Instance.LoadingScreenId = Random.Range(0, _collData.Count);
		}
		_collData = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(PlayerData.Instance.ReturnCurrentLoadingScreenCollection);
		_backGround.SetSprite(_collData, PlayerData.Instance.LoadingScreenId);
		if (PlayerData.Instance.loadingTipsId == -1)
		{
			PlayerData.Instance.loadingTipsId = Random.Range(0, PlayerData.Instance.tipsId.Length);
		}
		_tips.text = PlayerData.Instance.GetLocalization(PlayerData.Instance.tipsId[PlayerData.Instance.loadingTipsId]);
	}

	private void Start()
	{
		if (ShowAtStart)
		{
			Show();
			// With ShowAtStart the screen appears first and then the CityWorld scene is loaded.
			SceneManager.LoadScene("CityWorld");
		}
	}

	public void Hide()
	{
		PlayerData.Instance.ReturnCurrentLoadingScreenCollection = string.Empty;
		PlayerData.Instance.LoadingScreenId = -1;
		PlayerData.Instance.loadingTipsId = -1;
		base.gameObject.SetActive(false);
	}
}
