using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns up to five spikes stepping away from the player and removes itself once all spawned
/// spikes are destroyed.
/// </summary>
public class SpikeWaveManager : MonoBehaviour {

	private Vector3 _startPosition;
	private GameObject _playerObj;
	private PlayerManager _playerMgrScript;

	private SoundHandler _soundHandlerInst;

	private List<GameObject> _spawnedSpikes = new List<GameObject>();
	// Use this for initialization
	void Start () {
		_playerObj = GlobalVariables._instance.GetPlayerReference();
		_playerMgrScript = _playerObj.transform.GetComponent<PlayerManager>();

		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;

		InitSpikes();
	}
	
	// Update is called once per frame
	void Update () {
		int cnt = 0;
		for (int i= 0; i < _spawnedSpikes.Count; i++)
		{
			if (_spawnedSpikes[i] == null)
			{
				cnt++;
				// The player flag is cleared when every listed spike is gone.
				if (cnt == _spawnedSpikes.Count)
				{
					_playerMgrScript.IsPlayerSpikesActive = false;
					Destroy(gameObject);
				}
			}

		}
		// With no spike placed (a wall close ahead, or no platform below any step), the wave ends
		// once its steps are done.
		if (_spawnedSpikes.Count == 0 && !IsInvoking("SpawnSpikes"))
		{
			_playerMgrScript.IsPlayerSpikesActive = false;
			Destroy(gameObject);
		}
	}

	private void InitSpikes()
	{

		Vector3 dirFor = new Vector3(0.0f,0.0f,1.0f);
		Vector3 forPnt = GetCollidedPointFromThis(dirFor,_playerObj,10.0f);

		Vector3 playerPt = _playerObj.transform.position;

		float forgapVal = GetDistancePoints(playerPt, forPnt);

		float spikCount = 5.0f;
		// Fewer spikes fit before a wall; a gap of 3.7 gives 3 spikes. No hit gives the ray's end,
		// more than 5 away.
		if (forgapVal < 5.0f)
		{
			spikCount = Mathf.Floor(forgapVal);
		}
		else
		{
			spikCount = 5.0f;
		}

		_startPosition = _playerObj.transform.position;

		float spawnDelay = 0.12f;
		_startPosition.y = _startPosition.y + 0.4f;



		for (int i = 0; i < spikCount; i++)
		{
			// Spikes appear 0.22 seconds apart, starting at 0.12 seconds: 0.12, 0.34, 0.56 and so
			// on.
			Invoke("SpawnSpikes",spawnDelay);
			spawnDelay = spawnDelay + 0.22f;
		}
	}
	private void SpawnSpikes()
	{
		float startZ = _startPosition.z;

		if (_playerMgrScript.IsPlayerRightFaced)
		{
			// Each spike is 0.65 further along the facing direction read at spawn time, so turning
			// mid-wave reverses later steps.
			_startPosition.x = _startPosition.x + 0.65f;
		}
		else
		{
			_startPosition.x = _startPosition.x - 0.65f;
		}

			// Integer Range excludes 3, giving z offsets from -0.6 to 0.2 in 0.1 steps.
			float zVal = Random.Range(-6,3) ;
			_startPosition.z = zVal / 10.0f;

		Vector3 dirDwn = new Vector3(0.0f,-1.0f,0.0f);

		GameObject currobj = new GameObject();
		currobj.transform.position = _startPosition;

		Vector3 downPt = GetCollidedPointFromThis(dirDwn,currobj,3.0f);

		Vector3 currspkpos = _startPosition;

		float downgap = GetDistancePoints(currspkpos, downPt);

		// A spike is placed only if platform lies within one unit below; otherwise that step is
		// skipped but x still advances.
		if (downgap <  1.0f)
		{
			int spkRot = 60;

			GameObject objectPref = Resources.Load("SpecialSkillSpikesPref") as GameObject;
			GameObject obj = Instantiate(objectPref,_startPosition,objectPref.transform.rotation) as GameObject;

			obj.transform.Rotate(Vector3.up * Time.deltaTime * spkRot, Space.World);
			// Integer Range gives heights 0.20 to 0.39.
			float randHeight = Random.Range(20,40);
			randHeight = randHeight / 100;
			_soundHandlerInst.Play("spikerock_1",false);
			obj.transform.localScale = new Vector3(obj.transform.localScale.x, randHeight, obj.transform.localScale.z);
			_spawnedSpikes.Add(obj);
		}

		_startPosition.z = startZ;

		Destroy(currobj);
	}
	/// <summary>
	/// Casts from the object's x at this object's height plus one; returns the ray's end point if no
	/// platform is hit.
	/// </summary>
	private Vector3  GetCollidedPointFromThis(Vector3 dir, GameObject currObj, float len)
	{
		
		RaycastHit hit; 
		Vector3 collPoint = new Vector3();
		
		Vector3 worldforward = currObj.transform.TransformDirection(dir);
		
		worldforward.Normalize();
		
		Vector3 pos = new Vector3(currObj.transform.position.x,transform.position.y + 1.0f, transform.position.z);
		Debug.DrawRay(pos, worldforward * len, Color.red);
		
		bool isfound = false;
		float vallimit = 0.0f;
		
		// Repeats the same cast until a platform is hit or deltaTime sums past 1.5, all in one
		// frame; with a tiny deltaTime this loops many times.
		while(!isfound)
		{
			vallimit += Time.deltaTime;
			if (Physics.Raycast(pos, worldforward,out hit,len)) 
			{
				string layername = LayerMask.LayerToName(hit.collider.gameObject.layer);
				
				
				if (layername == "Platform_L")
				{
					isfound = true;
					collPoint = hit.point;
				}
			}
			
			if (vallimit > 1.5f && !isfound)
			{
				isfound = true;
				collPoint = pos + worldforward * len;
			}
		}
		
		return collPoint;
	}
	private float GetDistancePoints( Vector3 point1, Vector3 point2)
	{
		
		float dist = Mathf.Sqrt((point1.x - point2.x) * (point1.x - point2.x) + (point1.y - point2.y)* (point1.y - point2.y) + (point1.z - point2.z)* (point1.z - point2.z));
		
		return dist;
	}
}
