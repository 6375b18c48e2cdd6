/*
 * Holds one alchemy sheet as a Unity asset. AlchemyTable keeps the rows in dataArray, next to the
 * sheet and worksheet names, which are hidden from the inspector. Each AlchemyTableData row stores
 * a string id, a float timeneed, a require string, a science string, a required event and an
 * integer amount, each behind a plain get/set property.
 */
using UnityEngine;
using System;


[Serializable]
public class AlchemyTable : ScriptableObject
{
	
	public AlchemyTableData[] dataArray;

	[HideInInspector][SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector][SerializeField]
	public string WorksheetName = string.Empty;
	#pragma warning disable
	
	/// <summary>
	/// Unity calls OnEnable when the asset loads. A dataArray that is still null here becomes an
	/// empty array, so readers can take Length or loop over it without a null check.
	/// </summary>
	void OnEnable(){
		if(dataArray == null){
			dataArray = new AlchemyTableData[0];
		}
	}
	#pragma warning restore
}

[Serializable]
public class AlchemyTableData
{
	#pragma warning disable
	
	[SerializeField]
	string id; 
	[SerializeField]
	float timeneed; 
	[SerializeField]
	string require; 
	[SerializeField]
	string science; 
	[SerializeField]
	string requireevent; 
	[SerializeField]
	int amount; 
	

	//properties
	public string Id{
		get{
			return id;
		}
        set
        {
            this.id = value;
        }
    }
	public float Timeneed{
		get{
			return timeneed;
		}
        set
        {
            this.timeneed = value;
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
	public string Science{
		get{
			return science;
		}
        set
        {
            this.science = value;
        }
    }
	public string Requireevent{
		get{
			return requireevent;
		}
        set
        {
            this.requireevent = value;
        }
    }
	public int Amount{
		get{
			return amount;
		}
        set
        {
            this.amount = value;
        }
    }
	

	#pragma warning restore
}
