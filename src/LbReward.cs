/*
 * Holds one leaderboard place's prize, which is up to three reward kinds, each with an amount, and
 * grants it when claimed. Claim plays two sounds and calls GiveAllRewards, which passes each kind
 * and amount pair through GiveReward's switch to the matching Add method. Coins, energy and
 * lottery go to PlayerData, and the other kinds raise a booster count in BoostersModel. Nothing
 * here marks a reward as claimed, so each call grants the prize again.
 */
using UnityEngine;

public class LbReward
{
	public int place;

	public bool isDailyReward;

	public bool isMounthlyReward;

	public WinTicketType rewardOne;

	public WinTicketType rewardTwo;

	public WinTicketType rewardThree;

	public int oneAmount;

	public int twoAmount;

	public int threeAmount;

	public LbReward(int _place, bool _isDailyReward, bool _isMounthlyReward, WinTicketType _rewardOne, int _oneAmount, WinTicketType _rewardTwo, int _twoAmount, WinTicketType _rewardThree, int _threeAmount)
	{
		place = _place;
		isDailyReward = _isDailyReward;
		isMounthlyReward = _isMounthlyReward;
		rewardOne = _rewardOne;
		rewardTwo = _rewardTwo;
		rewardThree = _rewardThree;
		oneAmount = _oneAmount;
		twoAmount = _twoAmount;
		threeAmount = _threeAmount;
	}

	/// <summary>
	/// Grants the three rewards once for a daily reward and twice otherwise; for example, a
	/// non-daily entry with 100 coins adds 200 coins in total.
	/// </summary>
	public void Claim()
	{
		SoundManager.PlaySFX("ButtonClick");
		SoundManager.PlaySFX("MagicSound");
		GiveAllRewards();
		if (!isDailyReward)
		{
			GiveAllRewards();
		}
	}

	private void GiveAllRewards()
	{
		GiveReward(rewardOne, oneAmount);
		GiveReward(rewardTwo, twoAmount);
		GiveReward(rewardThree, threeAmount);
	}

	/// <summary>
	/// Maps a ticket type to its grant; a type with no case here is skipped and gives nothing.
	/// </summary>
	private void GiveReward(WinTicketType type, int amount)
	{
		switch (type)
		{
		case WinTicketType.coins:
			AddCoins(amount);
			break;
		case WinTicketType.lottery:
			AddLottery(amount);
			break;
		case WinTicketType.Immortal:
			AddGlobe(amount);
			break;
		case WinTicketType.Fury:
			AddFury(amount);
			break;
		case WinTicketType.nuclear:
			AddNuclear(amount);
			break;
		case WinTicketType.freez:
			AddFreez(amount);
			break;
		case WinTicketType.armor:
			AddArmor(amount);
			break;
		case WinTicketType.teleport:
			AddTeleport(amount);
			break;
		case WinTicketType.agro:
			AddAgro(amount);
			break;
		case WinTicketType.BoostersChanceUp:
			AddMagic(amount);
			break;
		case WinTicketType.energy:
			AddEnergy(amount);
			break;
		}
	}

	public void AddCoins(int amount)
	{
		PlayerData.Instance.AddCoins(amount);
	}

	public void AddGlobe(int amount)
	{
		// The int amount is cast to uint before being added to the booster's stored count.
		BoostersModel.Instance.GetBoosterData(Booster.Immortal).CurentBoosterCount += (uint)amount;
	}

	public void AddAgro(int amount)
	{
		BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount += (uint)amount;
	}

	public void AddArmor(int amount)
	{
		BoostersModel.Instance.GetBoosterData(Booster.Armor).CurentBoosterCount += (uint)amount;
	}

	public void AddFury(int amount)
	{
		BoostersModel.Instance.GetBoosterData(Booster.Fury).CurentBoosterCount += (uint)amount;
	}

	public void AddFreez(int amount)
	{
		BoostersModel.Instance.GetBoosterData(Booster.Clock).CurentBoosterCount += (uint)amount;
	}

	public void AddMagic(int amount)
	{
		BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurentBoosterCount += (uint)amount;
	}

	public void AddNuclear(int amount)
	{
		BoostersModel.Instance.GetBoosterData(Booster.Nuclear).CurentBoosterCount += (uint)amount;
	}

	public void AddTeleport(int amount)
	{
		BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount += (uint)amount;
	}

	/// <summary>
	/// Energy goes to PlayerData as energy restores rather than to a booster count.
	/// </summary>
	public void AddEnergy(int amount)
	{
		PlayerData.Instance.AddEnergyRestore(amount);
	}

	public void AddLottery(int amount)
	{
		PlayerData.Instance.AddLottery(amount);
	}
}
