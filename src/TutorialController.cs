/*
 * Runs a short step-by-step tutorial by turning a saved progress number into a command object that
 * triggers one popup. Each command class wraps a TutorialReceiver, and its Execute calls a single
 * receiver method, which raises ShowPopupEvent with a fixed popup number. TutorialController loads
 * the progress from ObscuredPrefs in Awake. Each ShowNextPopups call then picks the command for
 * the current Phase value, runs it through a CommandInvoker and advances the counter. Only the
 * SwordsMan, Tap, Swipe and Capture phases map to commands, and the Capture step sets a completion
 * flag that makes later ShowNextPopups calls return early.
 */
using UnityEngine;
using System.Xml.Schema;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

/// <summary>
/// Every command class here has this shape: the constructor stores the receiver, and Execute
/// forwards to one receiver method without a null check, so a null receiver throws on Execute. This
/// one reaches Swordsman, which raises popup 6.
/// </summary>
public class SwordsmanTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SwordsmanTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Swordsman();
    }
}

/// <summary>
/// Execute reaches Pistoler, which raises popup 7.
/// </summary>
public class PistolerTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public PistolerTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Pistoler();
    }
}

/// <summary>
/// Execute reaches Wolf, which raises popup 8.
/// </summary>
public class WolfTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public WolfTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Wolf();
    }
}

/// <summary>
/// Named for a horseman, but Execute calls Rider, which raises popup 9.
/// </summary>
public class HorsemanTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public HorsemanTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Rider();
    }
}

/// <summary>
/// Execute reaches TNTMan, which raises popup 10.
/// </summary>
public class TntManTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public TntManTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.TNTMan();
    }
}

/// <summary>
/// Execute reaches LightTank, which raises popup 11.
/// </summary>
public class LightTankTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public LightTankTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.LightTank();
    }
}

/// <summary>
/// Execute reaches BomberPlane, which raises popup 12.
/// </summary>
public class BomberPlanerTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public BomberPlanerTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.BomberPlane();
    }
}

/// <summary>
/// Execute reaches Copter, which raises popup 13.
/// </summary>
public class CopterTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public CopterTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Copter();
    }
}

/// <summary>
/// Execute reaches Missle, which raises popup 14.
/// </summary>
public class MissleTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public MissleTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Missle();
    }
}

/// <summary>
/// Execute reaches Bee, which raises popup 15.
/// </summary>
public class BeeTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public BeeTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Bee();
    }
}

public class TrindunTutorailCmd : ICommand
{
    TutorialReceiver receiver;

    public TrindunTutorailCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    /// <summary>
    /// The receiver method it calls is Trindun, which raises popup 16.
    /// </summary>
    public void Execute()
    {
        receiver.Trindun();
    }
}

/// <summary>
/// Execute calls Trindun2, which raises popup 4 rather than a number next to Trindun's 16.
/// </summary>
public class TrindunTutorail2Cmd : ICommand
{
    TutorialReceiver receiver;

    public TrindunTutorail2Cmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Trindun2();
    }
}

/// <summary>
/// Execute reaches MagicBot, which raises popup 17. Numbers 18 to 20 belong to the Covers, Defenses
/// and Stones commands further down.
/// </summary>
public class MagicBotCmd : ICommand
{
    TutorialReceiver receiver;

    public MagicBotCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.MagicBot();
    }
}

/// <summary>
/// Execute reaches Rifleman, which raises popup 21.
/// </summary>
public class RifleManTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public RifleManTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Rifleman();
    }
}

/// <summary>
/// Execute reaches HeavyTank, which raises popup 22.
/// </summary>
public class HeavyTankTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public HeavyTankTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.HeavyTank();
    }
}

/// <summary>
/// Execute reaches HeavyCopter, which raises popup 23.
/// </summary>
public class HeavyCopterTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public HeavyCopterTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.HeavyCopter();
    }
}

/// <summary>
/// Execute reaches Zeppelin, which raises popup 24.
/// </summary>
public class ZeppelinTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public ZeppelinTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Zeppelin();
    }
}

/// <summary>
/// Execute reaches Cow, which raises popup 25.
/// </summary>
public class CowTutorailCmd : ICommand
{
    TutorialReceiver receiver;

    public CowTutorailCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Cow();
    }
}

/// <summary>
/// Execute reaches SpaceShip, which raises popup 26.
/// </summary>
public class SpaceShipTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SpaceShipTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SpaceShip();
    }
}

/// <summary>
/// Execute reaches Piranha, which raises popup 27.
/// </summary>
public class PiranhaTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public PiranhaTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Piranha();
    }
}

/// <summary>
/// Execute reaches MeteoriteSmall, which raises popup 28.
/// </summary>
public class MeteoriteSmallTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public MeteoriteSmallTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.MeteoriteSmall();
    }
}

/// <summary>
/// Execute reaches MeteoriteMedium, which raises popup 29.
/// </summary>
public class MeteoriteMediumTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public MeteoriteMediumTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.MeteoriteMedium();
    }
}

/// <summary>
/// Execute reaches MeteoriteBig, which raises popup 30.
/// </summary>
public class MeteoriteBigTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public MeteoriteBigTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.MeteoriteBig();
    }
}

/// <summary>
/// Execute reaches Submarine, which raises popup 31.
/// </summary>
public class SubmarineCmd : ICommand
{
    TutorialReceiver receiver;

    public SubmarineCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Submarine();
    }
}

/// <summary>
/// Execute reaches SubmarineBoss, which raises popup 32.
/// </summary>
public class SubmarineBossCmd : ICommand
{
    TutorialReceiver receiver;

    public SubmarineBossCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SubmarineBoss();
    }
}

/// <summary>
/// Execute reaches SpacePistoler, which raises popup 33.
/// </summary>
public class SpacePistolerTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SpacePistolerTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SpacePistoler();
    }
}

/// <summary>
/// Execute reaches SpaceSwordsman, which raises popup 34.
/// </summary>
public class SpaceSwordsmanTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SpaceSwordsmanTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SpaceSwordsman();
    }
}

/// <summary>
/// Execute reaches SpaceRifleman, which raises popup 35.
/// </summary>
public class SpaceRiflemanTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SpaceRiflemanTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SpaceRifleman();
    }
}

/// <summary>
/// Execute reaches SpaceTntMan, which raises popup 36.
/// </summary>
public class SpaceTntManTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SpaceTntManTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SpaceTntMan();
    }
}

/// <summary>
/// Execute reaches SmallShip, which raises popup 38.
/// </summary>
public class SmallShipTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SmallShipTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SmallShip();
    }
}

/// <summary>
/// Execute reaches BigShip, which raises popup 39.
/// </summary>
public class BigShipTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public BigShipTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.BigShip();
    }
}

/// <summary>
/// Execute reaches SpaceZeppelin, which raises popup 37, so the number is out of order with the two
/// ship commands above.
/// </summary>
public class SpaceZeppelinTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SpaceZeppelinTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SpaceZeppelin();
    }
}

/// <summary>
/// Execute reaches WaterSwordsman, which raises popup 40.
/// </summary>
public class WaterSwordsmanTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public WaterSwordsmanTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.WaterSwordsman();
    }
}

/// <summary>
/// Execute reaches WaterPistoler, which raises popup 41.
/// </summary>
public class WaterPistolerTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public WaterPistolerTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.WaterPistoler();
    }
}

/// <summary>
/// Execute reaches WaterRifleman, which raises popup 42.
/// </summary>
public class WaterRifleManTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public WaterRifleManTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.WaterRifleman();
    }
}

/// <summary>
/// Execute reaches WaterTNTMan, which raises popup 43.
/// </summary>
public class WaterTntManTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public WaterTntManTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.WaterTNTMan();
    }
}

/// <summary>
/// Execute reaches SpaceMissle, which raises popup 44.
/// </summary>
public class SpaceMissileTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SpaceMissileTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SpaceMissle();
    }
}

/// <summary>
/// Execute reaches Biker, which raises popup 45.
/// </summary>
public class BikerTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public BikerTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Biker();
    }
}

/// <summary>
/// Execute reaches Sniper, which raises popup 46.
/// </summary>
public class SniperTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SniperTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Sniper();
    }
}

/// <summary>
/// Execute reaches Dino, which raises popup 47, the same number DodgeTutorialCmd ends up raising.
/// </summary>
public class DinoTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public DinoTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Dino();
    }
}

/// <summary>
/// Execute reaches MeteoriteBoss, which raises popup 48.
/// </summary>
public class MeteoriteBossTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public MeteoriteBossTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.MeteoriteBoss();
    }
}

/// <summary>
/// Execute reaches Katyusha, which raises popup 49.
/// </summary>
public class KatyushaTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public KatyushaTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Katyusha();
    }
}

/// <summary>
/// Execute reaches PygmyGod, which raises popup 50.
/// </summary>
public class PygmyGodTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public PygmyGodTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.PygmyGod();
    }
}

/// <summary>
/// Execute reaches Pygmy, which raises popup 51.
/// </summary>
public class PygmyTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public PygmyTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Pygmy();
    }
}

/// <summary>
/// Execute reaches Crab, which raises popup 52.
/// </summary>
public class CrabTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public CrabTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Crab();
    }
}

/// <summary>
/// Execute reaches Tesla, which raises popup 53.
/// </summary>
public class TeslaTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public TeslaTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Tesla();
    }
}

/// <summary>
/// Execute reaches SmallCrab, which raises popup 54.
/// </summary>
public class CrabSmallTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public CrabSmallTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.SmallCrab();
    }
}

/// <summary>
/// Execute reaches PygmyDemon, which raises popup 56.
/// </summary>
public class PygmyDemonTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public PygmyDemonTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.PygmyDemon();
    }
}

/// <summary>
/// Execute reaches Stones, which raises popup 20.
/// </summary>
public class StonesCmd : ICommand
{
    TutorialReceiver receiver;

    public StonesCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Stones();
    }
}

/// <summary>
/// Execute reaches Defenses, which raises popup 19.
/// </summary>
public class DefensesCmd : ICommand
{
    TutorialReceiver receiver;

    public DefensesCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Defenses();
    }
}

/// <summary>
/// Execute reaches Covers, which raises popup 18.
/// </summary>
public class CoversCmd : ICommand
{
    TutorialReceiver receiver;

    public CoversCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.Covers();
    }
}

/// <summary>
/// This is the command for the Tap phase. ShowTap raises popup 1, the same number ShowSurvivalMode
/// raises.
/// </summary>
public class TapTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public TapTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.ShowTap();
    }
}

/// <summary>
/// This is the command for the Swipe phase, and ShowSwipe raises popup 2.
/// </summary>
public class SwipeTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public SwipeTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.ShowSwipe();
    }
}

/// <summary>
/// This is the command for the Capture phase, and ShowCapture raises popup 3.
/// </summary>
public class CaptureTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public CaptureTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.ShowCapture();
    }
}

/// <summary>
/// ShowDodge raises popup 47, but CurCommand has no case that returns this command.
/// </summary>
public class DodgeTutorialCmd : ICommand
{
    TutorialReceiver receiver;

    public DodgeTutorialCmd(TutorialReceiver r)
    {
        receiver = r;
    }

    public void Execute()
    {
        receiver.ShowDodge();
    }
}

public class TutorialController : MonoBehaviour
{

    /// <summary>
    /// The counter is static, so every TutorialController instance shares one value. Its values
    /// line up with the Phase enum's ints, from SwordsMan 0 through Dodge 4.
    /// </summary>
    private static int CurrentTutorialProgress { get; set; }

    /// <summary>
    /// Restores the progress that CurCommand saved. A first run stores 1, so the sequence starts at
    /// Tap, and SwordsMan (0) is chosen only if 0 was stored.
    /// </summary>
    private void Awake()
    {
        if (ObscuredPrefs.HasKey("CurrentTutorialProgress"))
        {
            CurrentTutorialProgress = ObscuredPrefs.GetInt("CurrentTutorialProgress");
        }
        else
        {
            CurrentTutorialProgress = 1;
            ObscuredPrefs.SetInt("CurrentTutorialProgress", CurrentTutorialProgress);
        }
    }


    /// <summary>
    /// The completion flag is read before any command is built. Progress still advances when
    /// CurCommand returns null.
    /// </summary>
    public void ShowNextPopups()
    {
        if (PlayerData.Instance.SimpleTutorialComplite)  // ПРОВЕРКА ТУТОРИАЛА
            return;
        // A fresh invoker is made on each call, and it runs the command built from the progress
        // value before the increment below.
        CommandInvoker invoker = new CommandInvoker();
        ICommand com = CurCommand();
        invoker.SetCommand(com);
        invoker.Run();

        // Only the in-memory counter moves here, because the store was written inside CurCommand
        // with the pre-increment value. For example, Swipe saves 2 and progress becomes 3 in
        // memory, but a restart loads 2 and Swipe is picked again.
        CurrentTutorialProgress++;
    }

    /// <summary>
    /// Each case saves the current progress before returning its command, so what persists is the
    /// step being shown.
    /// </summary>
    static ICommand CurCommand()
    {
        TutorialReceiver receiver = new TutorialReceiver();
        // On a fresh install, progress 1 gives Tap, 2 gives Swipe and 3 gives Capture, which sets
        // the completion flag. After that, ShowNextPopups returns before reaching here.
        switch (CurrentTutorialProgress)
        {
            case (int)Phase.SwordsMan:
                ObscuredPrefs.SetInt("CurrentTutorialProgress", CurrentTutorialProgress);
                return new SwordsmanTutorialCmd(receiver);
            case (int)Phase.Tap:
                ObscuredPrefs.SetInt("CurrentTutorialProgress", CurrentTutorialProgress);
                return new TapTutorialCmd (receiver);
            case (int)Phase.Swipe:
                ObscuredPrefs.SetInt("CurrentTutorialProgress", CurrentTutorialProgress);
                return new SwipeTutorialCmd(receiver);
            case (int)Phase.Capture:
                ObscuredPrefs.SetInt("CurrentTutorialProgress", CurrentTutorialProgress);
                // The flag is set before the Capture command runs, so the next ShowNextPopups call
                // returns at its completion check.
                PlayerData.Instance.SimpleTutorialComplite = true;
                return new CaptureTutorialCmd (receiver);
            // Any other value, including Phase.Dodge (4), yields null and saves nothing.
            default:
                return null;
        }
    }

}

/// <summary>
/// CurCommand casts these members to int in its case labels, so their order fixes the progress
/// numbers. Reordering or inserting members shifts which step a saved value selects.
/// </summary>
public enum Phase
{
    SwordsMan,
    Tap,
    Swipe,
    Capture,
    Dodge
}
