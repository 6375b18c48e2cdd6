using System;
using UnityEngine;

/// <summary>
/// Reference aspect ratios asset, one row per screen type.
/// </summary>
[Serializable]
public class ScreenAdapterStandard : ScriptableObject
{
    public ScreenAdapterStandardData[] dataArray;
}
