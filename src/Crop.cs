/*
 * Stores the crop sheet as a Unity asset, with the same columns as the alco sheet: an integer id,
 * a description, timemax, timeneed, a require string, and the produced item with its amount. In
 * the farm's wait-make panel, timeneed is spent when planting, timemax is the progress a crop
 * needs before harvest, and itemamount is scaled by the farm skill.
 */
using UnityEngine;
using System;


[Serializable]
public class Crop : ScriptableObject
{
	
	public CropData[] dataArray;

	[HideInInspector][SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector][SerializeField]
	public string WorksheetName = string.Empty;
	#pragma warning disable
	
	/// <summary>
	/// Turns a null dataArray into an empty array on load, so Length reads 0.
	/// </summary>
	void OnEnable(){
		if(dataArray == null){
			dataArray = new CropData[0];
		}
	}
	#pragma warning restore
}

[Serializable]
public class CropData
{
	#pragma warning disable
	
	[SerializeField]
	int id; 
	[SerializeField]
	string desc; 
	[SerializeField]
	int timemax; 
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
