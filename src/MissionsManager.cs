/*
 * Empty MonoBehaviour with only an explicit parameterless constructor and no behaviour.
 */
using UnityEngine;

public class MissionsManager : MonoBehaviour {
	
	public MissionsManager()
	{
	}
	
	
	
}
