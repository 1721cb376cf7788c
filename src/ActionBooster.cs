/*
 * A pickup that shows one booster kind, floats up and shrinks away on its own, and applies that
 * kind's effect to shared game state when picked. Awake caches components, calls Init to choose
 * the sprite, effect tint and label for boosterType, and starts tweens that destroy the object
 * once BoostersModel.Instance.BoosterHideDelay has passed. PickUpBooster dispatches on boosterType
 * to GameController, BoostersModel, UIManager and PlayerData, then clears
 * gameController.actionBoosterSpawned and destroys the object. The RandomBooster kind hands off to
 * FreeSpecialAttack, which draws one effect by weight. StartTimer and Hide drive an optional
 * delayed hide that runs alongside the tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


/// <summary>
/// effect and waves are read during Awake and Init without null checks, so they must be assigned on
/// the object beforehand; gameController is needed by the StartTimer coroutine and by
/// PickUpBooster.
/// </summary>
public class ActionBooster : MonoBehaviour {
	
	/// <summary>
	/// Sprite on this object; Init rewrites its sprite name and scale for each kind.
	/// </summary>
	private tk2dSprite sprite;
	public GameController gameController;
	/// <summary>
	/// Decides both the look set in Init and the effect applied in PickUpBooster. Awake reads it
	/// during instantiation, so a value assigned afterwards shows only once Init is called again.
	/// </summary>
	public Booster boosterType;
	/// <summary>
	/// Second sprite drawn with the booster. Init tints it red (210, 22, 22, 219) for the bombs and
	/// the time-reducing kinds and white otherwise. Its renderer is cached as mrEffect.
	/// </summary>
	public GameObject effect;
	/// <summary>
	/// Text label that Init shows only for the skip and time kinds, with a per-kind text.
	/// </summary>
	public tk2dTextMesh waves;
	private tk2dSpriteCollectionData _boosterCollection;

	
	/// <summary>
	/// Together with mrEffect, button and waves this renderer makes up the visible, clickable
	/// state. Hide and WaitToDestroy switch that state off, and Init switches it back on.
	/// </summary>
	private MeshRenderer mesh;
	private MeshRenderer mrEffect;
	private tk2dButton button;

	/// <summary>
	/// Holds the last explosion spawned by a bomb effect. Each completion handler destroys whatever
	/// object this field holds when its animation ends.
	/// </summary>
	private GameObject explosion;

	/// <summary>
	/// Handle of the coroutine started by StartTimer, kept so Hide can stop it; null until
	/// StartTimer runs.
	/// </summary>
	private Coroutine _waitToDestroyCor;



	/// <summary>
	/// Only the latest handle is kept, so if this is called twice, Hide can stop only the second
	/// coroutine.
	/// </summary>
	public void StartTimer ()
	{
		_waitToDestroyCor = StartCoroutine(WaitToDestroy());
	}
	
	private IEnumerator WaitToDestroy()
	{
		
		// Waits the same BoosterHideDelay that drives the Awake tweens, then frees the spawn flag
		// and hides the renderers, label and button. The object itself stays alive; the
		// scale-to-zero tween from Awake is what destroys it.
		yield return new WaitForSeconds(BoostersModel.Instance.BoosterHideDelay);
		gameController.actionBoosterSpawned = false;
		button.enabled = false;
		mesh.enabled = false;
		waves.gameObject.SetActive(false);
		mrEffect.enabled = false;

	}


	/// <summary>
	/// Hides the booster at once, resets its scale to 1 and cancels a pending WaitToDestroy. It
	/// leaves gameController.actionBoosterSpawned and the tweens started in Awake untouched, and a
	/// later Init makes the mesh, effect and button visible again.
	/// </summary>
	public void Hide()
	{
		mesh.enabled = false;
		mrEffect.enabled = false;
		button.enabled = false;
		waves.gameObject.SetActive(false);
		transform.localScale = new Vector3(1, 1, 1);

		// Null when StartTimer was never called; the check keeps StopCoroutine from receiving a
		// null handle.
		if (_waitToDestroyCor != null)
		{
			StopCoroutine(_waitToDestroyCor);
		} 
		
	}

	/// <summary>
	/// Components are fetched before Init because Init writes to sprite, mesh, button and mrEffect.
	/// </summary>
	void Awake ()
	{
		sprite = GetComponent<tk2dSprite>();
		mesh = GetComponent<MeshRenderer>();
		button = GetComponent<tk2dButton>();
		mrEffect = effect.GetComponent<MeshRenderer>();
		
		Init();

		transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		// Starting from scale 0.8, the object rises 2 units over the whole BoosterHideDelay.
		// Meanwhile it grows to 1.2 over all but the last hidetime seconds, then shrinks to 0 in
		// hidetime. For example, with a delay of 3 it grows for 2.5 s, shrinks for 0.5 s, and ends
		// as the rise ends.
		float hidetime = 0.5f;
		
		transform.DOMoveY(transform.position.y + 2, BoostersModel.Instance.BoosterHideDelay);
		// The nested callback destroys the booster when the shrink finishes; if it is picked
		// first, PickUpBooster destroys it earlier.
		transform.DOScale(1.2f, BoostersModel.Instance.BoosterHideDelay - hidetime).OnComplete(()=>
		
		{ transform.DOScale(0, hidetime).OnComplete(() => { Destroy(gameObject); }); });
		
	} 
	
	/// <summary>
	/// Sets the look for boosterType: the sprite name, sprite scale (0.8 for the six time kinds, 1
	/// otherwise), effect tint, effect scale (1.3 for bombs and skips), and whether the waves label
	/// shows and with what text. It then re-enables the renderers and button, so it also undoes
	/// Hide or WaitToDestroy.
	/// </summary>
	public void Init ()
	{
		switch (boosterType)
		{

		case Booster.Immortal   :   sprite.SetSprite("ImmortalBooster");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;


		case Booster.Fury		:	sprite.SetSprite("Fury");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;

		case Booster.Clock:		sprite.SetSprite("Freez");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;


		case Booster.Nuclear 		:  sprite.SetSprite("Nuclear");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;

		// RandomBooster has its own sprite; its actual effect is chosen only at pickup by
		// FreeSpecialAttack.
		case Booster.RandomBooster		:	sprite.SetSprite("SurpriseActivateBooster");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;

		case Booster.HealsUp			:	sprite.SetSprite("HealsUp");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;
			
		// The three bomb kinds share the red effect tint and the 1.3 effect scale and differ only
		// in sprite name.
		case Booster.Bomb				: 	sprite.SetSprite("SmallBomb");
			sprite.scale = new Vector3(1,1,1);
			effect.GetComponent<tk2dSprite>().color = new Color32(210, 22, 22, 219);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1.3f, 1.3f, 1);
			waves.gameObject.SetActive(false);
			break;
			
		case Booster.MidBomb			:	sprite.SetSprite("MediumBomb");
			sprite.scale = new Vector3(1,1,1);
			effect.GetComponent<tk2dSprite>().color = new Color32(210, 22, 22, 219);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1.3f, 1.3f, 1);
			waves.gameObject.SetActive(false);
			break;
			
		case Booster.BigBomb			:	sprite.SetSprite("BigBomb");
			sprite.scale = new Vector3(1,1,1);
			effect.GetComponent<tk2dSprite>().color = new Color32(210, 22, 22, 219);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1.3f, 1.3f, 1);
			waves.gameObject.SetActive(false);
			break;
			
		// Skip kinds share one sprite and differ only by the label text. Those texts are literals
		// set here, while the waves actually skipped come from
		// BoostersModel.Instance.SkipOneBooster, SkipTwoBooster and SkipThreeBooster.
		case Booster.SkipOne		:	sprite.SetSprite("skipwavesbooster");
			sprite.scale = new Vector3(1,1,1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1.3f, 1.3f, 1);
			waves.gameObject.SetActive(true);
			waves.text = "1";
			break;
			
		case Booster.SkipTwo		:	sprite.SetSprite("skipwavesbooster");
			sprite.scale = new Vector3(1,1,1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1.3f, 1.3f, 1);
			waves.gameObject.SetActive(true);
			waves.text = "2";
			break;
			
		case Booster.SkipThree		:	sprite.SetSprite("skipwavesbooster");
			sprite.scale = new Vector3(1,1,1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1.3f, 1.3f, 1);
			waves.gameObject.SetActive(true);
			waves.text = "4";
			break;
			
		// Time kinds draw their sprite at 0.8 scale, and their labels match the seconds
		// PickUpBooster adds or removes (+5, +10, +20, -5, -10, -20).
		case Booster.AddTimeSmall	:	sprite.SetSprite("horoshuechasiki");
			sprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(true);
			waves.text = "+5";
			break;
			
		case Booster.AddTimeMid		:	sprite.SetSprite("horoshuechasiki");
			sprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(true);
			waves.text = "+10";
			break;
			
		case Booster.AddTimeBig		:	sprite.SetSprite("horoshuechasiki");
			sprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(true);
			waves.text = "+20";
			break;
			
		// The reducing kinds reuse the red effect tint used by the bombs.
		case Booster.ReduceTimeSmall	:	sprite.SetSprite("plohiechasiki");
			sprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
			effect.GetComponent<tk2dSprite>().color = new Color32(210, 22, 22, 219);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(true);
			waves.text = "-5";
			break;
			
		case Booster.ReduceTimeMid		:	sprite.SetSprite("plohiechasiki");
			sprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
			effect.GetComponent<tk2dSprite>().color = new Color32(210, 22, 22, 219);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(true);
			waves.text = "-10";
			break;
			
		case Booster.ReduceTimeBig		:	sprite.SetSprite("plohiechasiki");
			sprite.scale = new Vector3(0.8f, 0.8f, 0.8f);
			effect.GetComponent<tk2dSprite>().color = new Color32(210, 22, 22, 219);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(true);
			waves.text = "-20";
			break;

		case Booster.Armor : sprite.SetSprite("ArmorUp");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;

		case Booster.TrindunTeleport : sprite.SetSprite("TrindunTeleportBoster");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;

		case Booster.TrindunAngry : sprite.SetSprite("TrindunAgroBooster");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;

		case Booster.BoostersChanceUp : sprite.SetSprite("MagigBoosterSpawnMultiplayer");
			sprite.scale = new Vector3(1, 1, 1);
			effect.GetComponent<tk2dSprite>().color = new Color32(255, 255, 255, 255);
			effect.GetComponent<tk2dSprite>().scale = new Vector3(1, 1, 1);
			waves.gameObject.SetActive(false);
			break;


		// An unhandled kind only logs an error. The lines after the switch still show the object
		// with whatever sprite it already had.
		default : Debug.LogError("Sprite Not Seted!");break;
		}


		mesh.enabled = true;
		button.enabled = true;
		mrEffect.enabled = true;
	}

	/// <summary>
	/// Applies the booster's effect, counts the pickup in PlayerData.Instance.BonusPickup, clears
	/// actionBoosterSpawned and destroys this object. Every kind ends in the same clearing and
	/// Destroy, including an unhandled one that only logs.
	/// </summary>
	public void PickUpBooster ()
	{
		// While current health is zero or below, the call does nothing: there is no count and no
		// effect, and the booster stays until its tween removes it.
		if (gameController.GoopaloCurrentHealth <= 0) return;

		// The count is taken before the switch, so kinds that only log an error are counted too.
		PlayerData.Instance.BonusPickup ++;

		switch (boosterType)
		{
		// Immortal, Fury, Clock and Nuclear each start the matching skill on gameController and
		// turn off the matching UIManager button.
		case Booster.Immortal   :	SoundManager.PlaySFX("MagicSound");
										gameController.UseImmortal ();
										UIManager.Instance.ImmortalButtonOff();
										break;

		case Booster.Fury   :		SoundManager.PlaySFX("MagicSound");
										gameController.UseFury ();
										UIManager.Instance.FuryButtonOff();
										break;

		case Booster.RandomBooster		:	SoundManager.PlaySFX("MagicSound");
												FreeSpecialAttack();
												break;

		case Booster.HealsUp	:   		SoundManager.PlaySFX("MagicSound");
										gameController.GoopaloCurrentHealth += BoostersModel.Instance.HealsFromBooster;
										break;
			
		// Bombs deal damage through GoopGetDamage with HitReactionType.None and play the Bomb
		// sound instead of MagicSound. They spawn the explosion prefab loaded from the Resources
		// path Units/explosion02 at this booster's position; MidBomb and BigBomb scale it to 2 and
		// 3.
		case Booster.Bomb		:   		gameController.GoopGetDamage (BoostersModel.Instance.DmgFromBooster, HitReactionType.None);

										SoundManager.PlaySFX("Bomb");
										explosion = Instantiate(Resources.Load("Units/explosion02"), transform.position, transform.rotation) as GameObject;
										
										// Removes the spawned explosion once its sprite animation
										// completes.
										explosion.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
										{
											Destroy(explosion);
										};

										Debug.Log ("BOOOOOOOOOM");
										break;
			
		case Booster.MidBomb	:   		gameController.GoopGetDamage (BoostersModel.Instance.MidDmgFromBooster, HitReactionType.None);

										SoundManager.PlaySFX("Bomb");
										explosion = Instantiate(Resources.Load("Units/explosion02"), transform.position,
										                        transform.rotation) as GameObject;
										explosion.gameObject.transform.localScale = new Vector3 (2,2,2);
										explosion.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
										{
											Destroy(explosion);
										};

										Debug.Log ("BOOOOOOOOOM");
										break;
			
		case Booster.BigBomb	:   		gameController.GoopGetDamage (BoostersModel.Instance.BigDmgFromBooster, HitReactionType.None);

										SoundManager.PlaySFX("Bomb");
										explosion = Instantiate(Resources.Load("Units/explosion02"), transform.position,
										                        transform.rotation) as GameObject;
										explosion.gameObject.transform.localScale = new Vector3 (3,3,3);
										explosion.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
										{
											Destroy(explosion);
										};

										Debug.Log ("BOOOOOOOOOM");
										break;
			
		case Booster.SkipOne	:   		SoundManager.PlaySFX("MagicSound");
											// Object lists are cleared before the jump. The target
											// is CurrentWave plus the configured skip count, e.g.
											// wave 7 with SkipOneBooster set to 1 jumps to wave 8.
											gameController.ClearAllObjectLists();
											gameController.SurvivalModeController.JumpToSomeLevel(gameController.SurvivalModeController.CurrentWave + BoostersModel.Instance.SkipOneBooster);
										break;
			
		case Booster.SkipTwo	:  		SoundManager.PlaySFX("MagicSound");
											gameController.ClearAllObjectLists();
											gameController.SurvivalModeController.JumpToSomeLevel(gameController.SurvivalModeController.CurrentWave + BoostersModel.Instance.SkipTwoBooster);
										break;
			
		case Booster.SkipThree	:  		SoundManager.PlaySFX("MagicSound");

											gameController.ClearAllObjectLists();
											gameController.SurvivalModeController.JumpToSomeLevel(gameController.SurvivalModeController.CurrentWave + BoostersModel.Instance.SkipThreeBooster);
										break;
			
		case Booster.AddTimeSmall	:   		SoundManager.PlaySFX("MagicSound");
										// Time kinds change inGameTimer.Timer by a fixed number of
										// seconds and show that amount in AddTimeText, green for
										// gains and red for losses. The animation coroutine is
										// started on gameController because this object is
										// destroyed at the end of the method, and that would stop
										// a coroutine started here.
										gameController.inGameTimer.Timer += 5;
										gameController.AddTimeText.text = "+5";
										gameController.AddTimeText.color = new Color32(133, 255, 84, 255);
										gameController.StartCoroutine(gameController.AddTimeAnimation());
										break;
			
		case Booster.AddTimeMid	:   		SoundManager.PlaySFX("MagicSound");
										gameController.inGameTimer.Timer += 10;
										gameController.AddTimeText.text = "+10";
										gameController.AddTimeText.color = new Color32(133, 255, 84, 255);
										gameController.StartCoroutine(gameController.AddTimeAnimation());
										break;
			
		case Booster.AddTimeBig	:   		SoundManager.PlaySFX("MagicSound");
										gameController.inGameTimer.Timer += 20;
										gameController.AddTimeText.text = "+20";
										gameController.AddTimeText.color = new Color32(133, 255, 84, 255);
										gameController.StartCoroutine(gameController.AddTimeAnimation());
										break;

		case Booster.ReduceTimeSmall	:   		SoundManager.PlaySFX("MagicSound");
											gameController.inGameTimer.Timer -= 5;
											gameController.AddTimeText.text = "-5";
											gameController.AddTimeText.color = new Color32(255, 64, 64, 255);
											gameController.StartCoroutine(gameController.AddTimeAnimation());
											break;
			
		case Booster.ReduceTimeMid	:   		SoundManager.PlaySFX("MagicSound");
											gameController.inGameTimer.Timer -= 10;
											gameController.AddTimeText.text = "-10";
											gameController.AddTimeText.color = new Color32(255, 64, 64, 255);
											gameController.StartCoroutine(gameController.AddTimeAnimation());
											break;
			
		case Booster.ReduceTimeBig	:   		SoundManager.PlaySFX("MagicSound");
											gameController.inGameTimer.Timer -= 20;
											gameController.AddTimeText.text = "-20";
											gameController.AddTimeText.color = new Color32(255, 64, 64, 255);
											gameController.StartCoroutine(gameController.AddTimeAnimation());
											break;

		case Booster.TrindunAngry: 			SoundManager.PlaySFX("MagicSound");

			// TrindunAngry only raises the stored count on its BoostersModel entry.
			BoostersModel.Instance.GetBoosterData(Booster.TrindunAngry).CurentBoosterCount++;
											break;

		case Booster.TrindunTeleport: 			SoundManager.PlaySFX("MagicSound");

			// TrindunTeleport raises its count and then copies the new value into
			// gameController.TrindunHealthTextValue (cast to int) and into the TrindunHealthD
			// text.
			BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount++;

			gameController.TrindunHealthTextValue = (int)BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount;
			gameController.TrindunHealthD.text = BoostersModel.Instance.GetBoosterData(Booster.TrindunTeleport).CurentBoosterCount.ToString();

			break;

		case Booster.Armor	:   		SoundManager.PlaySFX("MagicSound");
											// The armor amount comes from
											// BoostersModel.Instance.ArmorFromBooster and is
											// passed to gameController.FindArmor.
											gameController.FindArmor(BoostersModel.Instance.ArmorFromBooster);
										break;

		case Booster.BoostersChanceUp	: 	SoundManager.PlaySFX("MagicSound");

			// Like TrindunAngry, this kind only raises its own stored count.
			BoostersModel.Instance.GetBoosterData(Booster.BoostersChanceUp).CurentBoosterCount++;

										break;

		case Booster.Clock   :	SoundManager.PlaySFX("MagicSound");
										// supersFromBooster counts grants per string key: the
										// first grant adds the key with 1, and later grants
										// increment it. The lowercase keys here must match the
										// ones FreeSpecialAttack uses.
										if (gameController.supersFromBooster.ContainsKey("clock"))
											gameController.supersFromBooster["clock"]++;
										else
											gameController.supersFromBooster.Add("clock", 1);
										gameController.UseFreezSkill ();
										UIManager.Instance.ClockButtonOff();
										break;
			
		case Booster.Nuclear   :	SoundManager.PlaySFX("MagicSound");
										if (gameController.supersFromBooster.ContainsKey("nuclear"))
											gameController.supersFromBooster["nuclear"]++;
										else
											gameController.supersFromBooster.Add("nuclear", 1);
										gameController.UseNuclearSkill ();
										UIManager.Instance.NuclearButtonOff();
										break; 
			
		default : Debug.LogError("Action For Booster Not Setted!");break;
		}

		// Runs for every kind, so the flag is freed even when the effect was unhandled.
		gameController.actionBoosterSpawned = false;
		Destroy (gameObject);
	}



	/// <summary>
	/// Grants one of eighteen kinds by a weighted draw. Each kind weighs its DropWeigth if unlocked
	/// and 0 otherwise, and kinds outside the current mode are then zeroed. A value in [0, total]
	/// is compared with running sums in a fixed order (Nuclear, Clock, Immortal, Fury, HealsUp,
	/// Armor, Bomb, MidBomb, BigBomb, then the skips or the time kinds), and the first sum that
	/// reaches the value wins.
	/// </summary>
	private void FreeSpecialAttack ()
	{
		float fullWeigthValue = 0f;
		// Trindun kinds, BoostersChanceUp and RandomBooster have no entry here, so this draw
		// cannot grant them.
		Dictionary<Booster, float> weigths = new Dictionary<Booster, float>
		{
			{Booster.Nuclear, BoostersModel.Instance.GetBoosterData(Booster.Nuclear).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.Nuclear).DropWeigth : 0},
			{Booster.Clock, BoostersModel.Instance.GetBoosterData(Booster.Clock).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.Clock).DropWeigth : 0},
			{Booster.Immortal, BoostersModel.Instance.GetBoosterData(Booster.Immortal).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.Immortal).DropWeigth : 0},
			{Booster.Fury, BoostersModel.Instance.GetBoosterData(Booster.Fury).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.Fury).DropWeigth : 0},
			{Booster.HealsUp, BoostersModel.Instance.GetBoosterData(Booster.HealsUp).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.HealsUp).DropWeigth : 0},
			{Booster.Armor, BoostersModel.Instance.GetBoosterData(Booster.Armor).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.Armor).DropWeigth : 0},
			{Booster.BigBomb, BoostersModel.Instance.GetBoosterData(Booster.BigBomb).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.BigBomb).DropWeigth : 0},
			{Booster.MidBomb, BoostersModel.Instance.GetBoosterData(Booster.MidBomb).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.MidBomb).DropWeigth : 0},
			{Booster.Bomb, BoostersModel.Instance.GetBoosterData(Booster.Bomb).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.Bomb).DropWeigth : 0},
			{Booster.AddTimeBig, BoostersModel.Instance.GetBoosterData(Booster.AddTimeBig).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.AddTimeBig).DropWeigth : 0},
			{Booster.AddTimeMid, BoostersModel.Instance.GetBoosterData(Booster.AddTimeMid).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.AddTimeMid).DropWeigth : 0},
			{Booster.AddTimeSmall, BoostersModel.Instance.GetBoosterData(Booster.AddTimeSmall).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.AddTimeSmall).DropWeigth : 0},
			{Booster.ReduceTimeSmall, BoostersModel.Instance.GetBoosterData(Booster.ReduceTimeSmall).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.ReduceTimeSmall).DropWeigth : 0},
			{Booster.ReduceTimeMid, BoostersModel.Instance.GetBoosterData(Booster.ReduceTimeMid).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.ReduceTimeMid).DropWeigth : 0},
			{Booster.ReduceTimeBig, BoostersModel.Instance.GetBoosterData(Booster.ReduceTimeBig).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.ReduceTimeBig).DropWeigth : 0},
			{Booster.SkipOne, BoostersModel.Instance.GetBoosterData(Booster.SkipOne).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.SkipOne).DropWeigth : 0},
			{Booster.SkipTwo, BoostersModel.Instance.GetBoosterData(Booster.SkipTwo).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.SkipTwo).DropWeigth : 0},
			{Booster.SkipThree, BoostersModel.Instance.GetBoosterData(Booster.SkipThree).IsUnlock ? BoostersModel.Instance.GetBoosterData(Booster.SkipThree).DropWeigth : 0},
		};

		// Kinds with no branch for the current game mode get weight 0, so the total covers only
		// kinds that can be granted.
		if (PlayerData.Instance.CurrentGameMode != GameModeType.SurvivalMode)
			weigths[Booster.SkipOne] = weigths[Booster.SkipTwo] = weigths[Booster.SkipThree] = 0;
		// The else branch applies only in TimeMode, leaving the six time weights as the only
		// mode-specific ones there; outside SurvivalMode and TimeMode, only Nuclear through
		// BigBomb keep weight.
		if (PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
			weigths[Booster.AddTimeSmall] = weigths[Booster.AddTimeMid] = weigths[Booster.AddTimeBig] =
				weigths[Booster.ReduceTimeSmall] = weigths[Booster.ReduceTimeMid] = weigths[Booster.ReduceTimeBig] = 0;
		else
			weigths[Booster.HealsUp] = weigths[Booster.Armor] =
				weigths[Booster.Bomb] = weigths[Booster.MidBomb] = weigths[Booster.BigBomb] = 0;
		// Example in SurvivalMode where Nuclear weighs 2, Clock 3, Immortal 5 and every other kind
		// 0: the total is 10.
		foreach (var weigth in weigths)
			fullWeigthValue += weigth.Value;
		// Random.Range with float bounds includes both ends, so rand can equal 0 or the total. If
		// every weight is 0, rand is 0, the first test passes and Nuclear is granted.
		float rand = Random.Range(0f, fullWeigthValue);

		// Continuing the example, rand 4 fails 4 <= 2 but passes 4 <= 2 + 3, so Clock is granted.
		// Ties go to the earlier branch, so a zero-weight kind can win only when rand is exactly 0
		// and that kind is Nuclear.
		if (rand <= weigths[Booster.Nuclear])
		{
			// Same counter update as the Nuclear case in PickUpBooster.
			if (gameController.supersFromBooster.ContainsKey("nuclear"))
				gameController.supersFromBooster["nuclear"]++;
			
			else
				gameController.supersFromBooster.Add("nuclear", 1);
			
			gameController.UseNuclearSkill();
			UIManager.Instance.NuclearButtonOff();
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock])
		{
			if (gameController.supersFromBooster.ContainsKey("clock"))
				gameController.supersFromBooster["clock"]++;
			
			else
				gameController.supersFromBooster.Add("clock", 1);
			
			gameController.UseFreezSkill();
			UIManager.Instance.ClockButtonOff();
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal])
		{
			gameController.UseImmortal();
			UIManager.Instance.ImmortalButtonOff();
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury])
		{
			gameController.UseFury();
			UIManager.Instance.FuryButtonOff();
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] && PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
		{
			// PickUpBooster plays MagicSound before calling this method. Here only the bomb
			// branches play a sound (Bomb) and the time branches play MagicSound again. From
			// HealsUp on, each test also checks the mode: the heal, armor and bomb branches run
			// outside TimeMode, the skip branches only in SurvivalMode, and the time branches only
			// in TimeMode.
			gameController.GoopaloCurrentHealth += BoostersModel.Instance.HealsFromBooster;
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + 
		         weigths[Booster.Fury] + weigths[Booster.HealsUp] + weigths[Booster.Armor] && PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
		{
				gameController.FindArmor(BoostersModel.Instance.ArmorFromBooster);
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + 
		         weigths[Booster.Fury] + weigths[Booster.HealsUp] + weigths[Booster.Armor] + weigths[Booster.Bomb] && PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
		{
			// The bomb branches repeat the bomb cases of PickUpBooster, spawning the explosion at
			// this booster's position before PickUpBooster destroys the booster.
			gameController.GoopGetDamage (BoostersModel.Instance.DmgFromBooster, HitReactionType.None);

			SoundManager.PlaySFX("Bomb");
			explosion = Instantiate(Resources.Load("Units/explosion02"), transform.position,
			                        transform.rotation) as GameObject;
			explosion.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
			{
				Destroy(explosion);
			};

		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + 
		         weigths[Booster.HealsUp] + weigths[Booster.Armor] + weigths[Booster.Bomb] + weigths[Booster.MidBomb] && PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
		{
			gameController.GoopGetDamage (BoostersModel.Instance.MidDmgFromBooster, HitReactionType.None);

			SoundManager.PlaySFX("Bomb");
			explosion = Instantiate(Resources.Load("Units/explosion02"), transform.position,
			                        transform.rotation) as GameObject;
			explosion.gameObject.transform.localScale = new Vector3 (2,2,2);
			explosion.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
			{
				Destroy(explosion);
			};

		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + 
		         weigths[Booster.HealsUp] + weigths[Booster.Armor] + weigths[Booster.Bomb] + weigths[Booster.MidBomb] + weigths[Booster.BigBomb] && PlayerData.Instance.CurrentGameMode != GameModeType.TimeMode)
		{
			gameController.GoopGetDamage (BoostersModel.Instance.BigDmgFromBooster, HitReactionType.None);

			SoundManager.PlaySFX("Bomb");
			explosion = Instantiate(Resources.Load("Units/explosion02"), transform.position,
			                        transform.rotation) as GameObject;
			explosion.gameObject.transform.localScale = new Vector3 (3,3,3);
			explosion.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += delegate (tk2dSpriteAnimator a, tk2dSpriteAnimationClip b)
			{
				Destroy(explosion);
			};

		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] + 
		         weigths[Booster.Armor] + weigths[Booster.Bomb] + weigths[Booster.MidBomb] + weigths[Booster.BigBomb]
		         + weigths[Booster.SkipOne] && PlayerData.Instance.CurrentGameMode == GameModeType.SurvivalMode)
		{
				// The skip running sums continue on from BigBomb and leave out the time weights,
				// which are 0 in SurvivalMode.
				gameController.ClearAllObjectLists();
				gameController.SurvivalModeController.JumpToSomeLevel(gameController.SurvivalModeController.CurrentWave + BoostersModel.Instance.SkipOneBooster);
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] + 
		         weigths[Booster.Armor] + weigths[Booster.Bomb] + weigths[Booster.MidBomb] + weigths[Booster.BigBomb]
		         + weigths[Booster.SkipOne] + weigths[Booster.SkipTwo] && PlayerData.Instance.CurrentGameMode == GameModeType.SurvivalMode)
		{
				gameController.ClearAllObjectLists();
				gameController.SurvivalModeController.JumpToSomeLevel(gameController.SurvivalModeController.CurrentWave + BoostersModel.Instance.SkipTwoBooster);
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] + 
		         weigths[Booster.Armor] + weigths[Booster.Bomb] + weigths[Booster.MidBomb] + weigths[Booster.BigBomb]
		         + weigths[Booster.SkipOne] + weigths[Booster.SkipTwo] + weigths[Booster.SkipThree] && PlayerData.Instance.CurrentGameMode == GameModeType.SurvivalMode)
		{
				gameController.ClearAllObjectLists();
				gameController.SurvivalModeController.JumpToSomeLevel(gameController.SurvivalModeController.CurrentWave + BoostersModel.Instance.SkipThreeBooster);
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] + 
		         weigths[Booster.Armor]+ weigths[Booster.AddTimeSmall] && PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			// The time running sums go straight from Armor to AddTimeSmall; the bomb and skip
			// weights they skip are 0 in TimeMode, so the last sum still equals the total.
			// Example: Nuclear, Clock, Immortal and Fury weigh 1 each, AddTimeSmall 2, all others
			// 0. The total is 6, and rand 5.5 fails 5.5 <= 4 but passes 5.5 <= 6, adding 5
			// seconds.
			SoundManager.PlaySFX("MagicSound");
			gameController.inGameTimer.Timer += 5;
			gameController.AddTimeText.text = "+5";
			gameController.AddTimeText.color = new Color32(133, 255, 84, 255);
			gameController.StartCoroutine(gameController.AddTimeAnimation());
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] + 
		         weigths[Booster.Armor]+ weigths[Booster.AddTimeSmall] + weigths[Booster.AddTimeMid] && PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			SoundManager.PlaySFX("MagicSound");
			gameController.inGameTimer.Timer += 10;
			gameController.AddTimeText.text = "+10";
			gameController.AddTimeText.color = new Color32(133, 255, 84, 255);
			gameController.StartCoroutine(gameController.AddTimeAnimation());
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] + 
		         weigths[Booster.Armor]+ weigths[Booster.AddTimeSmall] + weigths[Booster.AddTimeMid] + weigths[Booster.AddTimeBig] && PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			SoundManager.PlaySFX("MagicSound");
			gameController.inGameTimer.Timer += 20;
			gameController.AddTimeText.text = "+20";
			gameController.AddTimeText.color = new Color32(133, 255, 84, 255);
			gameController.StartCoroutine(gameController.AddTimeAnimation());
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] + 
		         weigths[Booster.Armor] + weigths[Booster.AddTimeSmall] + weigths[Booster.AddTimeMid] + weigths[Booster.AddTimeBig] +
		         weigths[Booster.ReduceTimeSmall] && PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			SoundManager.PlaySFX("MagicSound");
			// The subtracting branches show the amount in red, as in PickUpBooster.
			gameController.inGameTimer.Timer -= 5;
			gameController.AddTimeText.text = "-5";
			gameController.AddTimeText.color = new Color32(255, 64, 64, 255);
			gameController.StartCoroutine(gameController.AddTimeAnimation());
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] + 
		         weigths[Booster.Armor] + weigths[Booster.AddTimeSmall] + weigths[Booster.AddTimeMid] + weigths[Booster.AddTimeBig] + weigths[Booster.ReduceTimeSmall] + 
		         weigths[Booster.ReduceTimeMid] && PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			SoundManager.PlaySFX("MagicSound");
			gameController.inGameTimer.Timer -= 10;
			gameController.AddTimeText.text = "-10";
			gameController.AddTimeText.color = new Color32(255, 64, 64, 255);
			gameController.StartCoroutine(gameController.AddTimeAnimation());
		}
		else if (rand <= weigths[Booster.Nuclear] + weigths[Booster.Clock] + weigths[Booster.Immortal] + weigths[Booster.Fury] + weigths[Booster.HealsUp] + 
		         weigths[Booster.Armor] + weigths[Booster.AddTimeSmall] + weigths[Booster.AddTimeMid] + weigths[Booster.AddTimeBig] + weigths[Booster.ReduceTimeSmall] + 
		         weigths[Booster.ReduceTimeMid] + weigths[Booster.ReduceTimeBig] && PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode)
		{
			SoundManager.PlaySFX("MagicSound");
			gameController.inGameTimer.Timer -= 20;
			gameController.AddTimeText.text = "-20";
			gameController.AddTimeText.color = new Color32(255, 64, 64, 255);
			gameController.StartCoroutine(gameController.AddTimeAnimation());
		}
	}
}
