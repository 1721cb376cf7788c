/*
 * Drives a mini-boss helicopter that flies a DOTween path across the screen and drops airborne
 * enemy units along the way. InitializeControl reads stats and wave data, spaces the drops, starts
 * the path tween and launches UnitsSpawning, which polls the tween's progress every frame and
 * calls AnimateShoot at evenly spaced fractions of the path. Clicks, nuclear use and swipes lower
 * Health. When Health reaches zero, DeadAnim and start_death_sequence turn off its colliders,
 * scatter or float off the debris, and swap the live object for the dead one. Finishing the path
 * destroys the copter's parent object.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class HeavyCopter : WaterUnitControl
{
    public tk2dSpriteAnimator add_dead_anim_1;
    public tk2dSpriteAnimator add_dead_anim_2;
    float multiplyer = 50;
    [SerializeField]
    Transform _spawnPosition;
    Vector3 local_scale;
    int _jumps;
    /// <summary>
    /// Units still to drop. UnitsSpawning lowers it at every threshold it crosses, even when
    /// AnimateShoot declines to spawn. AnimateShoot refuses to spawn once it is zero or less.
    /// </summary>
    int _unitsInCopter;
    bool phase1;
    bool phase2;
    HeavyCopterStats heavyCopterStats;
    /// <summary>
    /// Number of thresholds already passed. The next drop comes at spawnBorder + unitSpawnStep *
    /// (unitsSpawned + 1) of the path.
    /// </summary>
    int unitsSpawned;

    /// <summary>
    /// Fraction of the path between two drops, set once in InitializeControl.
    /// </summary>
    float unitSpawnStep;
    /// <summary>
    /// Fraction of the path at each end where no drop threshold falls. It stays 0 except in the
    /// water world, where it is 0.15.
    /// </summary>
    float spawnBorder;
    /// <summary>
    /// Path tween created in StartMoving. Its ElapsedPercentage is the clock that UnitsSpawning
    /// compares against.
    /// </summary>
    Tweener tween;
    bool shortPath;
    EnemyStats _enemyStats;
    [SerializeField]
    HealsBar healsBar;

    [SerializeField]
    GameObject[] _brokenParts;
    [SerializeField]
    GameObject[] _floatingParts;
    [SerializeField]
    GameObject[] _floatingPartsFlipped;

    protected override void InitializeControl()
    {

        // Nudges depth by up to 0.01 either way, so copters spawned at the same spot get different
        // z values.
        transform.Translate(Vector3.forward * UnityEngine.Random.Range(-0.01f, 0.01f));
        UnitName = "HeavyCopter";
        ThisUnitType = UnitType.HeavyCopter;
        heavyCopterStats = (HeavyCopterStats) Stats;
        _enemyStats = EnemyStats.Instance;
        Health = heavyCopterStats.Heals;
        SoundManager.PlaySFXLoop(EnemyStateLife,"Heli", true);
        ClickForceMultiplier = _enemyStats.GetClickForce(UnitType.HeavyCopter);
        SwipeForceMultiplier = _enemyStats.GetSwipeForce(UnitType.HeavyCopter);
        FlowForceMultiplier = _enemyStats.GetFlowForce(UnitType.HeavyCopter);
        //Plane water current moving only in X axies
        waterCurrent = UnityEngine.Random.Range(1.2f, 3.6f) 
            * (UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1);

        moveSpeedModifier = heavyCopterStats.speed;
        UnitParent = gameObject.transform.parent.gameObject;
        EnemyType = EnemyType.MiniBoss;
        moveSpeed *= moveSpeedModifier;
        // Nuclear use is routed to UnitClicked(int). OnDestroy and start_death_sequence both
        // remove this handler.
        GameController.OnNuclearUse += UnitClicked;
        if (PlayerData.Instance.CurrentWorld == WorldType.CityWorld)
        {
            var waveData = (ClassicWave) Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);
            _unitsInCopter = waveData.HeavyCopters.UnitsInCopter;
        }
        else if (PlayerData.Instance.CurrentWorld == WorldType.WaterWorld)
        {
            var waveData = (WaterWave) Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);
            _unitsInCopter = waveData.HeavyCopters.UnitsInCopter;
            spawnBorder = 0.15f;
        }

        // Splits the unpadded span into count + 1 equal steps. For example, in the water world
        // with 3 units: (1 - 0.3) / 4 = 0.175, so drops happen at 0.325, 0.5 and 0.675 of the
        // path. In the city world with 3 units, the step is 0.25 and drops come at 0.25, 0.5 and
        // 0.75.
        unitSpawnStep = (1 - spawnBorder - spawnBorder) / (_unitsInCopter + 1);
        healsBar.Initialization((int)Health);
        // Flip things on right side
        if (!SpawnFromLeft)
        {
            healsBar.transform.localPosition = new Vector3(1.5f,0.3f, 0);
            healsBar.transform.localEulerAngles = new Vector3(0, 180,0);
            DeadClickAnim.transform.localPosition += Vector3.forward * 0.02f;
        }
        // A non-positive count from wave data is logged and replaced by one unit.
        if (_unitsInCopter <= 0)
        {
            Debug.LogError("Units In Heavy Copter < = 0 in " + Waves.CurrentUsedWaveId + " Wave");
            _unitsInCopter = 1;
        }

        // The tween must exist before UnitsSpawning starts, because StartCoroutine runs the
        // coroutine up to its first yield at once, and that first pass already reads tween.
        StartMoving();
        StartCoroutine(UnitsSpawning());
        if (UnitIsMagic)
        {
            AliveTk2DAnimator.transform.GetComponent<Animation>().Play();
        }
        // The tutorial command runs only while the prefs key is absent, and setting the key keeps
        // it from running again.
        if (!ObscuredPrefs.HasKey("HeavyCopterTutorial"))
        {
            var commandInvoker = new CommandInvoker();
            var receiver = FindObjectOfType<TutorialReceiver>();
            ICommand command = new HeavyCopterTutorialCmd(receiver);
            commandInvoker.SetCommand(command);
            commandInvoker.Run();
            ObscuredPrefs.SetBool("HeavyCopterTutorial", true);
        }
    }

    /// <summary>
    /// Resolves the UnitControl on the colliding object or one of its parents. The result is then
    /// passed to UnitHitedBy, unless the copter is already dead.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (Health <= 0)
            return;
        var unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }   
        // A unit in stone mode is ignored when checkSpeed holds, so it passes through without
        // hitting the copter.
        if (unit != null && unit.StoneModeActive && checkSpeed())
            return;
        UnitHitedBy(unit);
    }
    
    /// <summary>
    /// Repeats the enter logic for every frame that a collider stays inside, so a lingering unit
    /// keeps being reported.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (Health <= 0)
            return;
        var unit = coll.gameObject.GetComponent<UnitControl>();
        if (unit == null)
        {
            unit = coll.GetComponentInParent<UnitControl>();
        }
        if (unit != null && unit.StoneModeActive && checkSpeed())
            return;
        UnitHitedBy(unit);
    }

    public override void PlayHitSound()
    {
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
    }

    void StartMoving()
    {
        // The side-specific waypoint list. The copter is placed on its first point before the
        // tween starts, so it does not slide in from its old position.
        var LandingPath = waypoint.GetHeavyCopterWaypoints(SpawnFromLeft);
        AliveTk2DAnimator.Play("Fly");
        UnitParent.transform.localPosition = LandingPath[0];
        // The tween is speed based, so moveSpeed is a speed and not a duration. It uses a
        // CatmullRom curve with linear easing and turns the copter to face along the path.
        // Reaching the end calls DestroyUnitNow.
        tween = 
            UnitParent.transform.DOLocalPath(LandingPath.ToArray(), moveSpeed, PathType.CatmullRom)
            .SetSpeedBased()
            .SetEase(Ease.Linear)
            .SetLookAt(0.1f).OnComplete(DestroyUnitNow);
    }
    
    /// <summary>
    /// Unregisters the unit from the controller's created-units collection, then destroys the
    /// parent object along with the copter under it.
    /// </summary>
    void DestroyUnitNow()
    {
        GameController.RemoveFromCreatedUnitsCollection(UnitName,UnitId);
        Destroy(UnitParent);

    }
    
    IEnumerator UnitsSpawning()
    {
        var unitsSpawning = true;
        // The flag is never cleared, so the loop ends only through the Health check below or when
        // the object is destroyed.
        while (unitsSpawning)
        { 
            if (Health <= 0)
                yield break;
            // At most one drop per frame. Once all N thresholds are passed, the next one is
            // spawnBorder + (1 - 2 * spawnBorder) = 1 - spawnBorder, and AnimateShoot returns
            // early there because the count is already zero.
            if (tween.ElapsedPercentage() >= spawnBorder + unitSpawnStep * (unitsSpawned + 1))
            {
                AnimateShoot();
                _unitsInCopter--;
                unitsSpawned++;
            }   
            yield return null;
        }
    }

    /// <summary>
    /// Time-based alternative to UnitsSpawning. It drops one unit after each delay and reschedules
    /// itself while the copter is alive and more than one unit remains.
    /// </summary>
    IEnumerator SpawnUnits(float SpawnDelay)
    {
        yield return new WaitForSeconds(SpawnDelay);
        AnimateShoot();
        _unitsInCopter--;
        if (Health > 0 && _unitsInCopter > 1)
            StartCoroutine(SpawnUnits(SpawnDelay));
    }

    /// <summary>
    /// Picks the path point whose x is closest to the spawn point. It skips points lying farther
    /// out on the spawn's side of zero. For example, with spawn x = -2 and points at -3, -1.5 and
    /// 0, it skips -3 and returns the index of -1.5 (distance 0.5). If no point qualifies, it
    /// returns 0.
    /// </summary>
    int FindLandingPointId(List<Vector3> path)
    {
        var LocalPath = path;
        var distance = float.PositiveInfinity;
        var landindPointId = 0;
        for (var i = 0; i < LocalPath.Count; i++)
        {
            if (_spawnPosition.position.x < 0)
                if (LocalPath[i].x < _spawnPosition.position.x)
                    continue;
            if (_spawnPosition.position.x > 0)
                if (LocalPath[i].x > _spawnPosition.position.x)
                    continue;
            var tmpDistance = Mathf.Abs(_spawnPosition.position.x - LocalPath[i].x);
            if (distance > tmpDistance)
            {
                distance = tmpDistance;
                landindPointId = i;
            }
        }

        return landindPointId;
    }

    /// <summary>
    /// Removes the first and last element Times times from the list passed in, in place, and
    /// returns that same list. The list needs at least 2 * Times elements.
    /// </summary>
    List<Vector3> RemoveFirstAndLastIndexInPathTimes(List<Vector3> Path, int Times)
    {
        for (int i = 0; i < Times; i++)
        {
            Path.RemoveAt(0);
            Path.RemoveAt(Path.Count - 1);
        }
        
        return Path;
    }

    /// <summary>
    /// Builds a six-point landing path from the drop point to the chosen point on the up line. The
    /// up line is first trimmed by two points at each end.
    /// </summary>
    List<Vector3> GeneratePath()
    {
        var GeneratedPath = new List<Vector3>();
        List<Vector3> LocalPath;
        int landindPointId;
        if (SpawnFromLeft)
        {
            LocalPath = waypoint.GetLeftUpLine();
            LocalPath = RemoveFirstAndLastIndexInPathTimes(LocalPath, 2);
            landindPointId = FindLandingPointId(LocalPath);
        }
        else
        {
            LocalPath = waypoint.GetRightUpLine();
            LocalPath = RemoveFirstAndLastIndexInPathTimes(LocalPath, 2);
            landindPointId  = FindLandingPointId(LocalPath);
        }
        var distance = LocalPath[landindPointId] - _spawnPosition.position;
        Vector3.Normalize(distance);
        var magnitude = distance.magnitude;
        GeneratedPath.Add(_spawnPosition.position);
        // Midpoint of the straight line. The points added next sit at 1/4, 1/2, 3/4 and 7/8 of the
        // way. For example, from (0,4) to (4,0) they are (1,3), (2,2), (3,1) and (3.5,0.5), and
        // the landing point (4,0) comes last.
        var middle = new Vector3((_spawnPosition.position.x + LocalPath[landindPointId].x) / 2,
            (_spawnPosition.position.y + LocalPath[landindPointId].y) / 2);
        GeneratedPath.Add(new Vector3((_spawnPosition.position.x + middle.x) / 2, ((_spawnPosition.position.y + middle.y) / 2)));
        GeneratedPath.Add(middle);
        GeneratedPath.Add(new Vector3((LocalPath[landindPointId].x + middle.x) / 2, (LocalPath[landindPointId].y + middle.y) / 2));
        // The 7/8 point is the average of the landing point and the 3/4 point just added at the
        // end of the list.
        GeneratedPath.Add(new Vector3((LocalPath[landindPointId].x + GeneratedPath[GeneratedPath.Count - 1].x) / 2, (LocalPath[landindPointId].y + GeneratedPath[GeneratedPath.Count - 1].y) / 2));
        GeneratedPath.Add(LocalPath[landindPointId]);
        return GeneratedPath;
    }
    
    /// <summary>
    /// Water version with only two points. The up line is trimmed by one point at each end.
    /// </summary>
    List<Vector3> GenerateWaterPath()
    {
        var GeneratedPath = new List<Vector3>();
        List<Vector3> LocalPath;
        int landindPointId;
        if (SpawnFromLeft)
        {
            LocalPath = waypoint.GetWaterSwordsmanLeftUpLine();
            LocalPath = RemoveFirstAndLastIndexInPathTimes(LocalPath, 1);
            landindPointId = FindLandingPointId(LocalPath);
        }
        else
        {
            LocalPath = waypoint.GetWaterSwordsmanRightUpLine();
            LocalPath = RemoveFirstAndLastIndexInPathTimes(LocalPath, 1);
            landindPointId = FindLandingPointId(LocalPath);
        }
        var distance = LocalPath[landindPointId] - _spawnPosition.position;
        Vector3.Normalize(distance);
        var magnitude = distance.magnitude;
        GeneratedPath.Add(_spawnPosition.position);
        // Drops straight down at the spawn point's x, to the landing point's y and z.
        GeneratedPath.Add(new Vector3(_spawnPosition.position.x, LocalPath[landindPointId].y, LocalPath[landindPointId].z));
        return GeneratedPath;
    }

    /// <summary>
    /// Spawns one airborne unit, unless spawning is off, the copter is dead, it is empty, or the
    /// map already holds the mode's limit of units.
    /// </summary>
    protected void AnimateShoot()
    {

        if (!GameController.spawn)
        {
            return;
        }
        if (Health <= 0)
        {
            return;
        }

        if (_unitsInCopter <= 0)
        {
            return;
        }

        // Each game mode caps the units on the map with its own counter, and other modes have no
        // cap.
        if (PlayerData.Instance.CurrentGameMode == GameModeType.StoryMode)
        {
            if (GameController.GetUnitsCountOnMap() >= GameController.NeedToKill)
            {
                return;
            }
            
        }
        else if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
        {
            if (GameController.GetUnitsCountOnMap() >= GameController.TimeModeEnemyCounter)
            {
                return;
            }
        }
        else if (PlayerData.Instance.CurrentGameMode == GameModeType.SurvivalMode)
        {
            if (GameController.GetUnitsCountOnMap() >= GameController.ReverseCounter)
            {
                return;
            }
        }

        // Pistoler is the fallback when the world is neither city nor water. Otherwise the type is
        // a weighted random pick from the current wave's copter data.
        var unitToSpawn = AirbornUnits.Pistoler;
        if (PlayerData.Instance.CurrentWorld == WorldType.CityWorld)
        {
            var tmpData = (ClassicWave) Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);
            unitToSpawn = PlayerData.ReturnRandomByWeight(tmpData.HeavyCopters.UnitsToSpawn,
                tmpData.HeavyCopters.UnitsToSpawnWeight);
        }
        else if (PlayerData.Instance.CurrentWorld == WorldType.WaterWorld)
        {
            var tmpData = (WaterWave) Waves.Instance.GetWaveData(Waves.CurrentUsedWaveId);
            unitToSpawn = PlayerData.ReturnRandomByWeight(tmpData.HeavyCopters.UnitsToSpawn,
                tmpData.HeavyCopters.UnitsToSpawnWeight);
        }
        // City unit types get the curved GeneratePath, and water unit types get the vertical
        // GenerateWaterPath. Each spawned unit uses this copter's enemy level.
        switch (unitToSpawn)
        {
            case AirbornUnits.Swordsman:
                ((Swordsman)GameController.Spawn_phys_Airborne("swordsman", _enemyStats.GetStats(UnitType.Swordsman, Stats.EnemyLevel))).initializeAirborneControl(SpawnUper,SpawnFromLeft, GeneratePath());
                break;
            case AirbornUnits.TntMan:
                ((TntMan)GameController.Spawn_phys_Airborne("tntMan", _enemyStats.GetStats(UnitType.TNTMan, Stats.EnemyLevel))).initializeAirborneControl(SpawnUper,SpawnFromLeft, GeneratePath());
                break;
            case AirbornUnits.Pistoler:
                ((Pistoler)GameController.Spawn_phys_Airborne("pistoler", _enemyStats.GetStats(UnitType.Pistoler, Stats.EnemyLevel))).InitializeAirborneControl(SpawnUper,SpawnFromLeft, GeneratePath());
                break;
            case AirbornUnits.Rifleman:
                ((Rifleman)GameController.Spawn_phys_Airborne("Rifleman", _enemyStats.GetStats(UnitType.Rifleman, Stats.EnemyLevel))).InitializeAirborneControl(SpawnUper,SpawnFromLeft, GeneratePath());
                break;
            case AirbornUnits.WaterSwordsman:
                ((WaterSwordsman)GameController.Spawn_phys_Airborne("WaterSwordsman", _enemyStats.GetStats(UnitType.WaterSwordsman, Stats.EnemyLevel))).initializeAirborneControl(SpawnUper,SpawnFromLeft, GenerateWaterPath());
                break;
            case AirbornUnits.WaterTntMan:
                ((WaterTntMan)GameController.Spawn_phys_Airborne("WaterTntMan", _enemyStats.GetStats(UnitType.WaterTntMan, Stats.EnemyLevel))).initializeAirborneControl(SpawnUper,SpawnFromLeft, GenerateWaterPath());
                break;
            case AirbornUnits.WaterPistoler:
                ((WaterPistoler)GameController.Spawn_phys_Airborne("WaterPistoler", _enemyStats.GetStats(UnitType.WaterPistoler, Stats.EnemyLevel))).InitializeAirborneControl(SpawnUper,SpawnFromLeft, GenerateWaterPath());
                break;
            case AirbornUnits.WaterRifleman:
                ((WaterRifleman)GameController.Spawn_phys_Airborne("WaterRifleman", _enemyStats.GetStats(UnitType.WaterRifleman, Stats.EnemyLevel))).InitializeAirborneControl(SpawnUper,SpawnFromLeft, GenerateWaterPath());
                break;
            default:
                Debug.LogError("for unit " + unitToSpawn + " Dont setted spawn");
                break;
        }
    }
    
    /// <summary>
    /// Ignores hits once dead. Otherwise it lowers Health, updates and briefly shows the health
    /// bar, then plays the hit sound and touch animation.
    /// </summary>
    public void GetDamage(int damage)
    {
        if (Health <= 0)
            return;
        Health -= damage;
        healsBar.TakeDamage(damage);
        healsBar.HideHeals(1);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        TouchAnim();
    }
    /// <summary>
    /// Only in the water world. It detaches each part to the non-unit container, makes its body
    /// dynamic, gives it a FloatingPart driven by the flow force, and schedules its removal with
    /// DestroyAfter(40).
    /// </summary>
    private void RemoveParts(GameObject[] parts)
    {
        if (PlayerData.Instance.CurrentWorld == WorldType.WaterWorld)
        {
            foreach (var part in parts)
            {
                part.transform.parent = GameController.NotAUnits;

                var delete = part.AddComponent<DestroyByTime>();
                delete.DestroyAfter(40);
                part.GetComponent<Rigidbody2D>().isKinematic = false;
                var floating = part.AddComponent<FloatingPart>();
                floating.SetParameters(GameController,FlowForceMultiplier);
            }
        }
    }
    /// <summary>
    /// Throws every part with one impulse of direction * force, after zeroing its velocity and spin
    /// so earlier motion does not add to the throw.
    /// </summary>
    private void Exploude(GameObject[] parts, Vector3 forseDirection, float exploadeForse)
    {
        if (parts.Length <= 0)
        {
            Debug.LogError("Parts Not Setted");
            return;
        }
        float Force = exploadeForse;
        for (int i = 0; i < parts.Length; i++)
        {
            var part = parts[i].GetComponent<Rigidbody2D>();
            part.isKinematic = false;
            part.velocity = Vector3.zero;
            part.angularVelocity = 0;
            part.AddForce(forseDirection * Force , ForceMode2D.Impulse);
            DestroyPartAfterTime(parts[i],3f);
        }
    }
    
    /// <summary>
    /// A part that already has DestroyByTime or ChangeLayerByTime is left alone. This covers
    /// floating parts set up by RemoveParts and parts handled in an earlier call.
    /// </summary>
    private void DestroyPartAfterTime(GameObject part,float timeToChangeLayer)
    {
        var destroyByTime = part.GetComponent<DestroyByTime>();
        var changeLayerByTime = part.GetComponent<ChangeLayerByTime>();
        if (destroyByTime || changeLayerByTime)
            return;
        
        // Moving the part under UnitParent's parent means destroying UnitParent no longer takes
        // the part with it.
        part.transform.parent = UnitParent.transform.parent;
        part.AddComponent<DestroyByTime>();
        part.AddComponent<ChangeLayerByTime>().ChangeLayerAfter(timeToChangeLayer, LayerMask.NameToLayer("UnderGround"));
    }
    
    /// <summary>
    /// Handles clicks and nuclear use. Surviving damage ends here. The killing hit hides the bar,
    /// runs the base click logic, pushes the copter down with the click force and plays the wreck
    /// effects.
    /// </summary>
    public void UnitClicked(int damage)
    {
        if (Health <= 0)
        {
            return;
        }
        GetDamage(damage,healsBar);
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        if (Health > 0)
        {
            return;
        }
        healsBar.HideHeals(0f);
        base.UnitClicked();
        PushDown(ClickForceMultiplier);
        DeadAnim();
    }
    
    /// <summary>
    /// A plain click deals one point of damage.
    /// </summary>
    public override void UnitClicked()
    {
        UnitClicked(1);
    }
    
    public override void UnitSwiped(bool isSecondary = false)
    {
        if (Health <= 0)
        {
            return;
        }
        // The fury booster swaps the usual one point for the configured heavy-copter fury damage.
        var damage = GameController.BoosterFuryActivated ? EnemyStats.Instance.HeavyCopterFuryDamage : 1;
        GetDamage(damage,healsBar);
        if (Health > 0)
        {
            return;
        }
        healsBar.HideHeals(0f);
        // Kill bookkeeping is done here. This includes the kill count, clearing the magic-unit
        // flag and counting combo kills when the swipe is secondary.
        GameController.Killed++;
        SoundManager.PlaySFX(SoundManager.LoadFromGroup("MetallHit"));
        if(UnitIsMagic) GameController.MagicUnitSpawned = false;
        if(isSecondary)
            GameController.KilledWithCombo++;
        
        DeadAnim();
        start_death_sequence();
        UnitDies();
    }
    
    /// <summary>
    /// Turns off every 2D collider so the trigger handlers stop seeing hits. It then frees the
    /// floating parts and throws the broken parts upward with force 50.
    /// </summary>
    private void DeadAnim()
    {
        var colliders =  gameObject.GetComponents<Collider2D>();
        foreach (var coll in colliders)
        {
            coll.enabled = false;
        }
        var impactDir = Vector3.up;
        RemoveParts(_floatingParts);
        if (!SpawnFromLeft)
        {
            add_dead_anim_1.transform.localPosition += Vector3.back * 0.02f;
        }

        Exploude(_brokenParts,impactDir,50);
    }

    /// <summary>
    /// The Unity null check covers a controller that is already destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (GameController != null)
            GameController.OnNuclearUse -= UnitClicked;
    }

    /// <summary>
    /// Makes the body dynamic so the wreck falls. Outside the water world, each child of the
    /// dead-state object is made dynamic and scheduled to change layer and be destroyed.
    /// </summary>
    public override void start_death_sequence()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        StopCoroutine(UnitsSpawning());
        if (PlayerData.Instance.CurrentWorld != WorldType.WaterWorld)
        {
            foreach (Transform partsWrapper in EnemyStateDead.transform)
            {
                partsWrapper.GetComponent<Rigidbody2D>().isKinematic = false;
                DestroyPartAfterTime(partsWrapper.gameObject,3);

            }
        }
        
        // Hides the live visuals and shows the dead ones. The handler is removed here as well as
        // in OnDestroy, and removing an already removed handler does nothing.
        EnemyStateLife.SetActive(false);
        EnemyStateDead.SetActive(true);
        GameController.OnNuclearUse -= UnitClicked;
        base.start_death_sequence();
    }
}
