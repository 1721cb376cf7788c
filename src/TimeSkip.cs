/*
 * UI entry for a time-skip item that shows a localized title and a price, and sells the two timed
 * fast-travel slots through a popup. Init must run first: it sets the grey lock colour and the
 * texts from addTime and Cost. Unlock pauses the UI and builds a notification window whose OK
 * callback spends coins at the PricesModel price for currentTimeFasetTravel. On success it marks
 * the slot bought in PlayerData and switches the open and close objects. On failure it opens the
 * coin shop, hooks Unlock to the shop's close event and hides this object.
 */
using UnityEngine;
using DG.Tweening;

public class TimeSkip : MonoBehaviour {

	[SerializeField] tk2dTextMesh Title;

	[SerializeField] tk2dSprite Sprite;
	[SerializeField] tk2dTextMesh Price;
	/// <summary>
	/// Set only in Init; before that it holds the default all-zero Color, so SetSpriteLockColor
	/// should run after Init.
	/// </summary>
	Color lockColor;

	public tk2dButton Button;

	public GameObject open;
	public GameObject close;

	public tk2dTextMesh closeText;


	/// <summary>
	/// Only displayed in Price; the coins actually spent in Unlock come from PricesModel, not from
	/// this field.
	/// </summary>
	public int Cost;

	/// <summary>
	/// Fills the format placeholder of localized strings "562" and "564".
	/// </summary>
	public int addTime;

	public GameController gameController;

	public GameObject unlockBtn;

	/// <summary>
	/// Chooses the branch of Unlock, the PlayerData slot index and the price looked up in
	/// PricesModel.
	/// </summary>
	public FastTravel currentTimeFasetTravel;





	public void SetSpriteLockColor()
	{
		Sprite.color = lockColor;
	}


	public void Init()
	{

		Debug.Log("ASSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSS");

		lockColor = Color.grey;
		// string.Format puts addTime into the localized text; with addTime 30, a placeholder {0}
		// becomes "30".
		Title.text = string.Format(PlayerData.Instance.GetLocalization("562"), addTime);
		Price.text = Cost.ToString();
	}

	void Unlock()
	{
		switch (currentTimeFasetTravel)
		{
			case FastTravel.TimeFirstFastTravel:
				Debug.Log("FAST TRAVEL IS UNLOCK/ gREEEEEEEAT");
				UIManager.Instance.Pause();

				// The first callback runs on close and only unpauses and clears the opened window;
				// the second runs on OK and does the purchase.
				gameController.notificationController.CreateNotificationWindow(
						() =>
						{
							Debug.Log("CLOSE!");
							UIManager.Instance.CurrentOpenedWindow = null;
							UIManager.Instance.UnPause();
						},
						() =>
						{
							Debug.Log("OK");
							// The float price is cast to int, which drops any fraction before
							// UseCoins decides whether the coins are enough.
							if (PlayerData.Instance.UseCoins((int)PricesModel.Instance.GetFasetTravelPrice(currentTimeFasetTravel)))
							{

								// Index 0 of TimeFastTravels is the first slot; the second branch
								// uses index 1.
								PlayerData.TimeFastTravels[0] = true;
								UIManager.Instance.UnPause();
								UIManager.Instance.CurrentOpenedWindow = null;
								// These four lines swap the entry to its unlocked look and make
								// the button clickable again.
								open.SetActive(true);
								close.SetActive(false);
								Sprite.color = Color.white;
								Button.enabled = true;

								PlayerData.TimeFirstFastTravelIsUnlockBought = true;
								PlayerData.TimeFirstFastTravelIsUnlock = true;
							}
							else
							{
								// Opens the shop on the coins tab and subscribes Unlock to its
								// close event, so the popup is built again once the shop closes;
								// this object is hidden meanwhile.
								UIManager.Instance.Shop.gameObject.SetActive(true);
								UIManager.Instance.Shop.ChangeMenuToCoins();
								UIManager.Instance.Shop.OnCloseShop += Unlock;
								gameObject.SetActive(false);
								Debug.Log("Not Enought Money");
							}
						},

						null)
						.SetParent(GameObject.FindWithTag("UiMiddleCenter").transform)

						.SetAllDefault(string.Empty, string.Format(PlayerData.Instance.GetLocalization("564"), addTime), "Inform2", Vector3.one, true)
						.SetTitle(string.Format(PlayerData.Instance.GetLocalization("563")), new Vector3(0, 2.89f, -0.0009999275f), new Vector3(0.5f, 0.5f, 1), TextAnchor.MiddleCenter)
						.SetImage(new Vector3(0, 0.74f, -0.01f), Vector3.one * 1.5f, Color.white, "horoshuechasiki", "BoostersV2Collection")
						.SetBackground(new Vector3(0f, 0.4f, 0f), new Vector3(1.3f, 1.14f, 1), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
						.SetBackgroundLayer(21)
						.SetOkButton(new Vector3(5.6f, -3.7f, -0.001f), new Vector3(1.55f, 1.5f, 1), new Vector3(4.5f, 1.2f, 1), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection")
						.SetOKText(PlayerData.Instance.GetLocalization("120"), new Vector3(3, -3.7f, -0.1f), true, TextAnchor.MiddleRight)

						.SetCoinSprite(new Vector3(-1.2f, 0, -0.02f))
						.SetPrice(PricesModel.Instance.GetFasetTravelPrice(currentTimeFasetTravel).ToString(), new Vector3(-0.8f, 0, -0.02f), TextAnchor.MiddleLeft, false)
						.SetCloseButton()
						.SetWindow(new Vector3(0, 0, -3), new Vector3(1.5f, 1.5f, 1.5f));
				// Runs right after the popup is built, before the player presses anything, so it
				// does not wait for the purchase result.
				gameController.SaveTimeSkip();

			break;
			// Same flow as the first slot, but it writes index 1 and the second-slot flags.
			case FastTravel.TimeSecondFastTravel:
				Debug.Log("FAST TRAVEL IS UNLOCK/ gREEEEEEEAT");
				UIManager.Instance.Pause();

				gameController.notificationController.CreateNotificationWindow(
						() =>
						{
							Debug.Log("CLOSE!");
							UIManager.Instance.UnPause();
							UIManager.Instance.CurrentOpenedWindow = null;
						},
						() =>
						{
							Debug.Log("OK");
							if (PlayerData.Instance.UseCoins((int)PricesModel.Instance.GetFasetTravelPrice(currentTimeFasetTravel)))
							{

								PlayerData.TimeFastTravels[1] = true;
								UIManager.Instance.UnPause();
								UIManager.Instance.CurrentOpenedWindow = null;
								open.SetActive(true);
								close.SetActive(false);
								Sprite.color = Color.white;
								Button.enabled = true;

								PlayerData.TimeSecondFastTravelIsUnlockBought = true;
								PlayerData.TimeSecondFastTravelIsUnlock = true;
							}
							else
							{
								UIManager.Instance.Shop.gameObject.SetActive(true);
								UIManager.Instance.Shop.ChangeMenuToCoins();
								UIManager.Instance.Shop.OnCloseShop += Unlock;
								gameObject.SetActive(false);
								Debug.Log("Not Enought Money");
							}
						},

						null)
						.SetParent(GameObject.FindWithTag("UiMiddleCenter").transform)

						.SetAllDefault(string.Empty, string.Format(PlayerData.Instance.GetLocalization("564"), addTime), "Inform2", Vector3.one, true)
						.SetTitle(string.Format(PlayerData.Instance.GetLocalization("563")), new Vector3(0, 2.89f, -0.0009999275f), new Vector3(0.5f, 0.5f, 1), TextAnchor.MiddleCenter)
						.SetImage(new Vector3(0, 0.74f, -0.01f), Vector3.one * 1.5f, Color.white, "horoshuechasiki", "BoostersV2Collection")
						.SetBackground(new Vector3(0f, 0.4f, 0f), new Vector3(1.3f, 1.14f, 1), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
						.SetBackgroundLayer(21)
						.SetOkButton(new Vector3(5.6f, -3.7f, -0.001f), new Vector3(1.55f, 1.5f, 1), new Vector3(4.5f, 1.2f, 1), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection")
						.SetOKText(PlayerData.Instance.GetLocalization("120"), new Vector3(3, -3.7f, -0.1f), true, TextAnchor.MiddleRight)

						.SetCoinSprite(new Vector3(-1.2f, 0, -0.02f))
						.SetPrice(PricesModel.Instance.GetFasetTravelPrice(currentTimeFasetTravel).ToString(), new Vector3(-0.8f, 0, -0.02f), TextAnchor.MiddleLeft, false)
						.SetCloseButton()
						.SetWindow(new Vector3(0, 0, -3), new Vector3(1.5f, 1.5f, 1.5f));
				gameController.SaveTimeSkip();
			break;
			// Any other FastTravel value leaves the entry unchanged.
			default:
			break;
		}
	}
}
