/*
 * Moves this object from _initObj to _targetObj along a quadratic Bézier curve whose control point
 * Start places at random, or circles it around _initObj while rotation is active. Each frame
 * Update picks one of three modes: translation only advances a timer, rotation orbits, and
 * otherwise the object follows the curve.
 */
using UnityEngine;

public class SoulMgr : MonoBehaviour 
{
	public GameObject _initObj;
	public GameObject _targetObj;
	public GameObject _midObj;
	
	public float initRadius = 8.0f; 
	
	public float angleOffset;
	float angle;
	public int rotationSpeed = 2;
	
	bool IsRotationActive;
	
	public bool IsTranslationActive;
	
	float _time = 0;
	
	// Use this for initialization
	void Start () 
	{
		if(!IsTranslationActive)
			transform.position = _initObj.transform.position;

		// Reseeds Unity's shared random generator from the clock, which also affects other scripts
		// that use Random.
		Random.seed = (int)System.DateTime.Now.Ticks;
		
			// The integer Range gives 0 to 359 degrees; with angle 90 and radius 8, the control
			// point lies 8 along x and 8 above the start.
			angle = Random.Range(0,360);
			
			float posX = _initObj.transform.position.x + initRadius * Mathf.Sin (angle * Mathf.Deg2Rad);
		    float posY = _initObj.transform.position.y + (initRadius);
		    float posZ = _initObj.transform.position.z + initRadius * Mathf.Cos (angle * Mathf.Deg2Rad);
			
			midPos = new Vector3(posX,posY,posZ);
	}
	
	Vector3 midPos;
	
	// Update is called once per frame
	void Update () 
	{
		if(IsTranslationActive)
		{
			_time = _time + Time.deltaTime * 6;
		}
		else if(IsRotationActive)
		{
			
			float posX = _initObj.transform.position.x + initRadius * Mathf.Cos (angle * Mathf.Deg2Rad);
			float posZ = _initObj.transform.position.z + initRadius * Mathf.Sin (angle * Mathf.Deg2Rad);
			transform.position = new Vector3(posX + rotationSpeed*Time.deltaTime , transform.position.y , posZ + rotationSpeed*Time.deltaTime);
					
			// angle grows by angleOffset each frame rather than per second, and restarts at 0 once
			// it passes 360.
			angle += angleOffset;
			
			if(angle > 360)
				angle = 0;
				
		}
		else 
		{
			_time += Time.deltaTime;	

			//for A curve
			
			float curveTimePos = _time * 1.0f / 3.0f;
			
			// The curve parameter is _time/3, reaching 1 after 3 s; at 1.5 s the point is 0.25
			// start + 0.5 control + 0.25 target. It is not clamped, so after 3 s the object keeps
			// moving past the target.
			float posX = ((1 - curveTimePos)*(1 - curveTimePos)*_initObj.transform.position.x)
        				+ (2*(1 - curveTimePos)*curveTimePos*midPos.x) 
						 + (curveTimePos * curveTimePos*_targetObj.transform.position.x) ; 
			
			float posY = ((1 - curveTimePos)*(1 - curveTimePos)*_initObj.transform.position.y)
        				+ (2*(1 - curveTimePos)*curveTimePos*midPos.y) 
						 + (curveTimePos * curveTimePos*_targetObj.transform.position.y) ;
			
			float posZ = ((1 - curveTimePos)*(1 - curveTimePos)*_initObj.transform.position.z)
						+ ((2*(1 - curveTimePos)*curveTimePos)*midPos.z)
						+ ((curveTimePos * curveTimePos)*_targetObj.transform.position.z);
			
			transform.position = new Vector3(posX,posY,posZ);
		}
	}
}
