/*
 * Keeps a freeze effect hovering just above and in front of the player until a duration taken from
 * StatsManager runs out. Start caches the player, its PlayerManager and the shared sound handler
 * and starts the freeze sound; Update relies on these. On expiry it stops that sound, clears the
 * player's freeze flag and destroys itself.
 */
using UnityEngine;

public class FreezeManager : MonoBehaviour {


	private GameObject _targetObj;
	private PlayerManager _playerScript;
	private float _stayTime;
	private SoundHandler _soundHandlerInst;
	// Use this for initialization
	void Start () {
		_targetObj = GlobalVariables._instance.GetPlayerReference();
		_playerScript = _targetObj.transform.GetComponent<PlayerManager>();
		_soundHandlerInst = GlobalVariables._instance._soundHandlerInst;
		_soundHandlerInst.Play("freeze_1",false);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = new Vector3(_targetObj.transform.position.x,_targetObj.transform.position.y + 1.75f,_targetObj.transform.position.z - 0.1f);
		transform.position = pos;

		_stayTime = _stayTime + Time.deltaTime;

		// The first freeze property is the lifetime in seconds, compared with summed frame time;
		// with 4 the effect ends on the first frame past 4 s.
		int stime = StatsManager._instance._splSkillFreezeProperties_D[0];
		if (_stayTime > stime)
		{
			_soundHandlerInst.Stop("freeze_1");
			_playerScript.IsPlayerFreezeActive = false;
			Destroy(gameObject);
		}
	}
}
