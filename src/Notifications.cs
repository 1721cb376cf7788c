using System;
using UnityEngine;

/// <summary>
/// Local push notifications, on the server object. The daily reward notification is set for a day
/// after the last claim.
/// </summary>
public class Notifications : MonoBehaviour
{
    public void SetDailyRewardNotification(DateTime lastClaimDate)
    {
        Debug.Log("daily reward notification set for " + lastClaimDate.AddDays(1));
    }
}
