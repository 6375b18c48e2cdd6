/*
 * Stores a table of rows as a Unity asset: ExcelExample is a ScriptableObject holding an array of
 * serializable ExcelExampleData rows plus two serialized names hidden from the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class ExcelExample : ScriptableObject
{
    public ExcelExampleData[] dataArray;

    [HideInInspector]
    [SerializeField]
    public string SheetName = string.Empty;
    [HideInInspector]
    [SerializeField]
    public string WorksheetName = string.Empty;

    /// <summary>
    /// Replaces a null array with an empty one when the asset is enabled, so readers can iterate
    /// dataArray without a null check.
    /// </summary>
    void OnEnable()
    {
        if (dataArray == null)
        {
            dataArray = new ExcelExampleData[0];
        }
    }
}

[Serializable]
public class ExcelExampleData
{
    /// <summary>
    /// Private fields carry SerializeField so Unity stores them, while the properties give plain
    /// get and set access.
    /// </summary>
    [SerializeField]
    private int id;
    [SerializeField]
    private string name;
    [SerializeField]
    private float strength;
    [SerializeField]
    private Difficulty difficulty;

    /// <summary>Property for accessing the id field.</summary>
    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    /// <summary>Property for accessing the name field.</summary>
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    /// <summary>Property for accessing the strength field.</summary>
    public float Strength
    {
        get { return strength; }
        set { strength = value; }
    }

    /// <summary>Property for accessing the difficulty field.</summary>
    public Difficulty DIFFICULTY
    {
        get { return difficulty; }
        set { difficulty = value; }
    }
}
