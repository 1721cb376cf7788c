/*
 * Drives a card that offers a jump to level TravelTolvl for a coin cost. Init must run first: it
 * sets the grey lock colour and fills the title and price texts. Unlock, for the first or second
 * fast-travel slot, pauses the UI and builds a notification window priced from PricesModel.
 * Confirming with enough coins spends them, marks the slot as bought in PlayerData and shows the
 * card as open. Confirming without enough coins opens the coin shop and runs Unlock again when the
 * shop closes.
 */
using System;
using UnityEngine;

public class SkipWaveCard : MonoBehaviour {

    [SerializeField]
    tk2dTextMesh Title;

    [SerializeField]
    tk2dSprite Sprite;

    [SerializeField]
    tk2dTextMesh Price;

    /// <summary>
    /// Stays transparent black until Init sets it to grey, so calling SetSpriteLockColor before
    /// Init turns the sprite transparent.
    /// </summary>
    Color lockColor;

    public tk2dButton Button;

    public GameObject open;
    public GameObject close;
    public tk2dTextMesh closeText;

    public int Cost;
    public int TravelTolvl;
    public GameController gameController;
    public GameObject unlockBtn;
    public FastTravel currentFasetTravel;

    static Action rs;
    static Action rt;

    public void SetSpriteLockColor()
    {
        Sprite.color = lockColor;

    }

    public void Init()
    {
        lockColor = Color.grey;
        // Localization entry "319" is used as a format string, with the target level filled in as
        // {0}.
        Title.text = string.Format(PlayerData.Instance.GetLocalization("319"), TravelTolvl);
        Price.text = Cost.ToString();
    }

    /// <summary>
    /// Any FastTravel value other than the two cases falls through the switch and does nothing.
    /// </summary>
    private void Unlock()
    {
        switch (currentFasetTravel)
        {
            case FastTravel.FirstFastTravel:
                Debug.Log("FAST TRAVEL IS UNLOCK/ gREEEEEEEAT");
				UIManager.Instance.Pause();
				// The first action logs "CLOSE!", clears the current window and unpauses. The
				// second action tries the purchase. The third argument is null.
				gameController.notificationController.CreateNotificationWindow(new Action(
					() =>
					{
						Debug.Log("CLOSE!");
                        UIManager.Instance.CurrentOpenedWindow = null;
                        UIManager.Instance.UnPause();
					}),
					new Action(
					() =>
					{
						Debug.Log("OK");
						// The price is cast to int before it is spent, and UseCoins' bool result
						// picks the branch. On success, FastTravels slot 0 is set and the card
						// switches to open, with a white sprite and an enabled button.
						if (PlayerData.Instance.UseCoins((int)PricesModel.Instance.GetFasetTravelPrice(currentFasetTravel)))
						{
							PlayerData.FastTravels[0] = true;
                            UIManager.Instance.UnPause();
                            UIManager.Instance.CurrentOpenedWindow = null;
							open.SetActive(true);
							close.SetActive(false);
							Sprite.color = Color.white;
							Button.enabled = true;
							PlayerData.SurvivalFirstFastTravelIsUnlockBought = true;
							PlayerData.SurvivalFirstFastTravelIsUnlock = true;
						}
						else
						{
							UIManager.Instance.Shop.gameObject.SetActive(true);
							UIManager.Instance.Shop.ChangeMenuToCoins();
							// Subscribes Unlock to the shop's close event and hides this card, so
							// closing the shop builds the offer window again.
							UIManager.Instance.Shop.OnCloseShop += Unlock;
							gameObject.SetActive(false);
							Debug.Log("Not Enought Money");
						}
					}),
				null).SetParent(GameObject.FindWithTag("UiMiddleCenter").transform)
				.SetAllDefault(string.Format(PlayerData.Instance.GetLocalization("319"), TravelTolvl),
					string.Format(PlayerData.Instance.GetLocalization("559"), SurvivalModeLevels.JumpLvls[0]),
					"Inform2", Vector3.one, true)
					.SetImage(new Vector3(0, 0.74f, -0.01f), Vector3.one * 1.5f, Color.white, "speed_up", "Boosters")
					.SetBackground(new Vector3(0, 0.4f, 0f), new Vector3(1.3f, 1.14f, 1), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
					.SetBackgroundLayer(21)
			.SetOkButton(new Vector3(5.6f, -3.7f, -0.001f), new Vector3(1.55f, 1.5f, 1f), new Vector3(4.5f, 1.2f, 1f), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection")
					.SetOKText(PlayerData.Instance.GetLocalization("120"), new Vector3(3f, -3.7f, -0.1f), true, TextAnchor.MiddleRight)
					.SetCoinSprite(new Vector3(-1.2f, 0, -0.02f))
					.SetPrice(PricesModel.Instance.GetFasetTravelPrice(currentFasetTravel).ToString(), new Vector3(-0.8f, 0f, -0.02f), TextAnchor.MiddleLeft, false)
					.SetCloseButton()
					.SetWindow(new Vector3(0, 0, -3), new Vector3(1.5f, 1.5f, 1.5f));

                // This runs right after the window is built, not inside the OK action, so it does
                // not come after the purchase itself.
                gameController.SaveFastTravel();
                break;

            // Same flow as the first slot, but with FastTravels index 1, JumpLvls[1] and the
            // second-slot PlayerData flags. Its close action unpauses before clearing the current
            // window.
            case FastTravel.SecondFastTravel:
				Debug.Log("FAST TRAVEL IS UNLOCK/ gREEEEEEEAT");
				UIManager.Instance.Pause();
				gameController.notificationController.CreateNotificationWindow(new Action(
					() =>
					{
						Debug.Log("CLOSE!");
                        UIManager.Instance.UnPause();
                        UIManager.Instance.CurrentOpenedWindow = null;
					}),
					new Action(
					() =>
					{
						Debug.Log("OK");
						if (PlayerData.Instance.UseCoins((int)PricesModel.Instance.GetFasetTravelPrice(currentFasetTravel)))
						{
							// Index 1 marks the second slot; PlayerData's second-slot bought and
							// unlock flags are set as well.
							PlayerData.FastTravels[1] = true;
                            UIManager.Instance.UnPause();
                            UIManager.Instance.CurrentOpenedWindow = null;
							open.SetActive(true);
							close.SetActive(false);
							Sprite.color = Color.white;
							Button.enabled = true;
							PlayerData.SurvivalSecondFastTravelIsUnlockBought = true;
							PlayerData.SurvivalSecondFastTravelIsUnlock = true;
						}
						else
						{
							UIManager.Instance.Shop.gameObject.SetActive(true);
							UIManager.Instance.Shop.ChangeMenuToCoins();
							// Same retry as the first slot: closing the shop calls Unlock again
							// for the current slot.
							UIManager.Instance.Shop.OnCloseShop += Unlock;
							gameObject.SetActive(false);
							Debug.Log("Not Enought Money");
						}
					}),null).SetParent(GameObject.FindWithTag("UiMiddleCenter").transform)
					.SetAllDefault(string.Format(PlayerData.Instance.GetLocalization("319"), TravelTolvl),
					string.Format(PlayerData.Instance.GetLocalization("559"), SurvivalModeLevels.JumpLvls[1]),
					"Inform2", Vector3.one, true)
					.SetImage(new Vector3(0, 0.74f, -0.01f), Vector3.one * 1.5f, Color.white, "speed_up", "Boosters")
					.SetBackground(new Vector3(0, 0.4f, 0f), new Vector3(1.3f, 1.14f, 1), Color.white, "BoosterPopupBackground", "BoostersV2Collection")
					.SetBackgroundLayer(21)
					.SetOkButton(new Vector3(5.6f, -3.7f, -0.001f), new Vector3(1.55f, 1.5f, 1f), new Vector3(4.5f, 1.2f, 1f), new Color32(103, 193, 85, 255), "CircleButtonFondLongGray", "MainMenuCollection")
					.SetOKText(PlayerData.Instance.GetLocalization("120"), new Vector3(3f, -3.7f, -0.1f), true, TextAnchor.MiddleRight)
					.SetCoinSprite(new Vector3(-1.2f, 0, -0.02f))
					.SetPrice(PricesModel.Instance.GetFasetTravelPrice(currentFasetTravel).ToString(), new Vector3(-0.8f, 0f, -0.02f), TextAnchor.MiddleLeft, false)
					.SetCloseButton()
					.SetWindow(new Vector3(0, 0, -3), new Vector3(1.5f, 1.5f, 1.5f));

				gameController.SaveFastTravel();
                break;
        }
    }
}
