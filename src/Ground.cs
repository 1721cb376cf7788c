/*
 * Reacts to units touching the ground. A dead exploding unit blows up on trigger contact. On
 * collision, a unit that is neither held nor alive may explode or play a one-off touch animation,
 * is tagged Grounded, and gets its SwitchLayer coroutine started. The coroutine is skipped for
 * units already on the UnderGround layer or marked GoingToDie. Its delay is zero right after a
 * layer change, otherwise 10 s for rocks and 2 s for other units.
 */
using UnityEngine;
using System.Collections;

public class Ground : MonoBehaviour
{
    public GameObject TouchAnim;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        UnitControl unit = coll.GetComponent<UnitControl>();
        if (unit && unit.Health < 1 && unit.EnemyType.Equals(EnemyType.ExplodingUnits))
        {
            unit.BoomExplosiveUnit();
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        var unit = coll.gameObject.GetComponent<UnitControl>();

        if (!unit) unit = coll.gameObject.GetComponentInParent<UnitControl>();

        if (!unit)
            return;

        // Held units and living units are ignored; only units that are no longer alive react here.
        if (unit.StoneModeActive || unit.IsAlive)
            return;

        // A unit that just changed layer skips the explosion and animation and only gets an
        // immediate layer switch below.
        if (!unit.justChangedLayer) 
        {
            if (unit.EnemyType == EnemyType.ExplodingUnits)
            {   
                unit.BoomExplosiveUnit();
                return;
            }
            // Only units with a PositionDelta above 0.05 play the touch animation, so a resting
            // unit touching again plays none.
            if (unit.PositionDelta > 0.05f)
            {
                FallAnim(unit);
            }
        }

        unit.gameObject.tag = "Grounded";
        var u = unit.transform;

        if (u.gameObject.layer == LayerMask.NameToLayer("UnderGround"))
        {
            return;
        }
        if (!unit.GoingToDie && unit)
        {
            if (unit is Rock)
            {   
                if (unit.justChangedLayer) 
                {
                    StartSwitch(unit, 0f);
                } else {
                    StartSwitch(unit, 10f);

                }
                return;
            }
            if (unit.justChangedLayer)
            {
                StartSwitch(unit, 0f);
            } else {
                StartSwitch(unit, 2f);
            }
        }
    }
    private void StartSwitch(UnitControl unit, float delay = 2f)
    {
        // Any pending SwitchLayer for the unit is stopped before a new one starts. Each new
        // contact restarts the delay, so only one switch started here is pending per unit.
        if (unit.switchLayerCor == null)
        {
            unit.switchLayerCor = StartCoroutine(unit.SwitchLayer(delay));
        } else 
        {
            StopCoroutine(unit.switchLayerCor);
            unit.switchLayerCor = StartCoroutine(unit.SwitchLayer(delay));
        }

    }

    private void FallAnim(UnitControl unit)
    {
        // FallOnGroundAnim acts as a lock: the unit gets no second animation until the current
        // clone is destroyed and the field is cleared.
        if (unit.FallOnGroundAnim != null) return;

        unit.PlayHitSound();
        GameObject clone = Instantiate(TouchAnim, unit.transform.position, TouchAnim.transform.rotation);
        clone.gameObject.name = ("GroundTouchAnim");
        unit.FallOnGroundAnim = clone;
        var _sprite = clone.GetComponent<tk2dSprite>();
        SetFallAnimSize(unit.ThisUnitType, _sprite);
        clone.SetActive(true);
        // When the tk2d animation completes, the clone is hidden at once and destroyed 0.5 s
        // later, which frees the unit for another animation.
        clone.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = (a, b) =>
        {
            clone.SetActive(false);
            StartCoroutine(DelayBeforObjectDestroy(clone, unit, 0.5f));
        };
    }

    private void SetFallAnimSize(UnitType Unit, tk2dSprite sprite)
    {
        // Sets one of three scales by unit type. None, TNTMan, Missle and WaterTntMan keep the
        // prefab scale. Any unlisted type logs an error and also keeps the prefab scale.
        switch (Unit)
        {
            case UnitType.Bee:
            case UnitType.Piranha:
                sprite.scale = new Vector3(0.15f, 0.15f, 0.15f);
                break;
            case UnitType.Pistoler:
            case UnitType.Swordsman:
            case UnitType.Wolf:
            case UnitType.Rider:
            case UnitType.Rifleman:
            case UnitType.WaterPistoler:
            case UnitType.WaterSwordsman:
            case UnitType.WaterRifleman:
                sprite.scale = new Vector3(0.5f, 0.5f, 0.5f);
                break;
            case UnitType.LightTank:
            case UnitType.Plane:
            case UnitType.Copter:
            case UnitType.PygmyDemon:
            case UnitType.CrabSmall:
            case UnitType.Submarine:
            case UnitType.SmallShip:
            case UnitType.BigShip:
            case UnitType.SubmarineBoss:
            case UnitType.HeavyCopter:
            case UnitType.Zeppelin:
            case UnitType.HeavyTank:
            case UnitType.Biker:
            case UnitType.Sniper:
            case UnitType.Dino:
            case UnitType.MeteoriteBoss:
            case UnitType.Katyusha:
            case UnitType.PygmyGod:
            case UnitType.Pygmy:
            case UnitType.Tesla:
                sprite.scale = new Vector3(1f, 1f, 1f);
                break;
            case UnitType.None:
            case UnitType.TNTMan:
            case UnitType.Missle:
            case UnitType.WaterTntMan:
                break;
            default: Debug.LogError("Sprite Scale in Fall anim dont setted for  " + Unit);
                break;

        }
    }

    private IEnumerator DelayBeforObjectDestroy(GameObject obj, UnitControl cleaningField, float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(obj.gameObject);
        cleaningField.FallOnGroundAnim = null;
    }
}
