/*
 * Drives the look and reactions of a 2D character built from tk2d sprites: skin changes, the
 * weapon sprite, palm animations, hit reactions, an armored mode with a timed ragdoll scatter, and
 * a timed fade. Awake maps the serialized body-part list to BodyPart keys and records each part's
 * default position and scale. Start then caches the armor ragdoll components outside the MainMenu
 * scene and applies the skin saved in PlayerData. ChangeSkin restores those recorded defaults
 * before applying any skin, so every skin starts from the same pose. IronMan swaps armored and
 * normal parts, publishes the state through a static flag, and either scatters the ragdoll pieces
 * or restores them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class GoopaloController : MonoBehaviour {
	/// <summary>
	/// Sprites kept one sorting order above the body parts by SetLayerToGoopaloParts.
	/// </summary>
	public tk2dSprite[] vus;

	/// <summary>
	/// Must hold at least 12 sprites in the fixed order read by FillBodyPartDictinary; fewer makes
	/// Awake throw on the first missing index.
	/// </summary>
	[SerializeField] private List<tk2dSprite> _bodyParts;
	/// <summary>
	/// Static, so it is shared by every instance of this controller; it is only written by IronMan.
	/// </summary>
	public static bool isIronManActive { get; private set; }

	private tk2dSpriteAnimator _hairAnim;

	private tk2dSpriteAnimator _mustacheLeftAnim;
	private tk2dSpriteAnimator _mustacheRightAnim;

	/// <summary>
	/// Lookup from BodyPart to sprite, built once in Awake; the rest of the class reaches body
	/// sprites through this map.
	/// </summary>
	private Dictionary<BodyPart, tk2dSprite> _skinParts = new Dictionary<BodyPart, tk2dSprite>();

	/// <summary>
	/// Parallel to the values of _skinParts in enumeration order; SetDefautGoopalo reads them back
	/// by casting the index to BodyPart, so BodyPart values 0 to 11 must follow the same order.
	/// </summary>
	private List<Vector3> _defaultPositions = new List<Vector3>();
	private List<Vector3> _defaultScales = new List<Vector3>();
	/// <summary>
	/// Arm sprite ids as set up in the scene, captured in Awake so SetDefautGoopalo can undo the
	/// Sceleton arm sprites.
	/// </summary>
	private int _defaultArmLeftSpriteId;
	private int _defaultArmRightSpriteId;

	public tk2dSprite goopaloWeapon;
	public Transform[] explosionCenters;

	public GameObject hat;
	public GameObject hair;

	private bool started;

	/// <summary>
	/// The corner points reuse the odd-indexed hit effect objects 1, 3, 5 and 7, so
	/// hitReactionEffects needs at least 8 entries.
	/// </summary>
	public Transform BottomLeftPoint => hitReactionEffects[1].transform;
	public Transform BottomRightPoint => hitReactionEffects[3].transform;
	public Transform TopLeftPoint => hitReactionEffects[5].transform;
	public Transform TopRightPoint => hitReactionEffects[7].transform;

	public Animation hitReactionAnimation;
	/// <summary>
	/// Indexed by the integer value of HitReactionType in PlayHitReactionAnim, and by fixed indices
	/// in the point properties and hit-position getters.
	/// </summary>
	public tk2dSpriteAnimator[] hitReactionEffects;

	public BodyTrigger bodyTrigger;
	public tk2dSpriteAnimator leftPalmSprite;
	public tk2dSpriteAnimator rightPalmSprite;

	public IK leftHandController;
	public IK rightHandController;

	/// <summary>
	/// Guards PushHandForward and ReturnHandBack so the 4-unit shift is applied at most once and
	/// undone at most once.
	/// </summary>
	[HideInInspector]
	public bool handPushed;
	/// <summary>
	/// ironManParts indices 3 to 5 and normalParts indices 4 to 6 are the pieces shifted by the
	/// hand methods; normalParts 0 and 7 are repositioned per skin.
	/// </summary>
	public GameObject[] ironManParts = new GameObject[0];
	public GameObject[] normalParts = new GameObject[0];
	public GameObject[] ironRagdollParts = new GameObject[0];

	/// <summary>
	/// These four lists run parallel to ironRagdollParts, index for index; they stay empty in the
	/// MainMenu scene.
	/// </summary>
	private List<Rigidbody2D> ironRagdollRBs = new List<Rigidbody2D>();
	private List<tk2dSprite> ironmanSprite = new List<tk2dSprite>();
	private List<Vector3> ironRagdollPositions = new List<Vector3>();
	private List<Quaternion> ironRagdollRotations = new List<Quaternion>();
	private List<ArmorPart> _armorParts = new List<ArmorPart>();

	/// <summary>
	/// Runs before Start, so the dictionary and defaults exist before Start's ChangeSkin call
	/// resets parts to them.
	/// </summary>
	private void Awake() {
		FillBodyPartDictinary();

		// The hair and mustache animators are looked up once here; ChangeSkin and SetDefautGoopalo
		// switch or stop their clips.
		_hairAnim = _skinParts[BodyPart.Hair].GetComponent<tk2dSpriteAnimator>();
		_mustacheLeftAnim = _skinParts[BodyPart.MustacheLeft].GetComponent<tk2dSpriteAnimator>();
		_mustacheRightAnim = _skinParts[BodyPart.MustacheRight].GetComponent<tk2dSpriteAnimator>();
		_defaultArmLeftSpriteId = _skinParts[BodyPart.ArmLeft].spriteId;
		_defaultArmRightSpriteId = _skinParts[BodyPart.ArmRight].spriteId;

		// Records the pose every skin change returns to; it must run before any skin moves or
		// scales a part.
		foreach (tk2dSprite localPart in _skinParts.Values) {
			_defaultPositions.Add(localPart.transform.localPosition);
			_defaultScales.Add(localPart.scale);
		}
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so this must run only once per instance, as Awake
	/// ensures.
	/// </summary>
	private void FillBodyPartDictinary() {
		_skinParts.Add(BodyPart.Body, _bodyParts[0]);
		_skinParts.Add(BodyPart.Head, _bodyParts[1]);
		_skinParts.Add(BodyPart.HandUpLeft, _bodyParts[2]);
		_skinParts.Add(BodyPart.HandDownLeft, _bodyParts[3]);
		_skinParts.Add(BodyPart.HandUpRight, _bodyParts[4]);
		_skinParts.Add(BodyPart.HandDownRight, _bodyParts[5]);
		_skinParts.Add(BodyPart.ArmLeft, _bodyParts[6]);
		_skinParts.Add(BodyPart.ArmRight, _bodyParts[7]);
		_skinParts.Add(BodyPart.Hat, _bodyParts[8]);
		_skinParts.Add(BodyPart.Hair, _bodyParts[9]);
		_skinParts.Add(BodyPart.MustacheLeft, _bodyParts[10]);
		_skinParts.Add(BodyPart.MustacheRight, _bodyParts[11]);
	}

	/// <summary>
	/// CacheComponents must run before any IronMan call, because the crash and restore paths read
	/// the lists it fills.
	/// </summary>
	private void Start() {
		CacheComponents();
		ChangeSkin(PlayerData.Instance.GoopSkin);
		// Outside the main menu the palms start frozen; SetAnimOnHand with pause false resumes
		// them.
		if (SceneManager.GetActiveScene().name != "MainMenu") {
			leftPalmSprite.Pause();
			rightPalmSprite.Pause();
		}
	}

	private void OnEnable() {}

	/// <summary>
	/// Ragdoll data is gathered only outside MainMenu; there the lists stay empty, RagdollDefault
	/// does nothing, and IronManCrash would index empty lists.
	/// </summary>
	private void CacheComponents() {
		if (SceneManager.GetActiveScene().name != "MainMenu") {
			// Local position and rotation are captured per part, in the same index order as the
			// components.
			for (int i = 0; i < ironRagdollParts.Length; i++) {
				_armorParts.Add(ironRagdollParts[i].GetComponent<ArmorPart>());
				ironRagdollRBs.Add(ironRagdollParts[i].GetComponent<Rigidbody2D>());
				ironRagdollPositions.Add(ironRagdollParts[i].transform.localPosition);
				ironRagdollRotations.Add(ironRagdollParts[i].transform.localRotation);
			}

			for (int i = 0; i < ironManParts.Length; i++) {
				ironmanSprite.Add(ironManParts[i].GetComponent<tk2dSprite>());
			}
		}
	}

	/// <summary>
	///     Move Palm Forward
	/// </summary>
	public void PushHandForward() {
		// The flag makes repeated pushes no-ops, keeping the push and the return symmetric.
		if (!handPushed) {
			// Transform.Translate defaults to local space, so each piece moves 4 units along its
			// own forward axis.
			ironManParts[3].transform.Translate(Vector3.forward*4);
			ironManParts[4].transform.Translate(Vector3.forward*4);
			ironManParts[5].transform.Translate(Vector3.forward*4);

			normalParts[4].transform.Translate(Vector3.forward*4);
			normalParts[5].transform.Translate(Vector3.forward*4);
			normalParts[6].transform.Translate(Vector3.forward*4);

			// The mace's two reference transforms move 3.5 units in world space, not 4, and are
			// not tied to the parts' local axes.
			MaceTransformUpdate mtu = goopaloWeapon.GetComponent<MaceTransformUpdate>();
			mtu._front.position += Vector3.forward*3.5f;
			mtu._back.position += Vector3.forward*3.5f;
			handPushed = true;
		}
	}

	public void ReturnHandBack() {
		if (handPushed) {
			ironManParts[3].transform.Translate(Vector3.back*4);
			ironManParts[4].transform.Translate(Vector3.back*4);
			ironManParts[5].transform.Translate(Vector3.back*4);

			normalParts[4].transform.Translate(Vector3.back*4);
			normalParts[5].transform.Translate(Vector3.back*4);
			normalParts[6].transform.Translate(Vector3.back*4);

			MaceTransformUpdate mtu = goopaloWeapon.GetComponent<MaceTransformUpdate>();
			mtu._front.position += Vector3.back*3.5f;
			mtu._back.position += Vector3.back*3.5f;
			handPushed = false;
		}
	}

	/// <summary>
	/// World x of hit effect 0; the right-hand version reads effect 2.
	/// </summary>
	public float ReturnLeftHitPosition() {
		return hitReactionEffects[0].transform.position.x;
	}

	public float ReturnRightHitPosition() {
		return hitReactionEffects[2].transform.position.x;
	}

	/// <summary>
	/// The effect index is the enum's integer value: a value of 2 plays clip "reaction" plus the
	/// enum name, shows effect 2 and vibrates 500 ms, while 3 vibrates 250 ms.
	/// </summary>
	public void PlayHitReactionAnim(HitReactionType hitType) {
		if (hitType != HitReactionType.None) {
			hitReactionAnimation.Play("reaction" + hitType);
			var animType = (int) hitType;
			var milliseconds = animType%2 == 0 ? 500 : 250;
			hitReactionEffects[animType].gameObject.SetActive(true);
			Vibration.Vibrate(milliseconds);
			hitReactionEffects[animType].Play();
			// Assigning the handler replaces any earlier one; once it fires it clears itself and
			// hides the effect, so each play cleans up after one completion.
			hitReactionEffects[animType].AnimationCompleted = (a, b) => {
																  hitReactionEffects[animType].AnimationCompleted = null;
																  hitReactionEffects[animType].gameObject.SetActive(false);
															  };
		}
	}

	/// <summary>
	/// The weapon is activated first so each sprite case applies to a visible object; None then
	/// hides it again, and an unlisted type leaves the current sprite showing.
	/// </summary>
	public void SetWeapon(WeaponType type) {
		if (!goopaloWeapon.gameObject.activeSelf) {
			goopaloWeapon.gameObject.SetActive(true);
		}
		switch (type) {
			case WeaponType.None:
				goopaloWeapon.gameObject.SetActive(false);
				break;
			case WeaponType.Mace:
				goopaloWeapon.SetSprite("weapon_mace");
				break;
			case WeaponType.Brush:
				goopaloWeapon.SetSprite("weapon_brush");
				break;
			case WeaponType.Globe:
				goopaloWeapon.SetSprite("weapon_globe");
				break;
			case WeaponType.Nuclear:
				goopaloWeapon.SetSprite("weapon_nuclear");
				break;
			case WeaponType.Clock:
				goopaloWeapon.SetSprite("weapon_clock");
				break;
		}
	}

	/// <summary>
	/// With Hand.None the side comes from bodyTrigger.hand; if that is neither Left nor Right,
	/// nothing is animated.
	/// </summary>
	public void SetAnimOnHand(HandSpriteType spriteType, bool pause = false, Hand hand = Hand.None) {
		if (hand == Hand.None) {
			if (bodyTrigger.hand == Hand.Left) {
				AnimateHand(leftPalmSprite, leftHandController, spriteType, pause);
			} else if (bodyTrigger.hand == Hand.Right) {
				AnimateHand(rightPalmSprite, rightHandController, spriteType, pause);
			}
		} else {
			if (hand == Hand.Left) {
				AnimateHand(leftPalmSprite, leftHandController, spriteType, pause);
			} else if (hand == Hand.Right) {
				AnimateHand(rightPalmSprite, rightHandController, spriteType, pause);
			}
		}
	}

	/// <summary>
	/// The clip depends on the saved skin, the requested sprite type and the controller's side.
	/// Skins outside both groups, and sprite types other than Close or Open, fall back to
	/// "goop_hair".
	/// </summary>
	public void AnimateHand(tk2dSpriteAnimator hand, IK controller, HandSpriteType spriteType, bool pause) {
		string clipName;
		switch (PlayerData.Instance.GoopSkin) {
			case GoopaloSkin.normal:
			case GoopaloSkin.vysh:
			case GoopaloSkin.gycyl:
			case GoopaloSkin.china:
			case GoopaloSkin.cowboy:
			case GoopaloSkin.santa:
			case GoopaloSkin.godzila:
			case GoopaloSkin.kingkong:
				if (spriteType == HandSpriteType.Close) {
					clipName = controller.side == HandSide.Front ? "goop_palm_front_close" : "goop_palm_close";
				} else if (spriteType == HandSpriteType.Open) {
					clipName = controller.side == HandSide.Front ? "goop_palm_front" : "goop_palm";
				} else {
					clipName = "goop_hair";
				}

				break;
			case GoopaloSkin.Sceleton:
				if (spriteType == HandSpriteType.Close) {
					clipName = controller.side == HandSide.Front ? "SceletonPalmFrontClose" : "SceletonPalmClose";
				} else if (spriteType == HandSpriteType.Open) {
					clipName = controller.side == HandSide.Front ? "SceletonPalmFront" : "SceletonPalm";
				} else {
					clipName = "goop_hair";
				}
				break;
			default:
				clipName = "goop_hair";
				break;
		}
		// Play runs before the pause check, so pause true leaves the hand frozen on the new clip,
		// and pause false resumes a hand that was paused earlier.
		hand.Play(clipName);

		if (pause) {
			hand.Pause();
		} else {
			if (hand.Paused) {
				hand.Resume();
			}
		}
	}

	/// <summary>
	/// Enabling shows every armored part and hides the normal ones. Normal parts 1 and 4 are
	/// skipped, so they keep whatever active state they already had.
	/// </summary>
	public void IronMan(bool enable) {
		for (int i = 0; i < ironManParts.Length; i++) {
			ironManParts[i].SetActive(enable);
		}

		for (int i = 0; i < normalParts.Length; i++) {
			if (i == 1 || i == 4) {
				continue;
			}
			normalParts[i].SetActive(!enable);
		}

		// Turning the armor off scatters the ragdoll pieces and restores them three seconds later;
		// turning it on restores them at once.
		if (!enable) {
			StartCoroutine(IronManCrash());
		} else {
			RagdollDefault();
		}
		isIronManActive = enable;

		// Re-applies the current face after the swap, since the visible parts have just changed.
		GoopaloEmotions.SetFace(GoopaloEmotions.CurrentFace);
	}

	/// <summary>
	/// Relies on ironRagdollRBs holding one entry per ironRagdollParts element, which
	/// CacheComponents provides outside MainMenu.
	/// </summary>
	private IEnumerator IronManCrash() {
		for (int i = 0; i < ironRagdollParts.Length; i++) {
			ironRagdollParts[i].SetActive(true);
			ironRagdollRBs[i].isKinematic = false;
			// The impulse is the part's position minus a random explosion center, pushing the
			// piece away from it: center (0,0), part at (2,1) gives impulse (2,1). Random.Range
			// with ints excludes the upper bound, so any center can be picked.
			ironRagdollRBs[i].AddForce(-(explosionCenters[UnityEngine.Random.Range(0, explosionCenters.Length)].transform.position - ironRagdollParts[i].transform.position), ForceMode2D.Impulse);
		}

		// The pieces fly freely for three seconds before RagdollDefault runs.
		yield return new WaitForSeconds(3f);
		RagdollDefault();
	}

	/// <summary>
	/// Calls OnDestraction on each cached ArmorPart; with an empty list, as in MainMenu, nothing
	/// happens.
	/// </summary>
	private void RagdollDefault() {
		for (int i = 0; i < _armorParts.Count; i++) {
			_armorParts[i].OnDestraction();
		}
	}

	/// <summary>
	/// Fades only in TimeMode; in any other mode the coroutine ends at once. It waits one second,
	/// then steps t from 0 toward 1 by deltaTime/aTime each frame.
	/// </summary>
	public IEnumerator ChangeAlpha(float aValue, float aTime) {
		if (PlayerData.Instance.CurrentGameMode == GameModeType.TimeMode) {
			float alpha = new tk2dSprite().color.a;
			yield return new WaitForSeconds(1f);
			// With aTime 2 and a 0.02 s frame, t grows by 0.01 per frame, about 100 frames. An
			// aTime of 0 makes the step infinite, so the loop runs once with t at 0.
			for (float t = 0f; t < 1f; t += Time.deltaTime/aTime) {
				// The color keeps RGB at white and only lerps alpha, so any tint on these sprites
				// is replaced.
				Color newColor = new Color(1f, 1f, 1f, Mathf.Lerp(alpha, aValue, t));
				_skinParts[BodyPart.HandDownRight].color = newColor;
				_skinParts[BodyPart.HandUpRight].color = newColor;
				_skinParts[BodyPart.HandDownLeft].color = newColor;
				_skinParts[BodyPart.HandUpLeft].color = newColor;
				_skinParts[BodyPart.Body].color = newColor;
				_skinParts[BodyPart.ArmLeft].color = newColor;
				_skinParts[BodyPart.ArmRight].color = newColor;
				_skinParts[BodyPart.Head].color = newColor;
				_skinParts[BodyPart.MustacheRight].color = newColor;
				_skinParts[BodyPart.MustacheLeft].color = newColor;


				hair.GetComponent<tk2dSprite>().color = newColor;
				hat.GetComponent<tk2dSprite>().color = newColor;
				// Armor parts are faded only while the Armor booster is unlocked and has a count
				// above zero.
				if (BoostersModel.Instance.GetBoosterData(Booster.Armor).CurentBoosterCount > 0 && BoostersModel.Instance.GetBoosterData(Booster.Armor).IsUnlock) {
					for (int i = 0; i < ironManParts.Length; i++) {
						if (ironManParts[i].GetComponent<tk2dSprite>() != null) {
							ironManParts[i].GetComponent<tk2dSprite>().color = newColor;
						} else if (ironManParts[i].transform.childCount > 0) {
							for (int j = 0; j < ironManParts[i].transform.childCount; j++) {
								ironManParts[i].transform.GetChild(j).GetComponent<tk2dSprite>().color = newColor;
							}
						}
					}
				}

				yield return null;
			}
		}
	}

	/// <summary>
	/// Each skin builds sprite names from the enum name, so GoopaloSkin.china sets "china_body" on
	/// the body; plain names are used where a skin keeps the default hands or body.
	/// </summary>
	public void ChangeSkin(GoopaloSkin skin) {
		// Resetting first keeps positions, scales, head, arms, hat slot and mustache clips from a
		// previous skin from carrying over.
		SetDefautGoopalo();
		currentSkin = skin;
		switch (skin) {
			case GoopaloSkin.normal:
				_skinParts[BodyPart.HandDownRight].SetSprite("right_hand_02");
				_skinParts[BodyPart.HandUpRight].SetSprite("right_hand_01");
				_skinParts[BodyPart.HandDownLeft].SetSprite("left_hand_02");
				_skinParts[BodyPart.HandUpLeft].SetSprite("left_hand_01");
				_skinParts[BodyPart.Body].SetSprite("body");
				hair.SetActive(true);
				hat.SetActive(false);
				normalParts[0].transform.localPosition = new Vector3(normalParts[0].transform.localPosition.x, normalParts[0].transform.localPosition.y, -1f);
				normalParts[7].transform.localPosition = new Vector3(-3.03f, -0.01f, -1.999999f);
				normalParts[7].GetComponent<tk2dSprite>().scale = new Vector3(1.05f, 1.05f, 1.05f);
				break;
			case GoopaloSkin.china:
				// The enum name is concatenated directly, so it must match the sprite collection
				// names exactly, including case.
				_skinParts[BodyPart.HandDownRight].SetSprite(skin + "_right_hand_02");
				_skinParts[BodyPart.HandUpRight].SetSprite(skin + "_right_hand_01");
				_skinParts[BodyPart.HandDownLeft].SetSprite(skin + "_left_hand_02");
				_skinParts[BodyPart.HandUpLeft].SetSprite(skin + "_left_hand_01");
				_skinParts[BodyPart.Body].SetSprite(skin + "_body");
				hat.GetComponent<tk2dSprite>().SetSprite(skin + "_hat");
				hair.SetActive(false);
				hat.SetActive(true);
				normalParts[0].transform.localPosition = new Vector3(normalParts[0].transform.localPosition.x, normalParts[0].transform.localPosition.y, -1f);
				normalParts[7].transform.localPosition = new Vector3(-3.03f, -0.01f, -1.999999f);
				normalParts[7].GetComponent<tk2dSprite>().scale = new Vector3(1.05f, 1.05f, 1.05f);
				break;
			case GoopaloSkin.santa:
				_skinParts[BodyPart.HandDownRight].SetSprite(skin + "_right_hand_02");
				_skinParts[BodyPart.HandUpRight].SetSprite(skin + "_right_hand_01");
				_skinParts[BodyPart.HandDownLeft].SetSprite(skin + "_left_hand_02");
				_skinParts[BodyPart.HandUpLeft].SetSprite(skin + "_left_hand_01");
				_skinParts[BodyPart.Body].SetSprite(skin + "_body");
				hat.GetComponent<tk2dSprite>().SetSprite(skin + "_hat");
				hat.GetComponent<tk2dSprite>().scale = new Vector3(1.18f, 1.18f, 1f);
				hair.SetActive(false);
				hat.SetActive(true);
				normalParts[0].transform.localPosition = new Vector3(normalParts[0].transform.localPosition.x, normalParts[0].transform.localPosition.y, -1f);
				hat.transform.localPosition = new Vector3(-0.53f, 1.86f, hat.transform.position.z);
				normalParts[7].transform.localPosition = new Vector3(-3.03f, -0.01f, -1.999999f);
				normalParts[7].GetComponent<tk2dSprite>().scale = new Vector3(1.05f, 1.05f, 1.05f);
				break;
			case GoopaloSkin.gycyl:
				_skinParts[BodyPart.HandDownRight].SetSprite("right_hand_02");
				_skinParts[BodyPart.HandUpRight].SetSprite("right_hand_01");
				_skinParts[BodyPart.HandDownLeft].SetSprite("left_hand_02");
				_skinParts[BodyPart.HandUpLeft].SetSprite("left_hand_01");
				_skinParts[BodyPart.Body].SetSprite(skin + "_body");
				hat.GetComponent<tk2dSprite>().SetSprite(skin + "_hat");
				hair.SetActive(false);
				hat.SetActive(true);
				normalParts[0].transform.localPosition = new Vector3(normalParts[0].transform.localPosition.x, normalParts[0].transform.localPosition.y, -1f);
				normalParts[7].transform.localPosition = new Vector3(-3.03f, -0.01f, -1.999999f);
				normalParts[7].GetComponent<tk2dSprite>().scale = new Vector3(1.05f, 1.05f, 1.05f);
				break;
			case GoopaloSkin.cowboy:
				_skinParts[BodyPart.HandDownRight].SetSprite("right_hand_02");
				_skinParts[BodyPart.HandUpRight].SetSprite("right_hand_01");
				_skinParts[BodyPart.HandDownLeft].SetSprite("left_hand_02");
				_skinParts[BodyPart.HandUpLeft].SetSprite("left_hand_01");
				_skinParts[BodyPart.Body].SetSprite(skin + "_body");
				hat.GetComponent<tk2dSprite>().SetSprite(skin + "_hat");
				hair.SetActive(false);
				hat.SetActive(true);
				// Cowboy is the one skin here that moves normalParts 0 to z 0.1 and shrinks
				// normalParts 7 to 0.9, instead of z -1 and 1.05.
				normalParts[0].transform.localPosition = new Vector3(normalParts[0].transform.localPosition.x, normalParts[0].transform.localPosition.y, 0.1f);
				normalParts[7].transform.localPosition = new Vector3(-3.52f, -0.02f, 0.08f);
				normalParts[7].GetComponent<tk2dSprite>().scale = new Vector3(0.9f, 0.9f, 0.9f);
				break;
			case GoopaloSkin.vysh:
				_skinParts[BodyPart.HandDownRight].SetSprite(skin + "_right_hand_02");
				_skinParts[BodyPart.HandUpRight].SetSprite(skin + "_right_hand_01");
				_skinParts[BodyPart.HandDownLeft].SetSprite(skin + "_left_hand_02");
				_skinParts[BodyPart.HandUpLeft].SetSprite(skin + "_left_hand_01");
				_skinParts[BodyPart.Body].SetSprite(skin + "_body");
				hair.SetActive(true);
				hat.SetActive(false);
				normalParts[0].transform.localPosition = new Vector3(normalParts[0].transform.localPosition.x, normalParts[0].transform.localPosition.y, -1f);
				normalParts[7].transform.localPosition = new Vector3(-3.03f, -0.01f, -1.999999f);
				normalParts[7].GetComponent<tk2dSprite>().scale = new Vector3(1.05f, 1.05f, 1.05f);
				break;
			// Godzila uses the Hat and Hair slots for two static hat sprites and repositions and
			// rescales the upper hands; the negative y scale mirrors the upper right hand
			// vertically.
			case GoopaloSkin.godzila:
				_skinParts[BodyPart.HandUpLeft].SetSprite(skin + "_left_hand_02");
				_skinParts[BodyPart.HandUpLeft].transform.localPosition = new Vector3(-1.77f, 0.3f, -0.03f);
				_skinParts[BodyPart.HandDownLeft].SetSprite(skin + "_left_hand_01");
				_skinParts[BodyPart.HandUpRight].SetSprite(skin + "_right_hand_02");
				_skinParts[BodyPart.HandUpRight].transform.localPosition = new Vector3(-1.67f, 0.3f, -0.03f);
				_skinParts[BodyPart.HandUpRight].scale = new Vector3(0.79f, -0.79f);
				_skinParts[BodyPart.HandDownRight].SetSprite(skin + "_right_hand_01");
				_skinParts[BodyPart.Body].SetSprite(skin + "_body");
				_skinParts[BodyPart.Hat].gameObject.SetActive(true);
				_skinParts[BodyPart.Hat].transform.localPosition = new Vector3(0.08f, 0f,1f);
				_skinParts[BodyPart.Hat].scale = new Vector3(-1.027f, 1.034f,1f);
				_skinParts[BodyPart.Hat].SetSprite(skin + "_hat_01");
				// The hair animator is stopped so its clip does not replace the static sprite set
				// on the same slot below.
				_hairAnim.Stop();
				_skinParts[BodyPart.Hair].gameObject.SetActive(true);
				_skinParts[BodyPart.Hair].transform.localPosition = new Vector3(-0.03f, 0.128f, -0.1f);
				_skinParts[BodyPart.Hair].scale = new Vector3(1.02f, 1.19f, 1f);
				_skinParts[BodyPart.Hair].SetSprite(skin + "_hat_02");
				break;

			case GoopaloSkin.kingkong:
				_skinParts[BodyPart.HandUpLeft].SetSprite(skin + "_left_hand_01");
				_skinParts[BodyPart.HandDownLeft].SetSprite(skin + "_left_hand_02");
				_skinParts[BodyPart.HandUpRight].SetSprite(skin + "_right_hand_01");
				_skinParts[BodyPart.HandDownRight].SetSprite(skin + "_right_hand_02");
				_skinParts[BodyPart.Body].SetSprite(skin + "_body");
				_skinParts[BodyPart.Hat].gameObject.SetActive(true);
				_skinParts[BodyPart.Hat].transform.localPosition = new Vector3(-0.09f, 0.5f, 1f);
				_skinParts[BodyPart.Hat].scale = new Vector3(-1.16f, 1.03f,1f);
				_skinParts[BodyPart.Hat].SetSprite(skin + "_hat_01");
				_hairAnim.Stop();
				_skinParts[BodyPart.Hair].gameObject.SetActive(true);
				_skinParts[BodyPart.Hair].transform.localPosition = new Vector3(0.018f, 0.7f, -0.1f);
				_skinParts[BodyPart.Hair].scale = new Vector3(0.946f, 1.117f, 1f);
				_skinParts[BodyPart.Hair].SetSprite(skin + "_hat_02");
				break;

			// Sceleton sets no hat, hair or normalParts values, so those keep the defaults from
			// SetDefautGoopalo or whatever an earlier skin left on them.
			case GoopaloSkin.Sceleton:
				_skinParts[BodyPart.HandUpLeft].SetSprite(skin + "_left_hand_01");
				_skinParts[BodyPart.HandDownLeft].SetSprite(skin + "_left_hand_02");
				_skinParts[BodyPart.HandUpRight].SetSprite(skin + "_right_hand_01");
				_skinParts[BodyPart.HandDownRight].SetSprite(skin + "_right_hand_02");
				_skinParts[BodyPart.Body].SetSprite(skin + "_body");
				_skinParts[BodyPart.Head].SetSprite(skin + "_head");
				_skinParts[BodyPart.ArmLeft].SetSprite("Sceleton_palm_01");
				_skinParts[BodyPart.ArmRight].SetSprite("Sceleton_palm_01");
				_mustacheLeftAnim.Play("SceletonMustacheLeft");
				_mustacheRightAnim.Play("SceletonMustacheRight");
				break;


			// Unlisted skins log an error and fall back to the default hand and body sprites, with
			// normalParts 0 and 7 left as they were.
			default:
				Debug.LogError(skin + " didn`t setted");
				_skinParts[BodyPart.HandDownRight].SetSprite("right_hand_02");
				_skinParts[BodyPart.HandUpRight].SetSprite("right_hand_01");
				_skinParts[BodyPart.HandDownLeft].SetSprite("left_hand_02");
				_skinParts[BodyPart.HandUpLeft].SetSprite("left_hand_01");
				_skinParts[BodyPart.Body].SetSprite("body");
				hair.SetActive(true);
				hat.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Every body part gets the given sorting order and each vus sprite one more: layer 5 puts the
	/// parts at 5 and vus at 6.
	/// </summary>
	public void SetLayerToGoopaloParts(int layer) {
		foreach (BodyPart localPart in _skinParts.Keys) {
			_skinParts[localPart].SortingOrder = layer;
		}

		for (int i = 0; i < vus.Length; i++) {
			vus[i].SortingOrder = layer + 1;
		}
	}

	/// <summary>
	/// Sets the base look that ChangeSkin builds on: recorded pose, default head and arm sprites,
	/// hair shown and animating, Hat slot hidden, default mustache clips.
	/// </summary>
	private void SetDefautGoopalo() {
		// Depends on the BodyPart values 0 to Count-1 matching the order in which Awake recorded
		// the defaults.
		for (int i = 0; i < _skinParts.Count; i++) {
			var curPart = (BodyPart) i;
			_skinParts[curPart].transform.localPosition = _defaultPositions[i];
			_skinParts[curPart].scale = _defaultScales[i];
		}
		_skinParts[BodyPart.Head].SetSprite("head");
		_skinParts[BodyPart.ArmLeft].SetSprite(_defaultArmLeftSpriteId);
		_skinParts[BodyPart.ArmRight].SetSprite(_defaultArmRightSpriteId);
		// The hair object is reactivated before its clip plays; the godzila and kingkong skins
		// then stop this clip again.
		_skinParts[BodyPart.Hair].gameObject.SetActive(true);
		_hairAnim.Play("hair");
		_skinParts[BodyPart.Hat].gameObject.SetActive(false);
		_mustacheLeftAnim.Play("us_l");
		_mustacheRightAnim.Play("us_r");
	}

	/// <summary>
	/// Set by ChangeSkin to the last skin applied; AnimateHand reads the saved PlayerData skin
	/// instead.
	/// </summary>
	private GoopaloSkin currentSkin;
}
