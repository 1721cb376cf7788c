/*
 * Applies 2D physics reactions to a unit when it is tapped, caught in an explosion, swiped or hit
 * by an angled attack. Each entry point informs the linked UnitControl, then pushes the
 * Rigidbody2D with impulses scaled by SWIPE_FORCE.
 */
using UnityEngine;
public class phy2d : MonoBehaviour {

	

    public Rigidbody2D RB;
    public UnitControl unitCtrl;
    public bool IsCanSwiped;
    public float SWIPE_FORCE;

    private float EXPLOSION_FORCE = 10.0f;
    public float torqueCoeff = 80.0f/100.0f;
    private float EXPLOSION_DAMAGE = 10.0f;
    private float SWIPE_DAMAGE = 10.0f;
    private float HIT_DAMAGE = 10.0f;
    Vector2 push_direction = new Vector2(0, 1.0f);

    //==========================
    // Unit Hit
    //==========================
    public void try_hit() {
       unitCtrl.UnitClicked(); 
    }

    //==========================
    // Unit Explosion
    //==========================
    public void try_explosion(Vector2 hitPos, float explodeRadius) {
        // Points from the blast centre to this unit, so the push drives it away.
        var diff = new Vector2(transform.position.x - hitPos.x , transform.position.y - hitPos.y);
        float distance = diff.magnitude;
        // Exploding units detonate instead of being marked swiped; rocks and dead units are only
        // pushed.
        if (unitCtrl.EnemyType.Equals(EnemyType.ExplodingUnits)) {
            unitCtrl.BoomExplosiveUnit();
        } else if (unitCtrl.Health > 0 && !(unitCtrl is Rock)) {
            unitCtrl.UnitSwiped(true);
        }
        diff.Normalize();
        // Applied in every case, whatever the distance or radius: SWIPE_FORCE 5 gives an impulse
        // of 15.
        RB.AddForce(diff * SWIPE_FORCE * 3.0f, ForceMode2D.Impulse);
    }

   
    //==========================
    // Unit Swipe
    //==========================
    public void try_swipe(Vector2[] swipeTo) {
        var diff = new Vector2(transform.position.x - swipeTo[1].x, transform.position.y - swipeTo[1].y);
        if (IsCanSwiped && unitCtrl.Health > 0) {
            unitCtrl.UnitSwiped(false);
            // Distance from swipeTo[1] scales the push along swipeTo[0]: 2 units away with
            // SWIPE_FORCE 5 gives 10.
            RB.AddForce(diff.magnitude * swipeTo[0].normalized * SWIPE_FORCE , ForceMode2D.Impulse);
            RB.AddTorque(diff.magnitude * torqueCoeff * RB.mass, ForceMode2D.Impulse);
        }
    }

    public void TrindunAttack(float angel) {
        if (IsCanSwiped && unitCtrl.Health > 0) {
            unitCtrl.UnitSwiped(false);
            // Rotating up by 90 degrees gives local left; the result is then mapped to world
            // space.
            Quaternion q = Quaternion.AngleAxis(angel, Vector3.forward);
            Vector3 dir = q * Vector3.up;

            RB.AddForce(transform.TransformDirection(dir) * SWIPE_FORCE/2, ForceMode2D.Impulse);
            RB.AddTorque(10f * torqueCoeff, ForceMode2D.Impulse);
        }
    }
}
