/*
 * Pool of damage-text objects: Awake instantiates the inspector-set number of prefab copies under
 * this transform and queues the DamageText on each copy's first child, giving each a reference to
 * this controller. GetDamageText takes one from the queue, growing the pool first when it is
 * empty, and addToPool puts one back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolController : MonoBehaviour {

    [SerializeField] private GameObject _damageText;
    [SerializeField] private uint _InitialPoolSize;
    private Queue<DamageText> objects = new Queue<DamageText>();
    private List<GameObject> _pool = new List<GameObject>();

    private void InitPool()
    {
        InitPool(_InitialPoolSize);
    }

    private void InitPool(uint addcount)
    {
        for (int i = 0; i < addcount; i++)
        {
            var go = Instantiate(_damageText, transform);
            var controller = go.transform.GetChild(0).GetComponent<DamageText>();
            controller.poolController = this;
            objects.Enqueue(controller);
            _pool.Add(go);
        }
    }

    private void Awake()
    {
        InitPool();
    }

    public void GetDamageText(Vector3 position, string damage)
    {
        if(objects.Count < 1)
            InitPool((uint)Mathf.Max(1, _pool.Count/10));

        objects.Dequeue().Show(position, damage);
    }

    public void addToPool(DamageText damagetext)
    {
        objects.Enqueue(damagetext);
    }
}
