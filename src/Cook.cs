/*
 * Keeps the cooking sheet as a Unity asset. Cook holds CookData rows, each pairing an integer id
 * with an item id and a require string. OnEnable replaces a null dataArray with an empty one, so
 * the rows can be read without a null check.
 */
using UnityEngine;
using System;


[Serializable]
public class Cook : ScriptableObject
{
	
	public CookData[] dataArray;

	[HideInInspector][SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector][SerializeField]
	public string WorksheetName = string.Empty;
	#pragma warning disable
	
	void OnEnable(){
		if(dataArray == null){
			dataArray = new CookData[0];
		}
	}
	#pragma warning restore
}

[Serializable]
public class CookData
{
	#pragma warning disable
	
	[SerializeField]
	int id; 
	[SerializeField]
	string itemid; 
	[SerializeField]
	string require; 
	

	//properties
	public int Id{
		get{
			return id;
		}
        set
        {
            this.id = value;
        }
    }
	public string Itemid{
		get{
			return itemid;
		}
        set
        {
            this.itemid = value;
        }
    }
	public string Require{
		get{
			return require;
		}
        set
        {
            this.require = value;
        }
    }
	

	#pragma warning restore
}
