/*
 * Holds one reward, or a pair when isSingleReward is false, and grants it: Claim multiplies each
 * amount by x and routes it by WinTicketType to coins, restore charges or a booster count. A type
 * with no case in the switch grants nothing.
 */
using UnityEngine;

public class Reward
{
	public bool isSingleReward;
	public WinTicketType firstReward, secondReward;
	public int firstAmount, secondAmount;
	/// <summary>
	/// Display label, such as the localized day text built by the daily rewards menu.
	/// </summary>
	public string day;

	//Constructor
	public Reward(bool _isSingleReward, string _day, WinTicketType _firstReward , int _firstAmount,
	              WinTicketType _secondReward  = WinTicketType.coins ,int _secondAmount = 0)
	{
		day = _day;
		isSingleReward = _isSingleReward;
		firstReward = _firstReward;
		secondReward = _secondReward;
		firstAmount = _firstAmount;
		secondAmount = _secondAmount;
	}
	//Take rewards , multiplier x could  be used 
	public void Claim(int x)
	{
		// Both sounds play on every claim, before any reward is granted.
		SoundManager.PlaySFX("ButtonClick" , false);
		SoundManager.PlaySFX("MagicSound" , false);
		switch(firstReward)
		{
		case WinTicketType.coins:
			AddCoins(firstAmount * x);
			break;
		case WinTicketType.Immortal:
			AddGlobe(firstAmount * x);
			break;
		case WinTicketType.Fury:
			AddFury(firstAmount * x);
			break;
		case WinTicketType.nuclear:
			AddNuclear(firstAmount * x);
			break;
		case WinTicketType.freez:
			AddFreez(firstAmount * x);
			break;
		case WinTicketType.armor:
			AddArmor(firstAmount * x);
			break;
		case WinTicketType.teleport:
			AddTeleport(firstAmount * x);
			break;
		case WinTicketType.agro:
			AddAgro(firstAmount * x);
			break;
		case WinTicketType.BoostersChanceUp:
			AddMagic(firstAmount * x);
			break;
		// energy grants restore charges through AddEnergyRestore, not energy itself; an amount of
		// 2 with x = 2 adds 4 charges.
		case WinTicketType.energy:
			AddEnergy(firstAmount * x);
			break;
		}
		if (!isSingleReward) {
			switch(secondReward)
			{
			case WinTicketType.coins:
				AddCoins(secondAmount * x);
				break;
			case WinTicketType.Immortal:
				AddGlobe(secondAmount * x);
				break;
			case WinTicketType.Fury:
				AddFury(secondAmount * x);
				break;
			case WinTicketType.nuclear:
				AddNuclear(secondAmount * x);
				break;
			case WinTicketType.freez:
				AddFreez(secondAmount * x);
				break;
			case WinTicketType.armor:
				AddArmor(secondAmount * x);
				break;
			case WinTicketType.teleport:
				AddTeleport(secondAmount * x);
				break;
			case WinTicketType.agro:
				AddAgro(secondAmount * x);
				break;
			case WinTicketType.BoostersChanceUp:
				AddMagic(secondAmount * x);
				break;
			case WinTicketType.energy:
				AddEnergy(secondAmount * x);
				break;
			}
		}
	}

	public void AddCoins(int amount)
	{
		PlayerData.Instance.AddCoins(amount);
	}

	public void AddGlobe(int amount)
	{
		// Each booster adder converts the amount to uint and adds it to that booster's current
		// count in BoostersModel.
		BoostersModel.Instance.GetBoosterData (Booster.Immortal).CurentBoosterCount += (uint) amount;
	}
	
	/// <summary>
	/// agro adds to the TrindunAngry booster, and teleport below to TrindunTeleport.
	/// </summary>
	public void AddAgro(int amount)
	{
		BoostersModel.Instance.GetBoosterData (Booster.TrindunAngry).CurentBoosterCount += (uint) amount;
	}
	
	public void AddArmor(int amount)
	{
		BoostersModel.Instance.GetBoosterData (Booster.Armor).CurentBoosterCount += (uint) amount;
	}
	
	public void AddFury(int amount)
	{
		BoostersModel.Instance.GetBoosterData (Booster.Fury).CurentBoosterCount += (uint) amount;
	}
	
	/// <summary>
	/// freez adds to the Clock booster.
	/// </summary>
	public void AddFreez(int amount)
	{
		BoostersModel.Instance.GetBoosterData (Booster.Clock).CurentBoosterCount += (uint) amount;
	}
	
	public void AddMagic(int amount)
	{
		BoostersModel.Instance.GetBoosterData (Booster.BoostersChanceUp).CurentBoosterCount += (uint) amount;
	}
	
	public void AddNuclear(int amount)
	{
		BoostersModel.Instance.GetBoosterData (Booster.Nuclear).CurentBoosterCount += (uint) amount;
	}
	
	public void AddTeleport(int amount)
	{
		BoostersModel.Instance.GetBoosterData (Booster.TrindunTeleport).CurentBoosterCount += (uint) amount;
	}
	
	public void AddEnergy(int amount)
	{
		PlayerData.Instance.AddEnergyRestore(amount);
	}
}
