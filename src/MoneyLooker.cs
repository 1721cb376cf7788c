/*
 * Shows the player's coin count in a text mesh, updating it on each coin change while enabled.
 */
using UnityEngine;

public class MoneyLooker : MonoBehaviour {

	public tk2dTextMesh money;

	void OnDisable() {
		PlayerData.Instance.CoinsChanged -= UpdateMoney;
	}

	void OnEnable() {
		PlayerData.Instance.CoinsChanged += UpdateMoney;
		// Refresh now, since changes made while disabled were missed.
		UpdateMoney (PlayerData.Instance.Coins);
	}

	void UpdateMoney(int count) {
		money.text = count.ToString ();
	}
}
