using UnityEngine;

/// <summary>
/// One device model's screen: Side and Bottom are the safe-area margins, X and Y the screen width
/// and height, all in pixels; X and Y must be nonzero.
/// </summary>
[System.Serializable]
public class ScreenAdapterDeviceInfoData
{
    [SerializeField]
    private string name;
    [SerializeField]
    private float side;
    [SerializeField]
    private float bottom;
    [SerializeField]
    private float x;
    [SerializeField]
    private float y;

    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    public float Side
    {
        get { return side; }
        set { side = value; }
    }
    public float Bottom
    {
        get { return bottom; }
        set { bottom = value; }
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
