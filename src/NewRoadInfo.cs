/*
 * Holds the plan for one road segment, passed through RoadManager.generateNextRoad and read by
 * MapManager: the pool tag to fetch and whether coins, skill pickups and treasure are shown.
 */
using UnityEngine;
public class NewRoadInfo
{
	private string tag;
	private Vector3 location;
	private Quaternion rot;
	private bool showCoin;
	private bool showSkill;
	private bool showTreasure;
	private bool showChest;
	private string trapTag;

	public NewRoadInfo(){
		trapTag = null;
	}

	public Vector3 Location{
		get{
			return location;
		}
		set{
			location = value;
		}
	}

	public Quaternion Rot{
		get{
			return rot;
		}
		set{
			rot = value;
		}
	}

	public bool ShowCoin{
		get{
			return showCoin;
		}
		set{
			showCoin = value;
		}
	}

	public bool ShowSkill{
		get{
			return showSkill;
		}
		set{
			showSkill = value;
		}
	}
	
	/// <summary>
	/// This must equal a pooled object's name, because ObjectPool.getObject looks objects up by
	/// name.
	/// </summary>
	public string Tag{
		get{
			return tag;
		}
		set{
			tag = value;
		}
	}

	public bool ShowTreasure{
		get{
			return showTreasure;
		}
		set{
			showTreasure = value;
		}
	}

	public bool ShowChest{
		get{
			return showChest;
		}
		set{
			showChest = value;
		}
	}

	public string TrapTag{
		get{
			return trapTag;
		}
		set{
			trapTag = value;
		}
	}
}
