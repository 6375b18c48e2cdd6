/*
 * Stores the alco recipe sheet as a Unity asset. Each AlcoData row has an integer id, a
 * description, timemax, timeneed, a require string, the id of the item produced and its amount.
 * UIWaitMakeItem and UIWaitMakeTopItem get these rows from DBManager.GetAlcoData to list recipes
 * and to track started batches.
 */
using UnityEngine;
using System;


[Serializable]
public class Alco : ScriptableObject
{
	
	public AlcoData[] dataArray;

	[HideInInspector][SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector][SerializeField]
	public string WorksheetName = string.Empty;
	#pragma warning disable
	
	/// <summary>
	/// A null dataArray becomes an empty array on load, so Length reads 0 instead of throwing.
	/// </summary>
	void OnEnable(){
		if(dataArray == null){
			dataArray = new AlcoData[0];
		}
	}
	#pragma warning restore
}

[Serializable]
public class AlcoData
{
	#pragma warning disable
	
	[SerializeField]
	int id; 
	[SerializeField]
	string desc; 
	[SerializeField]
	int timemax; 
	/// <summary>
	/// timeneed is a float, unlike the integer timemax. UIWaitMakeItem spends timeneed when a batch
	/// starts, while UIWaitMakeTopItem compares the batch's progress against timemax.
	/// </summary>
	[SerializeField]
	float timeneed; 
	[SerializeField]
	string require; 
	[SerializeField]
	string itemget; 
	[SerializeField]
	int itemamount; 
	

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
	public string Desc{
		get{
			return desc;
		}
        set
        {
            this.desc = value;
        }
    }
	public int Timemax{
		get{
			return timemax;
		}
        set
        {
            this.timemax = value;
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
	public string Itemget{
		get{
			return itemget;
		}
        set
        {
            this.itemget = value;
        }
    }
	public int Itemamount{
		get{
			return itemamount;
		}
        set
        {
            this.itemamount = value;
        }
    }
	

	#pragma warning restore
}
