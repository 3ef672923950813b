/*
 * Orders two Transforms alphabetically by name through the non-generic IComparer; both arguments
 * must be Transforms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameObjectNameComparer : IComparer {
	int IComparer.Compare(object a,object b){
		return (a as Transform).name.CompareTo((b as Transform).name);
	}
}
