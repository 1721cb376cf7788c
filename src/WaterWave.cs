/*
 * Describes one water-world wave. It holds a count for each water unit type, a Vector2 piranha
 * troop range, optional heavy copters and a water level that starts at Low. The copy constructor
 * runs the parameterless base constructor and assigns base and own fields by hand.
 */
using System;
using UnityEngine;

public class WaterWave : Wave
{
    public int Submarine;
    public int SubmarineBoss;
    public int PiranhaTroop;
    public int SmallShip;
    public int BigShip;
    public int WaterTntMan;
    public int WaterPistoler;
    public int WaterSwordsman;
    public int WaterRifleman;
    public int Cow;
    public Vector2 PiranhaTroopCount;
    public HeavyCopters HeavyCopters;
    public int missle;
    public int plane;
    public int Trindun;

    /// <summary>
    /// Stays Low unless it is set; the copy constructor takes the original's value.
    /// </summary>
    public WaterType waterType = WaterType.Low;

    public WaterWave() : base() { }

    /// <summary>
    /// WithOutAirDamage is not copied, so the copy keeps Waves.GlobalWithOutAirDamage from the Wave
    /// field initializer.
    /// </summary>
    public WaterWave(WaterWave original)
    {
        id = original.id;
        delay = original.delay;
        waveComplexity = original.waveComplexity;
        EnemyLvl = original.EnemyLvl;
        WorldType = original.WorldType;
        magicBotChance = original.magicBotChance;

        horizontalSpawn = original.horizontalSpawn;
        verticalSpawn = original.verticalSpawn;
        PiranhaTroopCount = original.PiranhaTroopCount;
        PiranhaTroop = original.PiranhaTroop;
        Submarine = original.Submarine;
        SubmarineBoss = original.SubmarineBoss;
        SmallShip = original.SmallShip;
        BigShip = original.BigShip;
        WaterPistoler = original.WaterPistoler;
        WaterSwordsman = original.WaterSwordsman;
        WaterRifleman = original.WaterRifleman;
        WaterTntMan = original.WaterTntMan;
        Trindun = original.Trindun;
        // A null group stays null. Otherwise the copy gets a new HeavyCopters with its own count,
        // but it reuses the original's unit and weight arrays, so element edits show in both
        // waves.
        if (original.HeavyCopters != null)
            HeavyCopters = new HeavyCopters(original.HeavyCopters.Count, original.HeavyCopters._unitsInCopter,
                        original.HeavyCopters.UnitsToSpawn, original.HeavyCopters.UnitsToSpawnWeight);
        missle = original.missle;
        plane = original.plane;
        Cow = original.Cow;
        waterType = original.waterType;
        SwordsmanHelmet = original.SwordsmanHelmet;
        RiflemanHelmet = original.RiflemanHelmet;
        PistolerHelmet = original.PistolerHelmet;
        TntManHelmet = original.TntManHelmet;
    }
}
