/*
 * Keeps a shield effect around the player's body, slightly raised, while its sound plays. Start
 * caches the player, its PlayerManager and the sound handler and starts the sound. Update follows
 * the player, then stops the sound, clears the player's shield flag and destroys itself.
 */
using UnityEngine;

public class SheildManager : MonoBehaviour {
	
	private GameObject _targetObj;
	private PlayerManager _playerScript;
	private float _stayTime;
	private SoundHandler _soundHandlerInst;
	// Use this for initialization
	void Start () {
		_targetObj = GlobalVariables._instance.GetPlayerReference();
		_playerScript = _targetObj.transform.GetComponent<PlayerManager>();
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		_soundHandlerInst.Play("shieldbyorb_1",false);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = new Vector3(_targetObj.transform.position.x,_targetObj.transform.position.y + 0.95f,_targetObj.transform.position.z);
		transform.position = pos;
		
		_stayTime = _stayTime + Time.deltaTime;
		
		// The first shield property is the lifetime in seconds; for example 6 keeps the shield
		// until summed frame time passes 6.
		int stime = StatsManager._instance._splSkillSheildProperties_D[0];
		if (_stayTime > stime)
		{

			_soundHandlerInst.Stop("shieldbyorb_1");
			_playerScript.IsplayerSheildActive = false;
			Destroy(gameObject);
		}
	}
}
