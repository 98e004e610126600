using UnityEngine;

public class BloatedWeaponManager : MonoBehaviour {

    //The initial object from which the fire ball is 
    //projected from. The middle object is the mid point 
    //of the projectile motion and the _targetObj is the 
    //destination or the target object which will be the 
    //player.

    private GameObject         _initObj;
    private GameObject         _targetObj;
    private GameObject         _midObj;
    private float              angle;
    private float              initRadius = 3.0f;   //Initial outreaching length of the spell
    private float              _time = 0.0f;
    private Vector3            midPos;              //Middle point of the curve
    private Vector3            initPos;             //Initial position of the curve
    private bool               IsTargetReached = false;

	// Use this for initialization
	void Start () {    


        // The start point is read once from the soul spawn location, not from this object's own
        // position.
        _targetObj = GlobalVariables._instance.GetPlayerReference();
        initPos    = GlobalVariables._instance.GetSoulSpawnLocation();

	}
	
	// Update is called once per frame
	void Update () {


        if (!IsTargetReached)
        {
            _time                = _time + Time.deltaTime;

            // The move reaches the target 0.25 s after spawning. For example, after 0.1 s t is
            // 0.4, which is 40% of the way. Past 0.25 s, t exceeds 1.
            float t = _time * 4;

            float Xpos = (((1 - t) * initPos.x) + (t * _targetObj.transform.position.x));
            // Aims 0.5 above the player's pivot, and the Z coordinate is copied from the player
            // every frame.
            float Ypos = (((1 - t) * initPos.y) + (t * (_targetObj.transform.position.y + 0.5f)));

            transform.position    = new Vector3 (Xpos,Ypos,_targetObj.transform.position.z);

            // A 25 s lifetime cap removes the object if the trigger never fires.
            if (_time > 25)
            {
                _time            = 0.0f;
                IsTargetReached  = true;
                Destroy(this.gameObject);

            }
        }

	}

    /// <summary>
    /// The match is by name, so any collider named like the player ends the flight.
    /// </summary>
    void OnTriggerEnter(Collider objColliding)
    {
        if (_targetObj.name == objColliding.name)
        {
            _time = 0.0f;
            IsTargetReached = true;
            Destroy (this.gameObject);
        }
        
        
    }



}
