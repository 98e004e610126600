using UnityEngine;

/// <summary>
/// Projectile that moves in a straight line from its spawn point to the target.
/// </summary>
public class AIBullet : MonoBehaviour {
	
	public int _Yoffset = 2;
	public float _dipangle = 1.0f;
	public float _duration = 1.0f, _midDuration = .5f;
	private Vector3 _drawArea;
	private float _time;
	private Vector3 _beginPosition;
	private Vector3 _midPoint;
	private Vector3 _destination;
	
	private GameObject spawnPtObj;
	public GameObject targetPtObj;
	
	public bool stop;
	public bool isPlayer;


	public bool isPlayerRightFaced;

	//bullet life 
	float life = 5;
	
	public void Start(){
		spawnPtObj = this.transform.gameObject;
		targetPtObj = GlobalVariables._instance.GetPlayerReference();

		if(spawnPtObj!=null) {
			if(isPlayer){
				//Get spawn position
				_drawArea = spawnPtObj.transform.position;
				_beginPosition  = spawnPtObj.transform.position;
				
				_beginPosition.y = _beginPosition.y ;

				if(targetPtObj != null && targetPtObj.collider.enabled){
					_destination =  targetPtObj.transform.position;
					// Aims 1.4 units above the target's origin.
					_destination.y = _destination.y + 1.4f;
				}
				else {

					// With no live target the shot flies 10 units ahead of the facing direction
					// and 0.2 lower.
					_destination =  _beginPosition;
					_destination.y = _destination.y - .2f;
					//For travel
					if(isPlayerRightFaced){
						_destination.x = _destination.x + 10;
					}
					else {
						_destination.x = _destination.x - 10;
					}
				}

			}
			else{
				_drawArea = Vector3.zero;
				_beginPosition = spawnPtObj.transform.position;
				_destination  = targetPtObj.transform.position;
			}

			//X plane midpoint depending if the player is left or right facing
			if(_beginPosition.x < _destination.x){
				_midPoint.x =  _beginPosition.x + (_destination.x - _beginPosition.x)/2; 
				// Duration is horizontal distance over 25, so speed is 25 units per second along
				// x; equal x values give zero duration and an infinite or undefined step in
				// Update.
				_duration = (_destination.x - _beginPosition.x)/25;
			}
			else {
				_midPoint.x = _beginPosition.x- (  _beginPosition.x -_destination.x)/2; 
				_duration = (  _beginPosition.x -_destination.x)/25;
			}
			
			//y plane midpoint depending if the target is above bullet
			if(_beginPosition.y < _destination.y){
				// The peak sits _Yoffset above the higher of the two ends; Update does not use it,
				// as travel is linear.
				_midPoint.y = _destination.y+ _Yoffset;
			}
			else {
				_midPoint.y = _beginPosition.y + _Yoffset;
			}
			_midDuration = _duration/2;

		}
		else{
			//delete
			Destroy(this.gameObject);
		}
	}
	
	
	
	void OnCollisionEnter(Collision objColliding) {
	}
	
	void OnTriggerEnter (Collider objColliding){
		// Compared by name, so any collider sharing the target's name also destroys the bullet.
		if(targetPtObj != null && targetPtObj.name == objColliding.name){
			Destroy(this.gameObject);
		}
	}
	
	void Update() {
		if(!stop){
	
			//linear travel
			_time = _time + Time.deltaTime;
			// linearT keeps growing past 1, so the bullet keeps going beyond the destination along
			// the same line.
			float linearT = _time * 1 / _duration;
			_drawArea.x = (1 - linearT) * _beginPosition.x + linearT * _destination.x;	
			_drawArea.y = (1 - linearT) * _beginPosition.y + linearT * _destination.y;			


			//drawing the bullt
			this.transform.Rotate(new Vector3(-1, 0, 0), _dipangle);
			this.gameObject.transform.position = _drawArea;
			CheckHeight();

		}
	}



	void CheckHeight(){
		// Once below y -2 the bullet is destroyed two seconds later; a call on every frame repeats
		// the request.
		if(this.transform.position.y < -2)	
			Destroy(this.gameObject , 2);
	}
}
