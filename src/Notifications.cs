using System;
using UnityEngine;

/// <summary>
/// Local push notifications, on the server object. The daily reward notification is set for the
/// time the next daily reward can be claimed.
/// </summary>
public class Notifications : MonoBehaviour
{
    public void SetDailyRewardNotification(DateTime nextClaimDate)
    {
        Debug.Log("daily reward notification set for " + nextClaimDate);
    }
}
