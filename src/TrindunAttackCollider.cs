/*
 * Trigger on a child of Trindun that starts a punch on the first infantry unit it touches, then
 * deactivates its parent object until Trindun's melee attack re-enables it.
 */
using UnityEngine;

public class TrindunAttackCollider : MonoBehaviour
{
    public bool IsBack;
    private ITrindun trindun;
    void Start()
    {
        trindun = GetComponentInParent<ITrindun>();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        UnitControl unit = coll.GetComponent<UnitControl>();
        if (!unit || unit.EnemyType != EnemyType.Infantry || trindun.IsPunched)
        {
            return;
        }
        trindun.IsPunched = true;
        trindun.PunchAttack(unit, IsBack);
        transform.parent.gameObject.SetActive(false);
    }
}
