/*
 * Plain serializable record holding an id, a name and a description string.
 */
using UnityEngine;

[System.Serializable]
public class GeneralItem{
	
	[SerializeField] public string id;
	[SerializeField] public string name;
	[SerializeField] public string description;
	
	
}
