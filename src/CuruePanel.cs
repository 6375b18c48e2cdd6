/*
 * Builds a bar chart in a grid by cloning a template item for each value. Each bar's height is its
 * value times the times factor. Start fills 100 sample values and builds the bars. Pressing U
 * swaps in new values and redraws the existing bars in place.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CuruePanel : MonoBehaviour
{
    public float times;
    public Color barColor;
    public GridLayoutGroup grid;
    public GameObject itemObj;
    public List<float> valueList = new List<float>();
    private List<CurueItem> itemList = new List<CurueItem>();
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < 100; ++i)
        {
            // The integer Random.Range excludes its max, so value i becomes i+1 to i+9.
            valueList.Add(i + Random.Range(1, 10));
        }
        CreateItems(valueList);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            valueList.Clear();
            for (int i = 0; i < 100; ++i)
            {
                // Each value here is i or i+1, since the max of 2 is excluded.
                valueList.Add(i + Random.Range(0, 2));
            }
            UpdateItems(valueList);
        }
    }

    public void UpdateItems(List<float> _valueList)
    {
        this.valueList = _valueList;
        // Bars are redrawn only when the counts match, but the new list is kept either way.
        if (itemList.Count != valueList.Count)
        {
            return;
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].Init(i + 1, valueList[i] * times, barColor);
        }
    }

    public void CreateItems(List<float> _valueList)
    {
        this.valueList = _valueList;
        // Bars are appended to itemList without clearing it, so each call adds a full set.
        for (int i = 0; i < valueList.Count; i++)
        {
            itemList.Add(CreateItem(i + 1, valueList[i]));
        }
    }

    private CurueItem CreateItem(int _index,float _value)
    {
        // The template is deactivated so that only the clones, activated below, show in the grid.
        if (itemObj.active)
        {
            itemObj.SetActive(false);
        }
        GameObject obj = GameObject.Instantiate(itemObj);
        obj.SetActive(true);
        obj.transform.localScale = Vector3.one;
        // Parented with its local transform kept, so the scale stays one; the grid layout then
        // places the item.
        obj.transform.SetParent(grid.transform, false);
        CurueItem item = obj.GetComponent<CurueItem>();
        item.Init(_index, (_value * times), barColor);
        return item;
    }
}
