/*
 * Exposes an editable locations array and adds no behaviour of its own.
 */
using UnityEngine;

using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;


public class locsExtend : MonoBehaviour{
	
	public locations[] locs;
}
