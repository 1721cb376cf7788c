/*
 * Holds the fields every wave kind shares: id, complexity, enemy level, world, spawn directions
 * and four helmet flags. delay starts at 1 and WithOutAirDamage at Waves.GlobalWithOutAirDamage.
 */
using UnityEngine;

/// <summary>
/// Base class for waves
/// </summary>
public abstract class Wave
{
	public int id;
	public float waveComplexity;
	public int EnemyLvl;
    public int magicBotChance;
	public WorldType WorldType;
	public HorizontalSpawn horizontalSpawn;
	public VerticalSpawn verticalSpawn;
	public bool SwordsmanHelmet;
	public bool RiflemanHelmet;
	public bool PistolerHelmet;
	public bool TntManHelmet;    

	public float delay = 1;
	public Vector2 WithOutAirDamage = Waves.GlobalWithOutAirDamage;

	public Wave() { }

	/// <summary>
	/// Copies every field except WithOutAirDamage. The derived copy constructors repeat these
	/// assignments instead of calling this one.
	/// </summary>
	public Wave(Wave original)
	{
		id = original.id;
		delay = original.delay;
		waveComplexity = original.waveComplexity;
		EnemyLvl = original.EnemyLvl;
		WorldType = original.WorldType;
        magicBotChance = original.magicBotChance;

        WorldType = original.WorldType;
		horizontalSpawn = original.horizontalSpawn;
		verticalSpawn = original.verticalSpawn;

		SwordsmanHelmet = original.SwordsmanHelmet;
		RiflemanHelmet = original.RiflemanHelmet;
		PistolerHelmet = original.PistolerHelmet;
		TntManHelmet = original.TntManHelmet;
	}
}
