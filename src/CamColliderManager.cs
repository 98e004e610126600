/*
 * An empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class CamColliderManager : MonoBehaviour
{

	void Start ()
	{
	
	}
	

	void Update () {
	
	}
}
