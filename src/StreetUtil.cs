/*
 * Builds up to two parallel chains of road pieces from one NewRoadInfo list, one from side1 and
 * one from side2, and later returns them to the pool; both coroutines handle one piece per frame.
 * TriggerRoad selects the current chain, and GetEndLocation and GetEndRotation read the exit of
 * its last piece, so they need TriggerRoad first and a non-empty chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StreetUtil : MonoBehaviour {
    public RoadUtil myRoadUtil;
    public Transform side1;
    public Transform side2;
    public bool isStreet;


    private RoadUtil curRoadUtil;
    private List<GameObject> roads1;
    private List<GameObject> roads2;
    private List<GameObject> curRoads;
    
    void Awake() {
        roads1 = new List<GameObject>();
        roads2 = new List<GameObject>();
        curRoads = null;
    }

    public Vector3 GetEndLocation() {
        int index = curRoads.Count - 1;
    	return curRoads[index].GetComponent<RoadUtil>().getNextPosition();
    }

    public Quaternion GetEndRotation() {
        int index = curRoads.Count - 1;
    	return curRoads[index].GetComponent<RoadUtil>().getNextRotation();
    }

    public IEnumerator createNextRoad(List<NewRoadInfo> _infos) {
        // Set before the first yield so the street counts as occupied while pieces are still being
        // placed.
        isStreet = true;
        yield return 1;
 
        Vector3 _loc1 = side1.position;
        Quaternion _rot1 = side1.rotation;
        foreach (NewRoadInfo nri in _infos) {
            GameObject go1 = ObjectPool.self.getObject(nri.Tag);
            curRoadUtil = go1.GetComponent<RoadUtil>();
            // Rotation comes first because translateToParentPosition reads m_start's world
            // position, which must already reflect the final rotation.
            go1.transform.rotation = _rot1;
            go1.transform.position = curRoadUtil.translateToParentPosition(_loc1);
            // Each piece's exit becomes the next piece's entry, chaining them end to end.
            _loc1 = curRoadUtil.getNextPosition();
            _rot1 = curRoadUtil.getNextRotation();
            go1.SetActive(true);
            // Pickups and traps are placed only after activation, so ObjectUtil's Awake and
            // OnEnable have run.
            curRoadUtil.ShowCoin(nri.ShowCoin);
            curRoadUtil.ShowSkill(nri.ShowSkill);
            curRoadUtil.ShowTreasure(nri.ShowTreasure);
            curRoadUtil.ShowTrap();
            roads1.Add(go1);
            yield return 1;
        }
        // side2 is optional; without it roads2 stays empty, and TriggerRoad with any index but 1
        // then selects that empty list.
        if (side2 != null) {
	        Vector3 _loc2 = side2.position;
	        Quaternion _rot2 = side2.rotation;
	        foreach (NewRoadInfo nri in _infos) {
	            GameObject go2 = ObjectPool.self.getObject(nri.Tag);
	            curRoadUtil = go2.GetComponent<RoadUtil>();
	            go2.transform.rotation = _rot2;
	            go2.transform.position = curRoadUtil.translateToParentPosition(_loc2);
	            _loc2 = curRoadUtil.getNextPosition();
	            _rot2 = curRoadUtil.getNextRotation();
	            go2.SetActive(true);
	            curRoadUtil.ShowCoin(nri.ShowCoin);
	            curRoadUtil.ShowSkill(nri.ShowSkill);
                curRoadUtil.ShowTreasure(nri.ShowTreasure);
                curRoadUtil.ShowTrap();
	            roads2.Add(go2);
	            yield return 1;
	        }
        }
    }
    
    /// <summary>
    /// Any index other than 1 selects the second chain.
    /// </summary>
    public void TriggerRoad(int _index) {
	    if (_index == 1) {
	        curRoads = roads1;
	    } else {
	        curRoads = roads2;
	    }
	}
	
	public bool IsTriggered() {
	    return curRoads != null;
	}

	public IEnumerator recycleRoads() {
        // Cleared first so IsTriggered reports false while pieces are still being returned.
        curRoads = null;
        isStreet = false;
        foreach (GameObject go in roads1) {
            ObjectPool.self.addObject(go);
            yield return 1;
        }
        roads1.Clear();
	    foreach (GameObject go in roads2) {
	        ObjectPool.self.addObject(go);
	        yield return 1;
	    }
        roads2.Clear();
        yield return 0;
	}
}
