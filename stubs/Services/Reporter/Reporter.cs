// Stands in for the in-game log viewer asset (Reporter): a component whose doShow only logs.
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public void doShow()
    {
        Debug.Log("Reporter: log viewer shown");
    }
}
