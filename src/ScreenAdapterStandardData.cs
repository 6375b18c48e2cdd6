/*
 * Serializable table row naming a screen type with its X and Y; ScreenAdapterManager.Init divides
 * X by Y to get that type's reference ratio.
 */
using UnityEngine;

[System.Serializable]
public class ScreenAdapterStandardData
{
    [SerializeField]
    private EScreenType escreentype;
    [SerializeField]
    private float x;
    [SerializeField]
    private float y;

    public EScreenType ESCREENTYPE
    {
        get { return escreentype; }
        set { escreentype = value; }
    }
    public float X
    {
        get { return x; }
        set { x = value; }
    }
    public float Y
    {
        get { return y; }
        set { y = value; }
    }
}
