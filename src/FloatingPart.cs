/*
 * Gives detached debris a simple water behaviour. SetParameters must run first, since no water
 * check happens while gameController is unset. Each frame the stored flag flips whenever it equals
 * CheckWaterLine's result; ChangeWaterGround then makes the part rise with heavy drag (gravity
 * -1), sink slowly (gravity 0.1) when a coin flip chose sinking, or fall normally when out of
 * water.
 */
using UnityEngine;

public class FloatingPart : MonoBehaviour, IDestroy
{
    private GameController gameController;
    private bool isInWater;
    private bool _sinkValue;
    protected float waterCurrent;

    private float FlowForceMultiplier;

    private void Sink(Rigidbody2D Rb)
    {
        Rb.drag = 10;
        Rb.angularDrag = 5;
        Rb.gravityScale = 0.1f;
    }

    private void Update()
    {
        if (gameController)
        {
            if (isInWater == gameController.CheckWaterLine(new Vector2(transform.position.x, transform.position.y)))
            {
                ChangeWaterGround();
            }
        }
    
        // In water a sideways force of waterCurrent × FlowForceMultiplier is added each frame,
        // scaled by Time.timeScale so a paused game adds none.
        if(isInWater)
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * waterCurrent * FlowForceMultiplier * Time.timeScale);
    }
    
    public void SetParameters(GameController gc, float flowForce) {
        waterCurrent = Random.Range(0.2f, 6) * (Random.Range(0, 2) == 1 ? 1 : -1);

        _sinkValue = Random.Range(0, 2) == 1;
 
        GetComponent<Rigidbody2D>().gravityScale = 1;

        FlowForceMultiplier = flowForce;

        gameController = gc; 

        
    }

    public void ChangeWaterGround()
    {
        isInWater = !isInWater;
        Rigidbody2D Rb = GetComponent<Rigidbody2D>();
        if (isInWater)
        {
            Rb.drag = 10;
            Rb.angularDrag = 5;
            Rb.gravityScale = -1;
            if (_sinkValue)
            {
                Sink(Rb);
            }
        }
        else
        {
            Rb.drag = 0;
            Rb.angularDrag = 0.05f;
            Rb.gravityScale = 1;
        }
    }

    public void OnDestraction()
    {
        Destroy(gameObject);
    }
}
