/*
 * A soul jar that bobs in place and breaks when struck by a melee attack. OnTriggerEnter checks
 * that the collider is on the sword or bat layer and that the player is attacking. It then adds
 * 100 score, counts the jar and updates mission 13 progress. SetSoulsFree hides the jar, spawns
 * break and soul objects and records their spawn point and angles in GlobalVariables.
 * RemoveSoulsJar is invoked one second later.
 */
using UnityEngine;

public class SoulsJarManager : MonoBehaviour {
	private GameObject _playerObject;
	private PlayerManager _playerManagerScript;
	private  bool IsSoulsEscaped;

	private  SoundHandler _soundHandlerInst;
	
	private Vector3 _intiPosition = new Vector3();
	public float moveSpeed = 0.6f;
	public int rotationSpeed =30;
	// Use this for initialization
	void Start () {
		_playerObject = GlobalVariables._instance.GetPlayerReference();
		_playerManagerScript = _playerObject.transform.GetComponent<PlayerManager>();
		_intiPosition = transform.position;
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(transform.position.x,_intiPosition.y + Mathf.PingPong(Time.time * moveSpeed,0.6f),transform.position.z);
	}
	private void OnTriggerEnter(Collider coll)
	{
		// The collider's layer name decides the case; colliders on any other layer are ignored.
		string layername = LayerMask.LayerToName(coll.gameObject.layer);
		
		switch(layername)
		{
		case "Sword_L":
		{
			// IsSoulsEscaped makes the break happen once, even if the weapon stays in contact over
			// several frames.
			if(!IsSoulsEscaped && _playerManagerScript.IsplayerMeelAttacking)
			{
				StatsManager._instance._scoreAtGame = StatsManager._instance._scoreAtGame + 100;
				IsSoulsEscaped = true;
				SetSoulsFree();
				// After one second, RemoveSoulsJar destroys this component, not its GameObject, so
				// the hidden jar object remains.
				Invoke("RemoveSoulsJar",1.0f);
				StatsManager._instance._JarsCollectedAtLevel = StatsManager._instance._JarsCollectedAtLevel + 1;

				if (MissionManager._instance._startingMission == 13)
				{
					MissionManager._instance._m13SoulJarsPickedAtGame = MissionManager._instance._m13SoulJarsPickedAtGame + 1;
				}
			}
		}
			break;
		case "Bat_L":
		{
			if(!IsSoulsEscaped && _playerManagerScript.IsplayerMeelAttacking)
			{
				StatsManager._instance._scoreAtGame = StatsManager._instance._scoreAtGame + 100;
				IsSoulsEscaped = true;
				SetSoulsFree();
				Invoke("RemoveSoulsJar",1.0f);
				StatsManager._instance._JarsCollectedAtLevel = StatsManager._instance._JarsCollectedAtLevel + 1;

				if (MissionManager._instance._startingMission == 13)
				{
					MissionManager._instance._m13SoulJarsPickedAtGame = MissionManager._instance._m13SoulJarsPickedAtGame + 1;
				}
			}
		}
			break;
		}
	}
	private void SetSoulsFree()
	{
		GameObject jarObj = this.transform.FindChild("SoulsJar").gameObject;

		// break
		GameObject soulBreakPref = Resources.Load("SoulJarBrokePref") as GameObject;

		GameObject soulobjPref = Resources.Load("SoulPref") as GameObject;
		
		Vector3 jarPos = jarObj.transform.position;
		
		jarObj.SetActiveRecursively(false);
		
		
		_soundHandlerInst.Play("soulpotbreak_1",false);
		Instantiate(soulBreakPref,jarPos,soulBreakPref.transform.rotation);

		Vector3 pos = new Vector3(jarPos.x ,jarPos.y,jarPos.z);

		// The soul objects created below share this position, and each one's angle is added to the
		// _angle list in GlobalVariables.
		GlobalVariables._instance.SetSoulSpawnLocation(pos);

		// Reseeding from the current clock ticks changes Unity's random sequence on each break.
		Random.seed = (int) System.DateTime.Now.Ticks;
		// The second souls-jar property sets how many souls spawn; with 0 the loop does not run.
		int soulcnt = StatsManager._instance._soulsJar_D[1];
		
		float rotateValue = 0.0f ;
		
		for (int i = 0; i < soulcnt; i++) 
		{
			
			// Integer division spaces the angles evenly; with 5 souls each step is 72, giving 72,
			// 144, 216, 288 and 360, and with 7 souls the step is 51.
			rotateValue = rotateValue + 360 / soulcnt;
			GlobalVariables._instance._angle.Add(rotateValue);

			GameObject soulObj = (GameObject)Instantiate(soulobjPref,pos,Quaternion.identity) ;

			soulObj.transform.Rotate(new Vector3(0, 1, 0), 180);

			// Each soul ignores collisions with the jar's collider, so it does not hit the trigger
			// it spawned inside.
			Physics.IgnoreCollision(soulObj.collider,this.collider); 
			
		}
		
	}
	private void RemoveSoulsJar()
	{
		Destroy(this);
	}
}
