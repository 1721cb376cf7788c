/*
 * Describes one wave of the classic world. On top of the shared Wave fields, it holds a count for
 * each unit type, two optional copter groups and a Vector2 for bee troops. The copy constructor
 * builds a separate wave from another: it runs the parameterless base constructor, then assigns
 * each base and own field by hand. It also rebuilds both copter objects, so changing a copy's
 * copter count leaves the original alone.
 */
using UnityEngine;

public class ClassicWave : Wave
{
	public int pistoler;
	public int Rifleman;
	public int swordsman;
	public int wolf;
	public int tntman;
	public int lighttank;
	public int HeavyTank;
	public int Zeppelin;
	public int plane;
	public HeavyCopters HeavyCopters;
	public Copters Copters;
	public int missle;
	public int rider;
	public int BeesTroop;
	public Vector2 BeesTroopCount;
	public int megatank;
	public int civillian;
    public int Cow;
    public int Biker;
    public int Sniper;
    public int Dino;
    public int Katyusha;
    public int Crab;
    public int PygmyGod;
    public int Pygmy;
    public int PygmyDemon;
    public int CrabSmall;

    public ClassicWave() : base() { }

	/// <summary>
	/// Fields are assigned one by one here rather than through the Wave copy constructor. A field
	/// added to Wave or to this class has to be added to this list as well.
	/// </summary>
	public ClassicWave(ClassicWave original)
	{
		id = original.id;
		delay = original.delay;
		waveComplexity = original.waveComplexity;
		horizontalSpawn = original.horizontalSpawn;
		verticalSpawn = original.verticalSpawn;
		EnemyLvl = original.EnemyLvl;
        magicBotChance = original.magicBotChance;

		pistoler = original.pistoler;
		Rifleman = original.Rifleman;
		swordsman = original.swordsman;
		wolf = original.wolf;
		tntman = original.tntman;
		lighttank = original.lighttank;
		HeavyTank = original.HeavyTank;
		Zeppelin = original.Zeppelin;
		plane = original.plane;
        // A null copter group stays null in the copy. The new object has its own count, but its
        // spawn-unit and weight arrays are the same array instances as the original's, so editing
        // their elements affects both waves.
        if (original.HeavyCopters != null)
            HeavyCopters = new HeavyCopters(original.HeavyCopters.Count, original.HeavyCopters._unitsInCopter,
                                original.HeavyCopters.UnitsToSpawn, original.HeavyCopters.UnitsToSpawnWeight);
        // Uses the five-argument Copters constructor, which keeps the given arrays instead of
        // rebuilding them from tutorial flags.
        if (original.Copters != null)
            Copters = new Copters(original.Copters.Count, original.Copters._unitsInCopter, original.Copters._unitsSpawnDelay,
                                original.Copters.UnitsToSpawn, original.Copters.UnitsToSpawnWeight);
		// Fields not assigned here, such as the gravity-free air damage, take their
		// defaults in the copy rather than the original's values.
		missle = original.missle;
		rider = original.rider;
		BeesTroop = original.BeesTroop;
		BeesTroopCount = original.BeesTroopCount;
		megatank = original.megatank;
		civillian = original.civillian;
        Cow = original.Cow;

		WorldType = original.WorldType;

		SwordsmanHelmet = original.SwordsmanHelmet;
		RiflemanHelmet = original.RiflemanHelmet;
		PistolerHelmet = original.PistolerHelmet;
		TntManHelmet = original.TntManHelmet;

        Biker = original.Biker;
        Sniper = original.Sniper;
        Dino = original.Dino;
        Katyusha = original.Katyusha;
        Crab = original.Crab;
        PygmyGod = original.PygmyGod;
        Pygmy = original.Pygmy;
        PygmyDemon = original.PygmyDemon;
        CrabSmall = original.CrabSmall;
    }
}
