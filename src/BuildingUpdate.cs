/*
 * Keeps the building-upgrade sheet as a Unity asset. Its rows carry a building, a level, a require
 * string, timeneed, a name and a description. UIWell reads the row for its next level through
 * DBManager.GetBuildingUpdateData, and uses these fields to show and pay for the upgrade.
 */
using UnityEngine;
using System;


[Serializable]
public class BuildingUpdate : ScriptableObject
{
	
	public BuildingUpdateData[] dataArray;

	[HideInInspector][SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector][SerializeField]
	public string WorksheetName = string.Empty;
	#pragma warning disable
	
	/// <summary>
	/// A null dataArray becomes an empty array on load, so code reading it sees no rows instead of
	/// null.
	/// </summary>
	void OnEnable(){
		if(dataArray == null){
			dataArray = new BuildingUpdateData[0];
		}
	}
	#pragma warning restore
}

[Serializable]
public class BuildingUpdateData
{
	#pragma warning disable
	
	[SerializeField]
	string id; 
	[SerializeField]
	int level; 
	[SerializeField]
	string building; 
	[SerializeField]
	float timeneed; 
	/// <summary>
	/// SplitStringKeyValue parses require into (key, count) pairs, which UIWell passes to UseItem
	/// one pair at a time when upgrading.
	/// </summary>
	[SerializeField]
	string require; 
	[SerializeField]
	string name; 
	[SerializeField]
	string desc; 
	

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
	public int Level{
		get{
			return level;
		}
        set
        {
            this.level = value;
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
	

	#pragma warning restore
}
