/*
 * G adds the inspector-chosen item through GameManager, and C prints each cooking recipe from
 * DBManager to the console.
 */
using System.Collections.Generic;
using UnityEngine;

public class EditorGM : MonoBehaviour
{
	public string itemId;

	public int count;

	public bool isBag;

	private void Update()
	{
		// The G press is ignored unless the database has item data for itemId, so a mistyped id
		// adds nothing.
		if (Input.GetKeyDown(KeyCode.G) && Singleton<DBManager>.Instance.GetItemData(itemId) != null)
		{
			Singleton<GameManager>.Instance.AddItem(itemId, count, isBag);
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			DebugCooker();
		}
	}

	private void DebugCooker()
	{
		string text = string.Empty;
		// Each recipe key maps to a list of ingredient item ids and yields one line like "  Flour
		// Egg = Cake"; all lines go out in a single Debug.Log.
		foreach (KeyValuePair<int, List<string>> recipe in Singleton<DBManager>.Instance.CookDataDic)
		{
			CookData cookData = Singleton<DBManager>.Instance.GetCookData(recipe.Key);
			ItemData itemData = Singleton<DBManager>.Instance.GetItemData(cookData.Itemid);
			// A missing result skips the whole recipe, while a missing ingredient below is only
			// logged and left out of the line.
			if (itemData == null)
			{
				Debug.LogError("食谱结果 id 不存在  " + recipe.Key);
				continue;
			}
			string name = itemData.Name;
			string ingredientNames = string.Empty;
			for (int i = 0; i < recipe.Value.Count; i++)
			{
				ItemData ingredientData = Singleton<DBManager>.Instance.GetItemData(recipe.Value[i]);
				if (ingredientData == null)
				{
					Debug.LogError("食谱需要 id 不存在" + recipe.Value[i]);
				}
				else
				{
					ingredientNames = ingredientNames + "  " + ingredientData.Name;
				}
			}
			text += string.Format("{0} = {1} \n", ingredientNames, name);
		}
		Debug.Log(text);
	}
}
