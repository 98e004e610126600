/*
 * Keeps a life-steal effect beside and above the player, slightly left and nearer the camera,
 * while its looping sound plays. Start must cache the player, its PlayerManager and the sound
 * handler before Update follows the player and counts time. On expiry it stops the sound, clears
 * the player's life-steal flag and destroys itself.
 */
using UnityEngine;

public class LifeStealManager : MonoBehaviour {
	
	private GameObject _targetObj;
	private PlayerManager _playerScript;
	private float _stayTime;
	private SoundHandler _soundHandlerInst;
	// Use this for initialization
	void Start () {
		_targetObj = GlobalVariables._instance.GetPlayerReference();
		_playerScript = _targetObj.transform.GetComponent<PlayerManager>();
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		_soundHandlerInst.Play("healthsuckerloop_1",false);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = new Vector3(_targetObj.transform.position.x - 0.35f,_targetObj.transform.position.y + 1.5f,_targetObj.transform.position.z - 0.25f);
		transform.position = pos;
		
		_stayTime = _stayTime + Time.deltaTime;
		
		// The first life-steal property is the lifetime in whole seconds; the strict comparison
		// ends it on the first frame past that value.
		int stime = StatsManager._instance._splSkillLifeStealProperties_D[0];
		if (_stayTime > stime)
		{
			
			_soundHandlerInst.Stop("healthsuckerloop_1");
			_playerScript.IsPlayerLifeStealActive = false;
			Destroy(gameObject);
		}
	}
}
