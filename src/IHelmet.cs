using UnityEngine;

/// <summary>
/// Exposes a helmet object and its HealsBar, with methods to set up and remove it.
/// </summary>
public interface IHelmet
{
    GameObject Helmet { get; }

    HealsBar HealsBar { get; }

    void InitHelmet();

    void RemoveHelmet();

}
