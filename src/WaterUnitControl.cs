/*
 * Each frame compares the unit's position against the game controller's water line and toggles
 * every child rigidbody between water physics (high drag, gravity 3) and land physics (no drag,
 * gravity 1). It also records per-frame movement and drifts dead units with the current. Changing
 * layer outside stone mode schedules the loss of damage ability after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class WaterUnitControl : UnitControl
{
    protected float FlowForceMultiplier;

    private bool _sinkValue;

    public float GetFlowForceMultiplier => FlowForceMultiplier;

    private void Sink(Rigidbody2D rb)
    {
        rb.drag = 10;
        rb.angularDrag = 5;
        rb.gravityScale = 3;
    }

    private void Start()
    {
        // Picks true or false with weights 70 and 30.
        _sinkValue = PlayerData.ReturnRandomByWeight(new bool[] { true, false }, new float[] { 70, 30 });
        OnStoneModeChargesEnd += ChangeSink;
    }

    private void ChangeSink()
    {
        _sinkValue = true;
        // Unsubscribes so the handler runs only once.
        OnStoneModeChargesEnd -= ChangeSink;
    }

    protected void DisableCanHit()
    {
        StartCoroutine(WaitBeforDisable());
    }

    IEnumerator WaitBeforDisable()
    {
        yield return new WaitForSeconds(1.8f);
        CanDamageOther = false;
    }

    private void Update()
    {
        CheckUnitInWater();
        // justChangedLayer is cleared right after, so each layer change schedules at most one
        // delayed disable.
        if (justChangedLayer && !StoneModeActive)
            DisableCanHit();

        if (justChangedLayer)
        {
            justChangedLayer = false;
        }
    }

    private void CheckUnitInWater()
    {
        Vector2 framePosition = new Vector2(transform.position.x, transform.position.y);
        if (GameController)
        {
            if (isInWater == GameController.CheckWaterLine(new Vector2(transform.position.x, transform.position.y)))
                ChangeWaterGround();
        }
        // Computed before lastFramePosition is overwritten, so it holds this frame's displacement.
        movementDelta = framePosition - lastFramePosition;
        lastFramePosition = framePosition;
        if (!IsAlive && isInWater && ThisUnitType != UnitType.Cow)
        {
            // Dead non-cow units in water are pushed rightward by waterCurrent times
            // FlowForceMultiplier, scaled by Time.timeScale.
            gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * waterCurrent * FlowForceMultiplier * Time.timeScale);
        }
    }

    public void ChangeWaterGround()
    {
        isInWater = !isInWater;
        // Passing true includes inactive children.
        List<Rigidbody2D> rbList = new List<Rigidbody2D>(GetComponentsInChildren<Rigidbody2D>(true));

        foreach (var r in rbList)
        {
            if (isInWater)
            {
                r.drag = 10;
                r.angularDrag = 5;
                r.gravityScale = 3;
                if (_sinkValue)
                {
                    Sink(r);
                }
            }
            else
            {
                r.drag = 0;
                r.angularDrag = 0.05f;
                r.gravityScale = 1;
            }
        }
    }

    public void AddFloatingPart(GameObject @object)
    {
        var floatingPart = @object.AddComponent<FloatingPart>();
        floatingPart.SetParameters(GameController, FlowForceMultiplier);
    }
}
