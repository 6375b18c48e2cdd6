/*
 * Keeps the building sheet as a Unity asset. Building holds BuildingData rows, each with a string
 * id, a name and a description, a require string, a float timeneed and a building string. The
 * sheet and worksheet names are kept hidden from the inspector.
 */
using UnityEngine;
using System;


[Serializable]
public class Building : ScriptableObject
{
	
	public BuildingData[] dataArray;

	[HideInInspector][SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector][SerializeField]
	public string WorksheetName = string.Empty;
	#pragma warning disable
	
	/// <summary>
	/// On load, a null dataArray is replaced by an empty array so that code reading it sees zero
	/// rows.
	/// </summary>
	void OnEnable(){
		if(dataArray == null){
			dataArray = new BuildingData[0];
		}
	}
	#pragma warning restore
}

[Serializable]
public class BuildingData
{
	#pragma warning disable
	
	[SerializeField]
	string id; 
	[SerializeField]
	string name; 
	[SerializeField]
	string desc; 
	[SerializeField]
	string require; 
	[SerializeField]
	float timeneed; 
	[SerializeField]
	string building; 
	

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
	public string Name{
		get{
			return name;
		}
        set
        {
            this.name = value;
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
	public string Require{
		get{
			return require;
		}
        set
        {
            this.require = value;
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
	public string Building{
		get{
			return building;
		}
        set
        {
            this.building = value;
        }
    }
	

	#pragma warning restore
}
