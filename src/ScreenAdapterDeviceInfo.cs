using System;
using UnityEngine;

/// <summary>
/// Per-device safe-area asset; the row named MAX_DEVICE holds the largest margins.
/// </summary>
[Serializable]
public class ScreenAdapterDeviceInfo : ScriptableObject
{
    public ScreenAdapterDeviceInfoData[] dataArray;
}
