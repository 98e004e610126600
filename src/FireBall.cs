using UnityEngine;

public class FireBall : MonoBehaviour {
	private float life = 5.0f;
	private Vector3 _drawArea;
	private float _time;
	private Vector3 _beginPosition;
	private Vector3 _midPoint;
	private Vector3 _destination;
	private GameObject spawnPtObj;
	public GameObject targetPtObj;
	public int _Yoffset = 2;
	public float _dipangle = 1.0f;
	public float _duration = 1.0f;
	public float _midDuration = 0.5f;
	public bool stop = false;
	public bool isPlayer; 
	public bool isPlayerRightFaced;
	// Use this for initialization
	public void Start () {
		spawnPtObj = transform.gameObject;
		targetPtObj = GlobalVariables._instance.GetPlayerReference ();
		
		if (spawnPtObj != null) {
			if (isPlayer) {			
				_drawArea = spawnPtObj.transform.position;	
				
				_beginPosition = spawnPtObj.transform.position;
				_beginPosition.y = _beginPosition.y;

				//find player game object and then make the fireball fly to where player is
				if (targetPtObj != null && targetPtObj.collider.enabled) {
					_destination = targetPtObj.transform.position;
					_destination.y = _destination.y + 1.4f;//-2.3 for goblin and 1.4 for player
				}
				else {
					_destination = _beginPosition; 
					// Aiming slightly lower makes a shot with no target slope downward, so it
					// eventually drops below the cutoff in CheckHeight and gets removed.
					_destination.y = _destination.y - 0.2f;
					if (isPlayerRightFaced) {
						_destination.x = _destination.x + 10;
					}
					else {
						_destination.x = _destination.x - 10;
					}
				}
			}
			else {
				_drawArea = Vector3.zero;
				_beginPosition = spawnPtObj.transform.position;
				_destination = targetPtObj.transform.position;
			}

			//calculate the x-position of the mid-point
			if (_beginPosition.x < _destination.x) {
				_midPoint.x = _beginPosition.x + (_destination.x - _beginPosition.x)/2;
				// Duration scales with horizontal distance only, so farther targets take
				// proportionally longer.
				_duration = (_destination.x - _beginPosition.x)/25;
			}
			else {
				_midPoint.x = _beginPosition.x - (_beginPosition.x - _destination.x)/2;
				_duration = (_beginPosition.x - _destination.x)/25;
			}

			//calculate the y-position of the mid-point
			if (_beginPosition.y < _destination.y) {
				_midPoint.y = _destination.y + _Yoffset;
			}
			else {
				_midPoint.y = _beginPosition.y + _Yoffset;
			}

			_midDuration = _duration/2;
		}
		else {
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision objColliding) {
	}

	void OnTriggerEnter(Collider objColliding) {
		// The target is matched by name, so any collider with the same name also destroys the
		// fireball.
		if (targetPtObj != null && targetPtObj.name == objColliding.name) {
			Destroy(gameObject);
		}
	}

	// Update is called once per frame
	void Update () {	
		if (!stop) {
			float rocketSpeed = 0.01f;
			
			_time += Time.deltaTime * rocketSpeed;
			
			// t grows by deltaTime*0.01/_duration and is not clamped at 1, so the fireball keeps
			// flying past _destination along the same line. For a 10 unit horizontal gap,
			// _duration is 0.4 and t reaches 1 after about 40 seconds.
			float t = _time * 1.0f / _duration;
			
			_drawArea.x = (1-t) * _beginPosition.x + t * _destination.x;
			_drawArea.y = (1-t) * _beginPosition.y + t * _destination.y;
			
			
			// The spin is _dipangle degrees per frame, so it spins faster at higher frame rates.
			transform.Rotate(new Vector3(-1.0f,0,0), _dipangle);
			// Display the bullet moving
			gameObject.transform.position = _drawArea;
			
			CheckHeight ();
		}
	}

	void CheckHeight() {
		if (transform.position.y < -2.0f) {
			Destroy(gameObject, 2);
		}
	}
}
