/*
 * Turns Transform arrays into world-position lists that describe every movement path and spawn
 * point of the battle level, so a scene can shape a path by placing points while other code only
 * reads positions. Awake fills each array the scene left null or empty with default points,
 * created as children of this object from a few lane heights and the shared LineX columns. The
 * defaults are drawn for the left side and mirrored for the right. The list getters cut those
 * arrays with Positions at the shot and melee indices, so a unit walks spawn-to-shot, shot-to-shot
 * and shot-to-end as separate legs that meet on a shared point. Defaults use local positions, so
 * moving this object moves every default path with it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The paths the units walk, fly and swim along, kept as point objects of the level so a path is
/// moved by moving its points. Every getter returns the world positions of its points as a new
/// list, so a caller may change what it gets. A path the scene leaves without points is laid out
/// on the default lines below (spawn off one screen edge, past the creature in the middle, out at
/// the other edge), so units still have a way to go.
/// </summary>
public class CustomWaypoints : MonoBehaviour
{
    #region Ground lines

    /// <summary>
    /// The four ground lines, each from its spawn point past the creature to its end. The marks
    /// below are the indices of the first and second shot positions and of the melee position,
    /// the same on every line.
    /// </summary>
    [SerializeField] private Transform[] _leftMiddleGroundLine;
    [SerializeField] private Transform[] _leftUpGroundLine;
    [SerializeField] private Transform[] _rightMiddleGroundLine;
    [SerializeField] private Transform[] _rightUpGroundLine;
    /// <summary>
    /// These marks index into every ground line's points, and Awake also reads them as LineX
    /// columns: 2, 3 and 4 give x = -7, -5 and -3 on the left lines, and 7, 5 and 3 after
    /// mirroring. Each must stay within 0..9, or Awake's LineX lookup throws. A mark past a scene
    /// line's last point cuts a spawn-to-mark leg at the line's end, and it empties a leg that
    /// starts there.
    /// </summary>
    [SerializeField] private int _groundFirstShotPoint = 2;
    [SerializeField] private int _groundSecondShotPoint = 3;
    [SerializeField] private int _groundMeleePoint = 4;

    #endregion

    #region Air, sea and space paths

    /// <summary>
    /// Parachute drops, one for each side, shot position (first or second) and lane (up or middle).
    /// In the defaults each landing point sits on the matching ground shot column, so a trooper
    /// lands where a ground unit would stop to shoot.
    /// </summary>
    [SerializeField] private Transform[] _leftFirstAirborneUp;
    [SerializeField] private Transform[] _leftFirstAirborneMiddle;
    [SerializeField] private Transform[] _leftSecondAirborneUp;
    [SerializeField] private Transform[] _leftSecondAirborneMiddle;
    [SerializeField] private Transform[] _rightFirstAirborneUp;
    [SerializeField] private Transform[] _rightFirstAirborneMiddle;
    [SerializeField] private Transform[] _rightSecondAirborneUp;
    [SerializeField] private Transform[] _rightSecondAirborneMiddle;

    /// <summary>
    /// A copter either flies in from the screen edge (RespTo) or drops straight down from above the
    /// screen (Short), then leaves by the matching Out path. In the defaults every arrival ends on
    /// the point its Out path starts from.
    /// </summary>
    [SerializeField] private Transform[] _leftHeliRespToLeftFirst;
    [SerializeField] private Transform[] _leftHeliRespToLeftSecond;
    [SerializeField] private Transform[] _shortLeftHeliFirst;
    [SerializeField] private Transform[] _shortLeftHeliSecond;
    [SerializeField] private Transform[] _leftFirstHeliOut;
    [SerializeField] private Transform[] _leftSecondHeliOut;
    [SerializeField] private Transform[] _rightHeliRespToRightFirst;
    [SerializeField] private Transform[] _rightHeliRespToRightSecond;
    [SerializeField] private Transform[] _shortRightHeliFirst;
    [SerializeField] private Transform[] _shortRightHeliSecond;
    [SerializeField] private Transform[] _rightFirstHeliOut;
    [SerializeField] private Transform[] _rightSecondHeliOut;

    /// <summary>
    /// One heavy-copter crossing per side, read whole from edge to edge at about y = 5.
    /// </summary>
    [SerializeField] private Transform[] _leftHeavyCopterPath;
    [SerializeField] private Transform[] _rightHeavyCopterPath;

    /// <summary>
    /// A plane crosses at y = 5. The BombToEnd path starts at x = -3, short of the middle, and runs
    /// out past the far edge; the right twin starts at x = 3.
    /// </summary>
    [SerializeField] private Transform[] _leftPlaneRespToEnd;
    [SerializeField] private Transform[] _leftPlaneLeftBombToEnd;
    [SerializeField] private Transform[] _rightPlaneRespToEnd;
    [SerializeField] private Transform[] _rightPlaneRightBombToEnd;

    [SerializeField] private Transform[] _leftRocketPath;
    [SerializeField] private Transform[] _leftUpRocketPath;
    [SerializeField] private Transform[] _rightRocketPath;
    [SerializeField] private Transform[] _rightUpRocketPath;

    [SerializeField] private Transform[] _leftKatyushaRocketPath;
    [SerializeField] private Transform[] _leftUpKatyushaRocketPath;
    [SerializeField] private Transform[] _rightKatyushaRocketPath;
    [SerializeField] private Transform[] _rightUpKatyushaRocketPath;

    /// <summary>
    /// The four shot points a zeppelin moves between, and where it comes in from each side.
    /// </summary>
    [SerializeField] private Transform[] _zeppelinShotPoints;
    /// <summary>
    /// Only element 0 of each start array is read. A zeppelin's picks name it by the index equal to
    /// the number of shot points, which is 4 with the defaults.
    /// </summary>
    [SerializeField] private Transform[] _zeppelinLeftStart;
    [SerializeField] private Transform[] _zeppelinRightStart;
    [SerializeField] private Transform[] _spaceZeppelinShotPoints;
    [SerializeField] private Transform[] _spaceZeppelinLeftStart;
    [SerializeField] private Transform[] _spaceZeppelinRightStart;

    /// <summary>
    /// The four space lines, from the spawn side past the creature; the marks are the indices of
    /// the first and second shot positions.
    /// </summary>
    [SerializeField] private Transform[] _leftUpSpaceLine;
    [SerializeField] private Transform[] _leftMiddleSpaceLine;
    [SerializeField] private Transform[] _rightUpSpaceLine;
    [SerializeField] private Transform[] _rightMiddleSpaceLine;
    /// <summary>
    /// As on the ground, marks 2 and 3 fall on x = -7 and -5 of the default left space lines,
    /// because those lines use all ten LineX columns.
    /// </summary>
    [SerializeField] private int _spaceFirstShotPoint = 2;
    [SerializeField] private int _spaceSecondShotPoint = 3;
    [SerializeField] private Transform[] _leftSpecialSpaceMissilePath;
    [SerializeField] private Transform[] _rightSpecialSpaceMissilePath;

    /// <summary>
    /// Public, so other code can read or replace these arrays directly. Awake fills them only when
    /// the scene left them null or empty.
    /// </summary>
    public Transform[] LeftSpaceShipPoints;
    public Transform[] RightSpaceShipPoints;
    [SerializeField] private Transform[] _leftSpaceShipSpawnPoint;
    /// <summary>
    /// Only the first point of each spawn array is read, through the spawn-point properties.
    /// </summary>
    [SerializeField] private Transform[] _rightSpaceShipSpawnPoint;

    /// <summary>
    /// Read at random through the meteor spawn properties; an array must hold at least one point
    /// when it is read.
    /// </summary>
    public Transform[] LeftMeteoriteSpawnPoints;
    public Transform[] RightMeteoriteSpawnPoints;

    /// <summary>
    /// Where a Tesla roams, the points it attacks the creature from, and where it comes in.
    /// </summary>
    public Transform[] TeslaPoints;
    /// <summary>
    /// Read by index through GetTeslaGoopaloPoint, which does no range check. The defaults lay two
    /// points here, at x = -2.5 and 2.5 on the middle lane.
    /// </summary>
    public Transform[] TeslaGoopaloPoints;
    /// <summary>
    /// Element 0 of each is what GetTeslaPoint returns for an index outside the roam points.
    /// </summary>
    [SerializeField] private Transform[] _teslaLeftStart;
    [SerializeField] private Transform[] _teslaRightStart;

    /// <summary>
    /// Ship, submarine and submarine-boss paths are whole crossings read from start to end with no
    /// shot marks. Their defaults lie at heights from -3.5 down to -6, and the boss's upper and
    /// lower routes are 1.5 apart.
    /// </summary>
    [SerializeField] private Transform[] _leftShipLine;
    [SerializeField] private Transform[] _rightShipLine;
    [SerializeField] private Transform[] _leftSubmarineRespToEnd;
    [SerializeField] private Transform[] _rightSubmarineRespToEnd;
    [SerializeField] private Transform[] _leftUpSubmarineBossRespToEnd;
    [SerializeField] private Transform[] _leftBottomSubmarineBossRespToEnd;
    [SerializeField] private Transform[] _rightUpSubmarineBossRespToEnd;
    [SerializeField] private Transform[] _rightBottomSubmarineBossRespToEnd;

    /// <summary>
    /// The water lanes swordsmen and TNT men walk. The pistoler's upper line has a first and a
    /// second shot position; each of its two lower lines has one.
    /// </summary>
    [SerializeField] private Transform[] _leftUpWaterLine;
    [SerializeField] private Transform[] _leftMiddleWaterLine;
    [SerializeField] private Transform[] _rightUpWaterLine;
    [SerializeField] private Transform[] _rightMiddleWaterLine;
    /// <summary>
    /// Pistoler lines are separate arrays from the swordsman lanes but share their default heights,
    /// except the second bottom line, which lies half a unit lower.
    /// </summary>
    [SerializeField] private Transform[] _waterPistolerLeftUp;
    [SerializeField] private Transform[] _waterPistolerLeftBottomFirst;
    [SerializeField] private Transform[] _waterPistolerLeftBottomSecond;
    [SerializeField] private Transform[] _waterPistolerRightUp;
    [SerializeField] private Transform[] _waterPistolerRightBottomFirst;
    [SerializeField] private Transform[] _waterPistolerRightBottomSecond;
    /// <summary>
    /// These marks index into the pistoler lines; the defaults 2 and 3 give x = -7 and -5 on the
    /// left and 7 and 5 on the right. Each bottom line has its own mark, so the two lower pistolers
    /// can stop at different columns.
    /// </summary>
    [SerializeField] private int _waterUpFirstShotPoint = 2;
    [SerializeField] private int _waterUpSecondShotPoint = 3;
    [SerializeField] private int _waterBottomFirstShotPoint = 2;
    [SerializeField] private int _waterBottomSecondShotPoint = 3;

    #endregion

    #region Spawn and stand points

    /// <summary>
    /// The cow comes out at one of these; its name tells which booster buttons it covers.
    /// </summary>
    public Transform[] CowSpawnPoints;
    /// <summary>
    /// These are returned whole as lists of spawn positions, not as paths. Bees start off both
    /// edges at two heights, piranhas off both edges at y = -5, under the water lanes.
    /// </summary>
    [SerializeField] private Transform[] _beesTroopSpawnPoints;
    [SerializeField] private Transform[] _piranhaTroopSpawnPoints;
    /// <summary>
    /// Stand points rather than paths: eight of each kind, mirrored in pairs across x = 0. Pygmies
    /// stand on the middle lane, and snipers on the upper lane reach further out, to x = ±12.
    /// </summary>
    [SerializeField] private Transform[] _pygmyPoints;
    [SerializeField] private Transform[] _sniperPoints;

    #endregion

    #region Default layout

    // Off-screen x, lane heights and the x of the points along a line, from the left side. A
    // right-side path is its left twin mirrored about x = 0. The shot and melee points lie on
    // screen (a 16:9 view of orthographic size 5 shows x within 8.9), with room for the up to 1.2
    // units a pistoler stands off its point, so a unit is in reach while it attacks.
    private const float Edge = 15f;
    /// <summary>
    /// Lane heights: the middle lane lies one unit under the upper lane, and both sit inside the
    /// visible y range of -5 to 5.
    /// </summary>
    private const float MiddleGroundY = -4f;
    private const float UpGroundY = -3f;
    /// <summary>
    /// Ten x columns shared by every Line(y) path. Columns 0 and 9 lie off-screen at ±14, columns 2
    /// to 4 (-7, -5, -3) are the default shot and melee points, and column 5 is the middle.
    /// Changing a column moves that point on every default line built from it.
    /// </summary>
    private static readonly float[] LineX = { -14f, -11f, -7f, -5f, -3f, 0f, 3f, 6f, 9f, 14f };

    /// <summary>
    /// Each Lay call fills only an empty path, so paths placed in the scene stay as they are and
    /// defaults cover the rest. Until this has run, an unset array may still be null and its getter
    /// fails.
    /// </summary>
    private void Awake()
    {
        Lay(ref _leftMiddleGroundLine, "LeftMiddleGroundLine", Line(MiddleGroundY));
        Lay(ref _leftUpGroundLine, "LeftUpGroundLine", Line(UpGroundY));
        // Mirror negates only x, so the right line still starts at its spawn point (x = 14) and
        // ends at x = -14. The shot and melee marks therefore mean the same step along the line on
        // either side.
        Lay(ref _rightMiddleGroundLine, "RightMiddleGroundLine", Mirror(Line(MiddleGroundY)));
        Lay(ref _rightUpGroundLine, "RightUpGroundLine", Mirror(Line(UpGroundY)));

        // Worked example: LineX[2] is -7, so Airborne(-7, -3) runs from (-8, 8) above the screen
        // down to (-7, -3), the upper lane's first shot point.
        Lay(ref _leftFirstAirborneUp, "LeftFirstAirborneUp", Airborne(LineX[_groundFirstShotPoint], UpGroundY));
        Lay(ref _leftFirstAirborneMiddle, "LeftFirstAirborneMiddle", Airborne(LineX[_groundFirstShotPoint], MiddleGroundY));
        Lay(ref _leftSecondAirborneUp, "LeftSecondAirborneUp", Airborne(LineX[_groundSecondShotPoint], UpGroundY));
        Lay(ref _leftSecondAirborneMiddle, "LeftSecondAirborneMiddle", Airborne(LineX[_groundSecondShotPoint], MiddleGroundY));
        Lay(ref _rightFirstAirborneUp, "RightFirstAirborneUp", Mirror(Airborne(LineX[_groundFirstShotPoint], UpGroundY)));
        Lay(ref _rightFirstAirborneMiddle, "RightFirstAirborneMiddle", Mirror(Airborne(LineX[_groundFirstShotPoint], MiddleGroundY)));
        Lay(ref _rightSecondAirborneUp, "RightSecondAirborneUp", Mirror(Airborne(LineX[_groundSecondShotPoint], UpGroundY)));
        Lay(ref _rightSecondAirborneMiddle, "RightSecondAirborneMiddle", Mirror(Airborne(LineX[_groundSecondShotPoint], MiddleGroundY)));

        // A copter hovers at its first point (upper) or second point (lower) and leaves upwards.
        Vector3[] heliRespToFirst = { new Vector3(-Edge, 5f), new Vector3(-11.5f, 4.5f), new Vector3(-9f, 4f), new Vector3(-7f, 3.5f) };
        Vector3[] heliRespToSecond = { new Vector3(-Edge, 4f), new Vector3(-10f, 3f), new Vector3(-7f, 2.3f), new Vector3(-5f, 2f) };
        // The short paths drop straight down from y = 9, above the visible top, onto the hover
        // points (-7, 3.5) and (-5, 2) that the long arrivals also end on.
        Vector3[] shortHeliFirst = { new Vector3(-7f, 9f), new Vector3(-7f, 7f), new Vector3(-7f, 5f), new Vector3(-7f, 3.5f) };
        Vector3[] shortHeliSecond = { new Vector3(-5f, 9f), new Vector3(-5f, 6f), new Vector3(-5f, 3.5f), new Vector3(-5f, 2f) };
        // Each Out path starts on its hover point, so a copter can switch from arrival to exit
        // without a jump. Keep each pair matching when moving either end.
        Vector3[] firstHeliOut = { new Vector3(-7f, 3.5f), new Vector3(-9f, 5f), new Vector3(-11.5f, 6.5f), new Vector3(-Edge, 8f) };
        Vector3[] secondHeliOut = { new Vector3(-5f, 2f), new Vector3(-8f, 4f), new Vector3(-11.5f, 6f), new Vector3(-Edge, 8f) };
        // The default points are named after the path with their index, for example
        // LeftHeliRespToLeftFirst 0 to LeftHeliRespToLeftFirst 3, as children of this object.
        Lay(ref _leftHeliRespToLeftFirst, "LeftHeliRespToLeftFirst", heliRespToFirst);
        Lay(ref _leftHeliRespToLeftSecond, "LeftHeliRespToLeftSecond", heliRespToSecond);
        Lay(ref _shortLeftHeliFirst, "ShortLeftHeliFirst", shortHeliFirst);
        Lay(ref _shortLeftHeliSecond, "ShortLeftHeliSecond", shortHeliSecond);
        Lay(ref _leftFirstHeliOut, "LeftFirstHeliOut", firstHeliOut);
        Lay(ref _leftSecondHeliOut, "LeftSecondHeliOut", secondHeliOut);
        // The mirrored copters hover at (7, 3.5) and (5, 2), and their Out paths climb away to x =
        // 15.
        Lay(ref _rightHeliRespToRightFirst, "RightHeliRespToRightFirst", Mirror(heliRespToFirst));
        Lay(ref _rightHeliRespToRightSecond, "RightHeliRespToRightSecond", Mirror(heliRespToSecond));
        Lay(ref _shortRightHeliFirst, "ShortRightHeliFirst", Mirror(shortHeliFirst));
        Lay(ref _shortRightHeliSecond, "ShortRightHeliSecond", Mirror(shortHeliSecond));
        Lay(ref _rightFirstHeliOut, "RightFirstHeliOut", Mirror(firstHeliOut));
        Lay(ref _rightSecondHeliOut, "RightSecondHeliOut", Mirror(secondHeliOut));

        Vector3[] heavyCopter = { new Vector3(-Edge, 5f), new Vector3(-8f, 4.5f), new Vector3(0f, 5f), new Vector3(8f, 4.5f), new Vector3(Edge, 5f) };
        Lay(ref _leftHeavyCopterPath, "LeftHeavyCopterPath", heavyCopter);
        // The right path is the same crossing, run from x = 15 back to x = -15.
        Lay(ref _rightHeavyCopterPath, "RightHeavyCopterPath", Mirror(heavyCopter));

        Vector3[] planeRespToEnd = { new Vector3(-Edge, 5f), new Vector3(-7f, 5f), new Vector3(0f, 5f), new Vector3(7f, 5f), new Vector3(Edge, 5f) };
        Vector3[] planeBombToEnd = { new Vector3(-3f, 5f), new Vector3(3f, 5f), new Vector3(9f, 5f), new Vector3(Edge, 5f) };
        Lay(ref _leftPlaneRespToEnd, "LeftPlaneRespToEnd", planeRespToEnd);
        Lay(ref _leftPlaneLeftBombToEnd, "LeftPlaneLeftBombToEnd", planeBombToEnd);
        Lay(ref _rightPlaneRespToEnd, "RightPlaneRespToEnd", Mirror(planeRespToEnd));
        Lay(ref _rightPlaneRightBombToEnd, "RightPlaneRightBombToEnd", Mirror(planeBombToEnd));

        // Rockets fly at the creature's body: low ones straight across, upper ones diving.
        Vector3[] rocket = { new Vector3(-Edge, -1f), new Vector3(-8f, -1f), new Vector3(-3f, -1f), new Vector3(3f, -1f), new Vector3(Edge, -1f) };
        // The upper rocket falls from y = 4 at its starting edge to y = -4 at the far edge, while
        // the low rocket stays at y = -1 all the way.
        Vector3[] upRocket = { new Vector3(-Edge, 4f), new Vector3(-8f, 3f), new Vector3(-3f, 1f), new Vector3(3f, -1.5f), new Vector3(Edge, -4f) };
        Lay(ref _leftRocketPath, "LeftRocketPath", rocket);
        Lay(ref _leftUpRocketPath, "LeftUpRocketPath", upRocket);
        Lay(ref _rightRocketPath, "RightRocketPath", Mirror(rocket));
        Lay(ref _rightUpRocketPath, "RightUpRocketPath", Mirror(upRocket));

        // A Katyusha rocket rises from its launcher and comes down on the creature.
        Vector3[] katyushaRocket = { new Vector3(-3f, 5f), new Vector3(-1f, 3f), new Vector3(0.5f, 0f), new Vector3(1.5f, -8f) };
        // The upper path comes in from the edge and joins the plain Katyusha path at (0.5, 0).
        // Both then end at (1.5, -8), below the visible bottom at y = -5.
        Vector3[] upKatyushaRocket = { new Vector3(-Edge, 7f), new Vector3(-8f, 6f), new Vector3(-2f, 3f), new Vector3(0.5f, 0f), new Vector3(1.5f, -8f) };
        Lay(ref _leftKatyushaRocketPath, "LeftKatyushaRocketPath", katyushaRocket);
        Lay(ref _leftUpKatyushaRocketPath, "LeftUpKatyushaRocketPath", upKatyushaRocket);
        Lay(ref _rightKatyushaRocketPath, "RightKatyushaRocketPath", Mirror(katyushaRocket));
        Lay(ref _rightUpKatyushaRocketPath, "RightUpKatyushaRocketPath", Mirror(upKatyushaRocket));

        // Four shot points, picked as indices 0 to 3. The plain starts lie one unit further out
        // than Edge, at x = ±16.
        Lay(ref _zeppelinShotPoints, "ZeppelinShotPoint", new[] { new Vector3(-6f, 4f), new Vector3(-2f, 5f), new Vector3(2f, 4.5f), new Vector3(6f, 5f) });
        Lay(ref _zeppelinLeftStart, "ZeppelinLeftStart", new[] { new Vector3(-Edge - 1f, 5f) });
        Lay(ref _zeppelinRightStart, "ZeppelinRightStart", new[] { new Vector3(Edge + 1f, 5f) });
        // The space variant lies one unit lower than the plain zeppelin at every shot point and at
        // both starts.
        Lay(ref _spaceZeppelinShotPoints, "SpaceZeppelinShotPoint", new[] { new Vector3(-6f, 3f), new Vector3(-2f, 4f), new Vector3(2f, 3.5f), new Vector3(6f, 4f) });
        Lay(ref _spaceZeppelinLeftStart, "SpaceZeppelinLeftStart", new[] { new Vector3(-Edge - 1f, 4f) });
        Lay(ref _spaceZeppelinRightStart, "SpaceZeppelinRightStart", new[] { new Vector3(Edge + 1f, 4f) });

        // Space lines reuse the ten LineX columns at heights 1.5 and -1, so the space shot marks 2
        // and 3 land on x = -7 and -5, as they do on the ground.
        Lay(ref _leftUpSpaceLine, "LeftUpSpaceLine", Line(1.5f));
        Lay(ref _leftMiddleSpaceLine, "LeftMiddleSpaceLine", Line(-1f));
        Lay(ref _rightUpSpaceLine, "RightUpSpaceLine", Mirror(Line(1.5f)));
        Lay(ref _rightMiddleSpaceLine, "RightMiddleSpaceLine", Mirror(Line(-1f)));
        // The special missile comes down from (-10, 9), above the screen, past (1, -1) near the
        // middle, to (4, -8) below the screen; the right one is its mirror image.
        Vector3[] specialSpaceMissile = { new Vector3(-10f, 9f), new Vector3(-6f, 6f), new Vector3(-2f, 2f), new Vector3(1f, -1f), new Vector3(4f, -8f) };
        Lay(ref _leftSpecialSpaceMissilePath, "LeftSpecialSpaceMissilePath", specialSpaceMissile);
        Lay(ref _rightSpecialSpaceMissilePath, "RightSpecialSpaceMissilePath", Mirror(specialSpaceMissile));

        // Four stand points on the left half, x from -9 to -5.5, mirrored onto the right half.
        // Only the spawn arrays below lie at the edge.
        Vector3[] spaceShipPoints = { new Vector3(-9f, 3f), new Vector3(-7f, 0f), new Vector3(-9f, -2f), new Vector3(-5.5f, 2f) };
        Lay(ref LeftSpaceShipPoints, "LeftSpaceShipPoint", spaceShipPoints);
        Lay(ref RightSpaceShipPoints, "RightSpaceShipPoint", Mirror(spaceShipPoints));
        Lay(ref _leftSpaceShipSpawnPoint, "LeftSpaceShipSpawnPoint", new[] { new Vector3(-Edge, 2f) });
        Lay(ref _rightSpaceShipSpawnPoint, "RightSpaceShipSpawnPoint", new[] { new Vector3(Edge, 2f) });

        // Three spawn points at or beyond the left edge at heights 5 to 9; GetLeftMeteorSpawnPoint
        // picks one at random.
        Vector3[] meteoriteSpawn = { new Vector3(-Edge, 7f), new Vector3(-13f, 9f), new Vector3(-Edge - 1f, 5f) };
        Lay(ref LeftMeteoriteSpawnPoints, "LeftMeteoriteSpawnPoint", meteoriteSpawn);
        Lay(ref RightMeteoriteSpawnPoints, "RightMeteoriteSpawnPoint", Mirror(meteoriteSpawn));

        // Four Tesla roam points, indexed 0 to 3 from left to right and alternating between the
        // upper and middle lanes. The two attack points below sit closer in, at x = ±2.5.
        Lay(ref TeslaPoints, "TeslaPoint", new[] { new Vector3(-8f, UpGroundY), new Vector3(-4.5f, MiddleGroundY), new Vector3(4.5f, MiddleGroundY), new Vector3(8f, UpGroundY) });
        Lay(ref TeslaGoopaloPoints, "TeslaGoopaloPoint", new[] { new Vector3(-2.5f, MiddleGroundY), new Vector3(2.5f, MiddleGroundY) });
        Lay(ref _teslaLeftStart, "TeslaLeftStart", new[] { new Vector3(-Edge, MiddleGroundY) });
        Lay(ref _teslaRightStart, "TeslaRightStart", new[] { new Vector3(Edge, MiddleGroundY) });

        Lay(ref _leftShipLine, "LeftShipLine", Line(-3.5f));
        Lay(ref _rightShipLine, "RightShipLine", Mirror(Line(-3.5f)));
        Lay(ref _leftSubmarineRespToEnd, "LeftSubmarineRespToEnd", Line(-5f));
        Lay(ref _rightSubmarineRespToEnd, "RightSubmarineRespToEnd", Mirror(Line(-5f)));
        Lay(ref _leftUpSubmarineBossRespToEnd, "LeftUpSubmarineBossRespToEnd", Line(-4.5f));
        Lay(ref _leftBottomSubmarineBossRespToEnd, "LeftBottomSubmarineBossRespToEnd", Line(-6f));
        Lay(ref _rightUpSubmarineBossRespToEnd, "RightUpSubmarineBossRespToEnd", Mirror(Line(-4.5f)));
        Lay(ref _rightBottomSubmarineBossRespToEnd, "RightBottomSubmarineBossRespToEnd", Mirror(Line(-6f)));

        Lay(ref _leftUpWaterLine, "LeftUpWaterLine", Line(UpGroundY));
        Lay(ref _leftMiddleWaterLine, "LeftMiddleWaterLine", Line(MiddleGroundY));
        Lay(ref _rightUpWaterLine, "RightUpWaterLine", Mirror(Line(UpGroundY)));
        Lay(ref _rightMiddleWaterLine, "RightMiddleWaterLine", Mirror(Line(MiddleGroundY)));
        Lay(ref _waterPistolerLeftUp, "WaterPistolerLeftUp", Line(UpGroundY));
        Lay(ref _waterPistolerLeftBottomFirst, "WaterPistolerLeftBottomFirst", Line(MiddleGroundY));
        // This line lies half a unit under the first bottom line. With the default marks the first
        // bottom pistoler stops at x = -7 and the second at x = -5.
        Lay(ref _waterPistolerLeftBottomSecond, "WaterPistolerLeftBottomSecond", Line(MiddleGroundY - 0.5f));
        Lay(ref _waterPistolerRightUp, "WaterPistolerRightUp", Mirror(Line(UpGroundY)));
        Lay(ref _waterPistolerRightBottomFirst, "WaterPistolerRightBottomFirst", Mirror(Line(MiddleGroundY)));
        Lay(ref _waterPistolerRightBottomSecond, "WaterPistolerRightBottomSecond", Mirror(Line(MiddleGroundY - 0.5f)));

        // The cow points sit by the booster buttons at the screen sides; Cow reads their names.
        Lay(ref CowSpawnPoints, new[] { "CowSpawnPointLeftUp", "CowSpawnPointLeftMidle", "CowSpawnPoinLeftDown", "CowSpawnPointRightUp", "CowSpawnPointRightMidle", "CowSpawnPoinRightDown" },
            new[] { new Vector3(-9f, 3f), new Vector3(-9f, 0.5f), new Vector3(-9f, -2f), new Vector3(9f, 3f), new Vector3(9f, 0.5f), new Vector3(9f, -2f) });
        // Bees come in from both edges at two heights, in alternating order: (-15, 4), (15, 4),
        // (-15, 1), (15, 1).
        Lay(ref _beesTroopSpawnPoints, "BeesTroopSpawnPoint", new[] { new Vector3(-Edge, 4f), new Vector3(Edge, 4f), new Vector3(-Edge, 1f), new Vector3(Edge, 1f) });
        Lay(ref _piranhaTroopSpawnPoints, "PiranhaTroopSpawnPoint", new[] { new Vector3(-Edge, -5f), new Vector3(Edge, -5f) });
        // Explicit columns instead of LineX: four stand points on each side of the creature, with
        // none at the middle.
        Lay(ref _pygmyPoints, "PygmyPoint", Line(MiddleGroundY, -9f, -7f, -5f, -3f, 3f, 5f, 7f, 9f));
        Lay(ref _sniperPoints, "SniperPoint", Line(UpGroundY, -12f, -9f, -6f, -3f, 3f, 6f, 9f, 12f));
    }

    /// <summary>
    /// Gives a path the scene left without points its default points, as children of this object.
    /// </summary>
    private void Lay(ref Transform[] points, string name, Vector3[] positions)
    {
        // Numbers each point after the path name (TeslaPoint 0 to TeslaPoint 3, for example), then
        // passes the names to the overload that lays the points.
        var names = new string[positions.Length];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = name + " " + i;
        }
        Lay(ref points, names, positions);
    }

    private void Lay(ref Transform[] points, string[] names, Vector3[] positions)
    {
        // A path the scene set with at least one point is kept whole. Defaults never add to or
        // replace scene points, and a scene path may hold any number of points.
        if (points != null && points.Length > 0)
        {
            return;
        }
        // A null or empty path gets one new child for each position. The names array must hold at
        // least as many entries as there are positions.
        points = new Transform[positions.Length];
        for (int i = 0; i < positions.Length; i++)
        {
            points[i] = new GameObject(names[i]).transform;
            // With worldPositionStays false and a local position, each point sits relative to this
            // object, so the world positions the getters return follow this object's transform.
            points[i].SetParent(transform, false);
            points[i].localPosition = positions[i];
        }
    }

    /// <summary>
    /// The ten-point default line at height y, with its columns taken from LineX; the right twin
    /// comes from Mirror.
    /// </summary>
    private static Vector3[] Line(float y)
    {
        return Line(y, LineX);
    }

    /// <summary>
    /// Builds one point for each given x, all at height y, in the given order; with no xs the
    /// result is empty.
    /// </summary>
    private static Vector3[] Line(float y, params float[] xs)
    {
        var line = new Vector3[xs.Length];
        for (int i = 0; i < xs.Length; i++)
        {
            line[i] = new Vector3(xs[i], y);
        }
        return line;
    }

    /// <summary>
    /// A parachute drop: eight points from above the screen down to the landing point, drifting a
    /// little toward the middle on the way.
    /// </summary>
    private static Vector3[] Airborne(float landX, float landY)
    {
        var path = new Vector3[8];
        for (int i = 0; i < path.Length; i++)
        {
            // t runs 0, 1/7, and so on up to 1, so x moves one unit from landX - 1 to landX while
            // y falls from 8 to landY in equal steps. The last point is exactly the landing point.
            float t = i / (path.Length - 1f);
            path[i] = new Vector3(landX - 1f + t, Mathf.Lerp(8f, landY, t));
        }
        return path;
    }

    private static Vector3[] Mirror(Vector3[] path)
    {
        // Builds a new array and leaves the input unchanged, so one left-side shape can be laid
        // and then mirrored from the same array.
        var mirrored = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++)
        {
            mirrored[i] = new Vector3(-path[i].x, path[i].y, path[i].z);
        }
        return mirrored;
    }

    #endregion

    #region Reading paths

    /// <summary>
    /// The positions of points first to last, both included, as a new list.
    /// </summary>
    private static List<Vector3> Positions(Transform[] points, int first, int last)
    {
        var path = new List<Vector3>();
        // first is clamped to 0, and the loop also stops at the array's end. So a last past the
        // end stops at the last point, and a first past the end or above last gives an empty list.
        // Example: with ten points, first 2 and last 3 give two positions, x = -7 and -5 on the
        // default left line.
        for (int i = Mathf.Max(first, 0); i <= last && i < points.Length; i++)
        {
            // position is the world position at the time of the call, so moving a point or this
            // object between calls changes later results.
            path.Add(points[i].position);
        }
        return path;
    }

    private static List<Vector3> Positions(Transform[] points)
    {
        // An empty array gives last = -1 and so an empty list.
        return Positions(points, 0, points.Length - 1);
    }

    private static List<Vector3> Positions(Transform[] points, int first)
    {
        return Positions(points, first, points.Length - 1);
    }

    /// <summary>
    /// Moves every point of the path by up to half a unit each way, so units sent along the same
    /// path do not overlap; the list given is left as it was.
    /// </summary>
    public static List<Vector3> AddPathNoise(List<Vector3> path)
    {
        var noisy = new List<Vector3>(path.Count);
        foreach (var point in path)
        {
            // Random.Range with float bounds includes both ends, so each point moves by at most
            // 0.5 in x and in y, and z is kept. Each call gives new offsets drawn from
            // UnityEngine.Random's state.
            noisy.Add(point + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0f));
        }
        return noisy;
    }

    public List<Vector3> GetEmptyPath()
    {
        // A fresh list on every call, so a caller may fill it.
        return new List<Vector3>();
    }

    #endregion

    #region Ground

    /// <summary>
    /// The whole ground line of a side. There is no lane under the middle one, so Lower gives the
    /// middle line as well.
    /// </summary>
    public List<Vector3> GetGroundWaypointsBy(bool isLeft, WayHight hight)
    {
        return isLeft ? GetLeftMiddleLine() : GetRightMiddleLine();
    }

    public List<Vector3> GetLeftMiddleLine() { return Positions(_leftMiddleGroundLine); }
    public List<Vector3> GetLeftUpLine() { return Positions(_leftUpGroundLine); }
    public List<Vector3> GetRightMiddleLine() { return Positions(_rightMiddleGroundLine); }
    public List<Vector3> GetRightUpLine() { return Positions(_rightUpGroundLine); }

    public List<Vector3> GetLeftMiddleGroundLineRespToEnd() { return Positions(_leftMiddleGroundLine); }
    /// <summary>
    /// Legs share their boundary point: RespToLeftFirst ends on index 2 and LeftFirstToLeftSecond
    /// starts on it, so chained legs meet without a gap. With the defaults this leg holds three
    /// points, at x = -14, -11 and -7.
    /// </summary>
    public List<Vector3> GetLeftMiddleGroundLineRespToLeftFirst() { return Positions(_leftMiddleGroundLine, 0, _groundFirstShotPoint); }
    public List<Vector3> GetLeftMiddleGroundRespToLeftSecond() { return Positions(_leftMiddleGroundLine, 0, _groundSecondShotPoint); }
    public List<Vector3> GetLeftMiddleGroundLeftFirstToLeftSecond() { return Positions(_leftMiddleGroundLine, _groundFirstShotPoint, _groundSecondShotPoint); }
    public List<Vector3> GetLeftMiddleGroundLeftFirstToEnd() { return Positions(_leftMiddleGroundLine, _groundFirstShotPoint); }
    public List<Vector3> GetLeftMiddleGroundLeftSecondToEnd() { return Positions(_leftMiddleGroundLine, _groundSecondShotPoint); }
    /// <summary>
    /// From the melee mark to the end: indices 4 to 9 of the default line give six points, from x =
    /// -3 to 14.
    /// </summary>
    public List<Vector3> GetLeftMiddleGroundLeftMeleeToEnd() { return Positions(_leftMiddleGroundLine, _groundMeleePoint); }

    public List<Vector3> GetLeftUpGroundLineRespToEnd() { return Positions(_leftUpGroundLine); }
    public List<Vector3> GetLeftUpGroundLineRespToLeftFirst() { return Positions(_leftUpGroundLine, 0, _groundFirstShotPoint); }
    public List<Vector3> GetLeftUpGroundRespToLeftSecond() { return Positions(_leftUpGroundLine, 0, _groundSecondShotPoint); }
    public List<Vector3> GetLeftUpGroundLeftFirstToLeftSecond() { return Positions(_leftUpGroundLine, _groundFirstShotPoint, _groundSecondShotPoint); }
    public List<Vector3> GetLeftUpGroundLeftFirstToEnd() { return Positions(_leftUpGroundLine, _groundFirstShotPoint); }
    public List<Vector3> GetLeftUpGroundLeftSecondToEnd() { return Positions(_leftUpGroundLine, _groundSecondShotPoint); }
    public List<Vector3> GetLeftUpGroundLeftMeleeToEnd() { return Positions(_leftUpGroundLine, _groundMeleePoint); }

    public List<Vector3> GetRightMiddleGroundLineRespToEnd() { return Positions(_rightMiddleGroundLine); }
    /// <summary>
    /// Slices the same way as the left lines. On the mirrored defaults index 2 is x = 7, so the leg
    /// from spawn runs through 14, 11 and 7.
    /// </summary>
    public List<Vector3> GetRightMiddleGroundLineRespToRightFirst() { return Positions(_rightMiddleGroundLine, 0, _groundFirstShotPoint); }
    public List<Vector3> GetRightMiddleGroundRespToRightSecond() { return Positions(_rightMiddleGroundLine, 0, _groundSecondShotPoint); }
    public List<Vector3> GetRightMiddleGroundRightFirstToRightSecond() { return Positions(_rightMiddleGroundLine, _groundFirstShotPoint, _groundSecondShotPoint); }
    public List<Vector3> GetRightMiddleGroundRightSecondToEnd() { return Positions(_rightMiddleGroundLine, _groundSecondShotPoint); }
    public List<Vector3> GetRightMiddleGroundRightMeleeToEnd() { return Positions(_rightMiddleGroundLine, _groundMeleePoint); }

    public List<Vector3> GetRightUpGroundLineRespToEnd() { return Positions(_rightUpGroundLine); }
    public List<Vector3> GetRightUpGroundLineRespToRightFirst() { return Positions(_rightUpGroundLine, 0, _groundFirstShotPoint); }
    public List<Vector3> GetRightUpGroundRespToRightSecond() { return Positions(_rightUpGroundLine, 0, _groundSecondShotPoint); }
    public List<Vector3> GetRightUpGroundRightFirstToRightSecond() { return Positions(_rightUpGroundLine, _groundFirstShotPoint, _groundSecondShotPoint); }
    public List<Vector3> GetRightUpGroundRightFirstToEnd() { return Positions(_rightUpGroundLine, _groundFirstShotPoint); }
    public List<Vector3> GetRightUpGroundRightSecondToEnd() { return Positions(_rightUpGroundLine, _groundSecondShotPoint); }
    public List<Vector3> GetRightUpGroundRightMeleeToEnd() { return Positions(_rightUpGroundLine, _groundMeleePoint); }

    #endregion

    #region Air

    public List<Vector3> GetLeftFirstAirborneUp() { return Positions(_leftFirstAirborneUp); }
    public List<Vector3> GetLeftFirstAirborneMiddle() { return Positions(_leftFirstAirborneMiddle); }
    public List<Vector3> GetLeftSecondAirborneUp() { return Positions(_leftSecondAirborneUp); }
    public List<Vector3> GetLeftSecondAirborneMiddle() { return Positions(_leftSecondAirborneMiddle); }
    public List<Vector3> GetRightFirstAirborneUp() { return Positions(_rightFirstAirborneUp); }
    public List<Vector3> GetRightFirstAirborneMiddle() { return Positions(_rightFirstAirborneMiddle); }
    public List<Vector3> GetRightSecondAirborneUp() { return Positions(_rightSecondAirborneUp); }
    public List<Vector3> GetRightSecondAirborneMiddle() { return Positions(_rightSecondAirborneMiddle); }

    public List<Vector3> GetLeftHeliRespToLeftFirst() { return Positions(_leftHeliRespToLeftFirst); }
    public List<Vector3> GetLeftHeliRespToLeftSecond() { return Positions(_leftHeliRespToLeftSecond); }
    public List<Vector3> GetShortLeftHeliFirst() { return Positions(_shortLeftHeliFirst); }
    public List<Vector3> GetShortLeftHeliSecond() { return Positions(_shortLeftHeliSecond); }
    public List<Vector3> GetLeftFirstHeliOut() { return Positions(_leftFirstHeliOut); }
    public List<Vector3> GetLeftSecondHeliOut() { return Positions(_leftSecondHeliOut); }
    public List<Vector3> GetRightHeliRespToRightFirst() { return Positions(_rightHeliRespToRightFirst); }
    public List<Vector3> GetRightHeliRespToRightSecond() { return Positions(_rightHeliRespToRightSecond); }
    public List<Vector3> GetShortRightHeliFirst() { return Positions(_shortRightHeliFirst); }
    public List<Vector3> GetShortRightHeliSecond() { return Positions(_shortRightHeliSecond); }
    public List<Vector3> GetRightFirstHeliOut() { return Positions(_rightFirstHeliOut); }
    public List<Vector3> GetRightSecondHeliOut() { return Positions(_rightSecondHeliOut); }

    public List<Vector3> GetHeavyCopterWaypoints(bool isLeft)
    {
        // The side alone picks the array, and the whole crossing is returned.
        return Positions(isLeft ? _leftHeavyCopterPath : _rightHeavyCopterPath);
    }

    public List<Vector3> GetLeftPlaneRespToEnd() { return Positions(_leftPlaneRespToEnd); }
    public List<Vector3> GetLeftPlaneLeftBombToEnd() { return Positions(_leftPlaneLeftBombToEnd); }
    public List<Vector3> GetRightPlaneRespToEnd() { return Positions(_rightPlaneRespToEnd); }
    public List<Vector3> GetRightPlaneRightBombToEnd() { return Positions(_rightPlaneRightBombToEnd); }

    public List<Vector3> GetLeftRocketWaypoints() { return Positions(_leftRocketPath); }
    public List<Vector3> GetLeftUpRocketWaypoints() { return Positions(_leftUpRocketPath); }
    public List<Vector3> GetRightRocketWaypoints() { return Positions(_rightRocketPath); }
    public List<Vector3> GetRightUpRocketWaypoints() { return Positions(_rightUpRocketPath); }

    public List<Vector3> GetLeftKatyushaRocketPath() { return Positions(_leftKatyushaRocketPath); }
    public List<Vector3> GetLeftUpKatyushaRocketPath() { return Positions(_leftUpKatyushaRocketPath); }
    public List<Vector3> GetRightKatyushaRocketPath() { return Positions(_rightKatyushaRocketPath); }
    public List<Vector3> GetRightUpKatyushaRocketPath() { return Positions(_rightUpKatyushaRocketPath); }

    /// <summary>
    /// The points a zeppelin's window of recent picks names, in order: 0 to 3 are its shot points,
    /// 4 is where it comes in from its side, and -1 (a slot not filled yet) is left out.
    /// </summary>
    public List<Vector3> GetZeppelinLeftPath(int[] pathPoints)
    {
        // Element 0 of the start array is read on every call, so the start array needs at least
        // one point; the defaults give it one.
        return ShotPointsPath(_zeppelinShotPoints, _zeppelinLeftStart[0], pathPoints);
    }

    public List<Vector3> GetZeppelinRightPath(int[] pathPoints)
    {
        return ShotPointsPath(_zeppelinShotPoints, _zeppelinRightStart[0], pathPoints);
    }

    public List<Vector3> GetSpaceZeppelinLeftPath(int[] pathPoints)
    {
        return ShotPointsPath(_spaceZeppelinShotPoints, _spaceZeppelinLeftStart[0], pathPoints);
    }

    public List<Vector3> GetSpaceZeppelinRightPath(int[] pathPoints)
    {
        return ShotPointsPath(_spaceZeppelinShotPoints, _spaceZeppelinRightStart[0], pathPoints);
    }

    /// <summary>
    /// Each pick becomes a position: 0 to Length - 1 names a shot point, exactly Length names the
    /// start, and any other value, -1 included, is skipped. Example with four shot points: picks
    /// {4, 1, -1, 3} give the start, shot point 1 and shot point 3. Order and repeats are kept as
    /// given.
    /// </summary>
    private static List<Vector3> ShotPointsPath(Transform[] shotPoints, Transform start, int[] pathPoints)
    {
        var path = new List<Vector3>();
        foreach (int point in pathPoints)
        {
            if (point >= 0 && point < shotPoints.Length)
            {
                path.Add(shotPoints[point].position);
            }
            else if (point == shotPoints.Length)
            {
                // The start's index follows the shot count, so a scene with five shot points moves
                // the start to pick 5.
                path.Add(start.position);
            }
        }
        return path;
    }

    #endregion

    #region Space

    /// <summary>
    /// Picks one of the four space lines by side and height; the middle line is chosen whenever
    /// isUp is false.
    /// </summary>
    private Transform[] SpaceLine(bool isLeft, bool isUp)
    {
        if (isLeft)
        {
            return isUp ? _leftUpSpaceLine : _leftMiddleSpaceLine;
        }
        return isUp ? _rightUpSpaceLine : _rightMiddleSpaceLine;
    }

    public List<Vector3> GetSpacePathToFirstShootPoint(bool isLeft, bool isUp)
    {
        // From the spawn point through the first shot mark, both included. With the defaults this
        // is three points ending at x = -7 on the left or 7 on the right.
        return Positions(SpaceLine(isLeft, isUp), 0, _spaceFirstShotPoint);
    }

    public List<Vector3> GetSpacePathFromFirstToSecondShotPosition(bool isLeft, bool isUp)
    {
        // Both marks are included, so this leg starts where the spawn leg ended and ends where the
        // last leg begins.
        return Positions(SpaceLine(isLeft, isUp), _spaceFirstShotPoint, _spaceSecondShotPoint);
    }

    public List<Vector3> GetSpacePathFromSecondShotPositionToEnd(bool isLeft, bool isUp)
    {
        return Positions(SpaceLine(isLeft, isUp), _spaceSecondShotPoint);
    }

    public List<Vector3> GetSpaceSwordsManPath(bool isLeft, bool isUp)
    {
        // Swordsmen and TNT men get the same whole line as the shooters, with no stop at the
        // marks, as a new list on each call.
        return Positions(SpaceLine(isLeft, isUp));
    }

    public List<Vector3> GetSpaceTntmanPath(bool isLeft, bool isUp)
    {
        return Positions(SpaceLine(isLeft, isUp));
    }

    public List<Vector3> GetSpecialSpaceMissilePath(bool isLeft)
    {
        return Positions(isLeft ? _leftSpecialSpaceMissilePath : _rightSpecialSpaceMissilePath);
    }

    public Transform LeftSpaceShipSpawnPoint
    {
        // Only the first spawn point is read, even when the scene sets more.
        get { return _leftSpaceShipSpawnPoint[0]; }
    }

    public Transform RightSpaceShipSpawnPoint
    {
        get { return _rightSpaceShipSpawnPoint[0]; }
    }

    /// <summary>
    /// One of the side's meteorite spawn points, picked at random.
    /// </summary>
    public Vector3 GetLeftMeteorSpawnPoint
    {
        // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
        // Length - 1. With the three default points each one has a one-in-three chance.
        get { return LeftMeteoriteSpawnPoints[Random.Range(0, LeftMeteoriteSpawnPoints.Length)].position; }
    }

    public Vector3 GetRightMeteorSpawnPoint
    {
        get { return RightMeteoriteSpawnPoints[Random.Range(0, RightMeteoriteSpawnPoints.Length)].position; }
    }

    /// <summary>
    /// A Tesla point by index. An index past the points (a Tesla that has not moved yet) gives
    /// where it comes in from its side.
    /// </summary>
    public Vector3 GetTeslaPoint(int index, bool isLeft)
    {
        // Any index outside 0 to Length - 1, negative ones included, falls through to the side's
        // start. With four points, index 4 gives (-15, -4) on the left or (15, -4) on the right,
        // under the default layout.
        if (index >= 0 && index < TeslaPoints.Length)
        {
            return TeslaPoints[index].position;
        }
        return (isLeft ? _teslaLeftStart[0] : _teslaRightStart[0]).position;
    }

    public Vector3 GetTeslaGoopaloPoint(int index)
    {
        // No range check here: with the default two points the index must be 0 or 1, or the array
        // access throws.
        return TeslaGoopaloPoints[index].position;
    }

    #endregion

    #region Water

    public List<Vector3> GetLeftShipLine() { return Positions(_leftShipLine); }
    public List<Vector3> GetRightShipLine() { return Positions(_rightShipLine); }
    public List<Vector3> GetLeftSubmarineRespToEnd() { return Positions(_leftSubmarineRespToEnd); }
    public List<Vector3> GetRightSubmarineRespToEnd() { return Positions(_rightSubmarineRespToEnd); }
    public List<Vector3> GetLeftUpSubmarineBossRespToEnd() { return Positions(_leftUpSubmarineBossRespToEnd); }
    public List<Vector3> GetLeftBottomSubmarineBossRespToEnd() { return Positions(_leftBottomSubmarineBossRespToEnd); }
    public List<Vector3> GetRightUpSubmarineBossRespToEnd() { return Positions(_rightUpSubmarineBossRespToEnd); }
    public List<Vector3> GetRightBottomSubmarineBossRespToEnd() { return Positions(_rightBottomSubmarineBossRespToEnd); }

    public List<Vector3> GetWaterSwordsmanLeftUpLine() { return Positions(_leftUpWaterLine); }
    public List<Vector3> GetWaterSwordsmanRightUpLine() { return Positions(_rightUpWaterLine); }

    public List<Vector3> GetWaterSwordsmanPath(bool isLeft, bool isUp)
    {
        // The same whole-line read as the space swordsman, on the water lanes that WaterLine
        // picks.
        return Positions(WaterLine(isLeft, isUp));
    }

    public List<Vector3> GetWaterTntManPath(bool isLeft, bool isUp)
    {
        return Positions(WaterLine(isLeft, isUp));
    }

    /// <summary>
    /// The middle water line is chosen whenever isUp is false.
    /// </summary>
    private Transform[] WaterLine(bool isLeft, bool isUp)
    {
        if (isLeft)
        {
            return isUp ? _leftUpWaterLine : _leftMiddleWaterLine;
        }
        return isUp ? _rightUpWaterLine : _rightMiddleWaterLine;
    }

    /// <summary>
    /// The upper pistoler line is cut at both up marks into three legs, and each leg shares its end
    /// point with the next.
    /// </summary>
    public List<Vector3> GetWaterPistolerLeftUpSpawnToFirstShot() { return Positions(_waterPistolerLeftUp, 0, _waterUpFirstShotPoint); }
    public List<Vector3> GetWaterPistolerLeftUpFirstShotToSecondShot() { return Positions(_waterPistolerLeftUp, _waterUpFirstShotPoint, _waterUpSecondShotPoint); }
    public List<Vector3> GetWaterPistolerLeftUpSecondShotToEnd() { return Positions(_waterPistolerLeftUp, _waterUpSecondShotPoint); }
    /// <summary>
    /// Each bottom line has one stop: spawn to its mark, then mark to end, with the mark's point in
    /// both legs.
    /// </summary>
    public List<Vector3> GetWaterPistolerLeftBottomFirstSpawnToShot() { return Positions(_waterPistolerLeftBottomFirst, 0, _waterBottomFirstShotPoint); }
    public List<Vector3> GetWaterPistolerLeftBottomFirstShotToEnd() { return Positions(_waterPistolerLeftBottomFirst, _waterBottomFirstShotPoint); }
    /// <summary>
    /// The second bottom line uses the second bottom mark, 3 by default, so it stops at x = -5
    /// while the first bottom line stops at x = -7.
    /// </summary>
    public List<Vector3> GetWaterPistolerLeftBottomSecondSpawnToShot() { return Positions(_waterPistolerLeftBottomSecond, 0, _waterBottomSecondShotPoint); }
    public List<Vector3> GetWaterPistolerLeftBottomSecondShotToEnd() { return Positions(_waterPistolerLeftBottomSecond, _waterBottomSecondShotPoint); }

    public List<Vector3> GetWaterPistolerRightUpSpawnToFirstShot() { return Positions(_waterPistolerRightUp, 0, _waterUpFirstShotPoint); }
    public List<Vector3> GetWaterPistolerRightUpFirstShotToSecondShot() { return Positions(_waterPistolerRightUp, _waterUpFirstShotPoint, _waterUpSecondShotPoint); }
    public List<Vector3> GetWaterPistolerRightUpSecondShotToEnd() { return Positions(_waterPistolerRightUp, _waterUpSecondShotPoint); }
    public List<Vector3> GetWaterPistolerRightBottomFirstSpawnToShot() { return Positions(_waterPistolerRightBottomFirst, 0, _waterBottomFirstShotPoint); }
    public List<Vector3> GetWaterPistolerRightBottomFirstShotToEnd() { return Positions(_waterPistolerRightBottomFirst, _waterBottomFirstShotPoint); }
    public List<Vector3> GetWaterPistolerRightBottomSecondSpawnToShot() { return Positions(_waterPistolerRightBottomSecond, 0, _waterBottomSecondShotPoint); }
    public List<Vector3> GetWaterPistolerRightBottomSecondShotToEnd() { return Positions(_waterPistolerRightBottomSecond, _waterBottomSecondShotPoint); }

    #endregion

    #region Spawn and stand points

    public List<Vector3> GetBeesTroopSpawnPoints
    {
        // A new list of all bee spawn positions on every read, in the order they were laid.
        get { return Positions(_beesTroopSpawnPoints); }
    }

    public List<Vector3> GetPiranhaTroopSpawnPoints
    {
        get { return Positions(_piranhaTroopSpawnPoints); }
    }

    /// <summary>
    /// Both stand-point lists are returned whole, as new lists in the order they were laid.
    /// </summary>
    public List<Vector3> GetPygmyPoints() { return Positions(_pygmyPoints); }
    public List<Vector3> GetSniperPoints() { return Positions(_sniperPoints); }

    #endregion
}
