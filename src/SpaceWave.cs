/*
 * Describes one space-world wave. On top of the shared Wave fields, it holds a count for each
 * space unit type and a gravity vector. The copy constructor runs the parameterless base
 * constructor, then assigns base and own fields one by one.
 */
using UnityEngine;

public class SpaceWave : Wave
{
    /// <summary>
    /// Starts from Waves.GlobalSpaceGravity when the wave is built; the copy constructor then
    /// replaces it with the original's value.
    /// </summary>
    public Vector2 SpaceGravity = Waves.GlobalSpaceGravity;
    public int SpaceShip;
    public int MeteoriteSmall;
    public int MeteoriteMedium;
    public int MeteoriteBig;
    public int MeteoriteBoss;
    public int SpacePistoler;
    public int SpaceRifleman;
    public int SpaceSwordsman;
    public int SpaceTntMan;
    public int SpaceMissile;
    public int SpaceZeppelin;
    public int Cow;
    public int SpaceTrindun;
    public int Tesla;

    public SpaceWave() : base() { }

    /// <summary>
    /// WithOutAirDamage is not assigned here, so a copy keeps the Wave field default instead of the
    /// original's value.
    /// </summary>
    public SpaceWave(SpaceWave original)
    {
        id = original.id;
        delay = original.delay;
        waveComplexity = original.waveComplexity;
        EnemyLvl = original.EnemyLvl;
        WorldType = original.WorldType;
        magicBotChance = original.magicBotChance;

        horizontalSpawn = original.horizontalSpawn;
        verticalSpawn = original.verticalSpawn;
        WorldType = original.WorldType;
        // SpaceShip and each meteorite count are copied individually; MeteoriteBoss and Tesla are
        // copied at the end.
        SpaceShip = original.SpaceShip;
        SpaceGravity = original.SpaceGravity;
        MeteoriteSmall = original.MeteoriteSmall;
        MeteoriteMedium = original.MeteoriteMedium;
        MeteoriteBig = original.MeteoriteBig;
        SpacePistoler = original.SpacePistoler;
        SpaceRifleman = original.SpaceRifleman;
        SpaceSwordsman = original.SpaceSwordsman;
        SpaceTntMan = original.SpaceTntMan;
        SpaceZeppelin = original.SpaceZeppelin;
        Cow = original.Cow;
        SpaceTrindun = original.SpaceTrindun;
        SpaceMissile = original.SpaceMissile;
		SwordsmanHelmet = original.SwordsmanHelmet;
		RiflemanHelmet = original.RiflemanHelmet;
		PistolerHelmet = original.PistolerHelmet;
		TntManHelmet = original.TntManHelmet;

        MeteoriteBoss = original.MeteoriteBoss;
        Tesla = original.Tesla;
    }
}
