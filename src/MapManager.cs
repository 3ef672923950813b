/*
 * Lays road segments end to end using pooled objects. StartInitRoads returns every live segment to
 * the pool and then builds the first one at startPoint. After that, each end trigger reported
 * through TriggerEnd builds the next segment at the end of the one just entered. The underscore
 * fields are scratch values reused by each step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapManager : MonoBehaviour
{
	public static MapManager self;
	public Transform startPoint;

	List<NewRoadInfo> roadInfos;
	List<GameObject> curRoads;
	StreetUtil curStreetUtil;

	GameObject _roadObj;
	StreetUtil _roadSu;
	RoadUtil _ru;
	string _name;
	int _index;
	StreetUtil _su;
	Vector3 _newLocation;
	Quaternion _newRot;

	void Awake(){
		self = this;
		curRoads = new List<GameObject>();
		roadInfos = new List<NewRoadInfo>();
	}

	public void StartInitRoads(){
		RoadManager.self.reset ();
		roadInfos.Clear ();
		StartCoroutine (initRoads ());
	}

	IEnumerator initRoads(){
		while(curRoads.Count>0){
			_roadObj = curRoads[0];
			_roadSu = _roadObj.GetComponent<StreetUtil>();
			yield return StartCoroutine(_roadSu.recycleRoads());
			ObjectPool.self.addObject(_roadObj);
			curRoads.RemoveAt(0);
		}
		Vector3 _loc = startPoint.position;
		Quaternion _rot = startPoint.rotation;
		yield return StartCoroutine (createRoad (_loc, _rot));
	}

	IEnumerator createRoad(Vector3 _loc, Quaternion _rot){
		// Keeps at most three segments live: when two are present, the oldest is recycled before
		// the new one is added.
		if(curRoads.Count>=2){
			_roadObj = curRoads[0];
			_roadSu = _roadObj.GetComponent<StreetUtil>();
			yield return StartCoroutine(_roadSu.recycleRoads());
			ObjectPool.self.addObject(_roadObj);
			curRoads.RemoveAt(0);
		}
		
		RoadManager.self.generateNextRoad(roadInfos);
		// Only the first generated entry is placed here; the rest go to createNextRoad and are
		// then discarded.
		NewRoadInfo nri = roadInfos[0];
		roadInfos.RemoveAt(0);
		_roadObj = ObjectPool.self.getObject(nri.Tag);
		_roadSu = _roadObj.GetComponent<StreetUtil>();
		_ru = _roadSu.myRoadUtil;
		_roadObj.transform.rotation = _rot;
		_roadObj.transform.position = _ru.translateToParentPosition(_loc);
		_roadObj.SetActive(true);
		_ru.ShowCoin(nri.ShowCoin);
		_ru.ShowSkill(nri.ShowSkill);
		_ru.ShowTreasure(nri.ShowTreasure);
		_ru.ShowTrap ();
		curRoads.Add(_roadObj);
		yield return StartCoroutine(_roadSu.createNextRoad(roadInfos));
		roadInfos.Clear();
	}

	public void TriggerEnd(GameObject other){
		// Turning off the collider makes each end trigger fire only once.
		other.GetComponent<Collider>().enabled = false;
		if(Player.self.startRoad.gameObject.activeSelf){
			Player.self.startRoad.gameObject.SetActive(false);
		}
		_name = other.name;
		// The index is the name after its first three characters, so a name made of three letters
		// followed by 12 gives 12.
		_index = int.Parse(_name.Substring(3));
		_su = other.transform.root.GetComponent<StreetUtil>();

		if(_su.IsTriggered()||!_su.isStreet){
			return;
		}
		_su.TriggerRoad(_index);

		_newLocation = _su.GetEndLocation();
		_newRot = _su.GetEndRotation();
		StartCoroutine(createRoad (_newLocation, _newRot));
	}

}
