using UnityEngine;

/// <summary>
/// Enumerates language ids; the upper-case and mixed-case names are separate members, and NotSet is
/// last.
/// </summary>
public enum Languages
{
    ENGLISH,
    UKRAINIAN,
    RUSSIAN,
    English,
    French,
    Russian,
    Ukrainian,
    Italian,
    German,
    Spanish,
    Korean,
    ChineseS,
    ChineseT,
    Japanese,
    NotSet
}
