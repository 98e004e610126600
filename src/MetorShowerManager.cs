/*
 * Keeps a meteor shower effect two units above the player until a lifetime runs out. Start caches
 * the player, its PlayerManager and the sound handler and starts the shower sound. Update moves
 * the effect and counts time, then stops the sound, clears a player flag and destroys the object.
 */
using UnityEngine;

public class MetorShowerManager : MonoBehaviour {
	
	private GameObject _targetObj;
	private PlayerManager _playerScript;
	private float _stayTime;
	private SoundHandler _soundHandlerInst;
	// Use this for initialization
	void Start () {
		_targetObj = GlobalVariables._instance.GetPlayerReference();
		_playerScript = _targetObj.transform.GetComponent<PlayerManager>();
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		_soundHandlerInst.Play("meteorshower_1",false);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = new Vector3(_targetObj.transform.position.x,_targetObj.transform.position.y + 2.0f,_targetObj.transform.position.z);
		transform.position = pos;
		
		_stayTime = _stayTime + Time.deltaTime;
		
		// The lifetime comes from the first life-steal property entry, and on expiry the player's
		// thunder flag is cleared.
		int stime = StatsManager._instance._splSkillLifeStealProperties_D[0];
		if (_stayTime > stime)
		{
			
			_soundHandlerInst.Stop("meteorshower_1");
			_playerScript.IsPlayerThunderActive = false;
			Destroy(gameObject);
		}
	}
}
