/*
 * While the static isMaceActive flag is set, any unit touching this trigger is treated as swiped,
 * unless it is dead, petrified, a civilian or a rock. Its own UnitSwiped is empty, so swipes on
 * the mace do nothing.
 */
using UnityEngine;


public class Mace : UnitControl
{
    [SerializeField]
    private string _maceSpriteName;
    [SerializeField]
    private tk2dSprite _maceSprite;

    public static bool isMaceActive = false;


    public override void UnitSwiped(bool isSecondary = false)
    {
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (isMaceActive)
        {

            UnitControl unit = coll.GetComponent<UnitControl>();

            Hit(unit);
        }
    }

    void Hit(UnitControl unit)
    {
        // The !unit test also covers colliders that have no UnitControl.
        if (!unit || unit.Health < 0 || unit.StoneModeActive || !unit.IsAlive || unit.EnemyType.Equals(EnemyType.Civilian) || unit is Rock)
        {
            return;
        }
        unit.UnitSwiped();
    }

    private void OnEnable()
    {
        if(isMaceActive)
            _maceSprite.SetSprite(_maceSpriteName);
    }
}
