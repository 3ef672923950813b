/*
 * Keeps inactive scene objects in lists keyed by GameObject name, so they can be reused instead of
 * created. Awake starts a warm-up that makes one copy of each prefab and 100 coins, one per frame.
 * addObject hides an object and parks it under the pool, and getObject hands out the oldest stored
 * copy or makes a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool self;
    public GameObject[] prefabs;
		public GameObject coinPrefab;
    private Dictionary<string, List<GameObject>> dics;
		private Vector3 initLocation;
    List<GameObject> tmpList;

		Transform trans;
	
    void Awake()
    {
        self = this;
	dics = new Dictionary<string, List<GameObject>>();
		initLocation = Vector3.one*1000;
		trans = this.transform;
		StartCoroutine(initObjects());
    }

    IEnumerator initObjects()
    {
        int len = prefabs.Length;
        GameObject temp;
	for (int i = 0; i < len; ++i)
	{
		temp = (GameObject)Instantiate(prefabs[i], initLocation, Quaternion.identity);
		// Renaming drops the clone suffix, so the key matches the prefab name that getObject is
		// asked for.
		temp.name = prefabs[i].name;
		yield return 1;
		addObject(temp);
	}
	for (int i = 0; i < 100; ++i)
	{
		temp = (GameObject)Instantiate(coinPrefab, initLocation, Quaternion.identity);
		temp.name = coinPrefab.name;
		yield return 1;
		addObject(temp);
	}
    }

	public void addObject(GameObject _obj){
		_obj.SetActive(false);
		_obj.transform.position = initLocation;
		_obj.transform.parent = trans;

		string _key = _obj.name;
		if (dics.TryGetValue(_key, out tmpList)){
			tmpList.Add(_obj);
		}else{
			tmpList = new List<GameObject>();
			tmpList.Add(_obj);
			dics.Add(_key, tmpList);
		}
	}

	public GameObject getObject(string _tag){
		GameObject temp;
		if(dics.TryGetValue(_tag, out tmpList) && tmpList.Count>0){
			temp = tmpList[0];
			tmpList.RemoveAt(0);
			temp.transform.parent=null;
			return temp;
		}
		// On a miss prefabs and then the coin prefab are searched, and an unknown tag returns null.
		int len = prefabs.Length;
		for (int i = 0; i <= len; ++i){
			GameObject prefab = i < len ? prefabs[i] : coinPrefab;
			if (prefab.name.Equals(_tag)){
				temp = (GameObject)Instantiate(prefab, initLocation, Quaternion.identity);
				temp.name = prefab.name;
				temp.SetActive(false);
				return temp;
			}
		}
		return null;
	}
}
