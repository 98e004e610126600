/*
 * Animates a collectible skull and handles its pickup by the player. Update bobs it above its
 * start height and spins it about the world up axis. On contact with the player tag it counts the
 * skull, spawns a collect effect, destroys itself, freezes play and shows a popup that shows the
 * count.
 */
using UnityEngine;

public class SkullManager : MonoBehaviour {
	private GameObject _playerObject;
	private PlayerManager _playerManagerScript;
	private  bool IsSoulsEscaped;
	
	private Vector3 _intiPosition = new Vector3();
	public float moveSpeed = 0.2f;
	public int rotationSpeed =80;
	public float height = 0.2f;
	// Use this for initialization
	void Start () {
		_playerObject = GlobalVariables._instance.GetPlayerReference();
		_playerManagerScript = _playerObject.transform.GetComponent<PlayerManager>();
		_intiPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// PingPong keeps the offset between 0 and height, so with the defaults the skull rises 0.2
		// over one second and falls back.
		transform.position = new Vector3(transform.position.x,_intiPosition.y + Mathf.PingPong(Time.time * moveSpeed,height),transform.position.z);

		transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed, Space.World);
	}
	private void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "T_player")
		{
			StatsManager._instance._skullsCollected = StatsManager._instance._skullsCollected + 1;
			// Mission 22 is active, so the skull also adds to the mission's own counter, separate
			// from the stats count.
			if (MissionManager._instance._startingMission == 22)
			{
				MissionManager._instance._m24CollectedSkullCount++;
			}

			GameObject skullCoinPref = Resources.Load("SkullColPref") as GameObject;
			Instantiate(skullCoinPref,transform.position,skullCoinPref.transform.rotation);
			RemoveSkull();
			GameObject skullpopUpScreenPref = Resources.Load("SkullPopUpScreenPref") as GameObject;
			// Play stays frozen until the popup spawned next clears this flag after its display
			// time.
			GlobalVariables._instance.IsInGameFreeze = true;
			Instantiate(skullpopUpScreenPref,new Vector3(Camera.mainCamera.transform.position.x,Camera.mainCamera.transform.position.y + 0.3f, -3.571941f),skullpopUpScreenPref.transform.rotation);
		}
	}
	private void RemoveSkull()
	{
		Destroy(gameObject);
	}

}
