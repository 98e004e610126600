using UnityEngine;

public class SoulsManager : MonoBehaviour {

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


        _targetObj = GlobalVariables._instance.GetPlayerReference();
        initPos    = GlobalVariables._instance.GetSoulSpawnLocation();

        // Reseeds Unity's Random from the clock; the tick count is truncated to an int.
        Random.seed = (int)System.DateTime.Now.Ticks;

        // Each soul takes the last angle from the shared list and removes it, so the list needs
        // one entry per soul spawned.
        angle      = GlobalVariables._instance._angle[GlobalVariables._instance._angle.Count - 1];
        GlobalVariables._instance._angle.RemoveAt(GlobalVariables._instance._angle.Count - 1);

        // The control point lies on a 3-unit circle around the spawn point in XZ. An angle of 90
        // gives x + 3, z + 0.
        float Xvar = initPos.x + initRadius * Mathf.Sin(angle * Mathf.Deg2Rad);         //positioning the point obtained
        // The integer overload excludes the upper bound, so the lift is 1, 2 or 3.
        float Yvar = initPos.y + Random.Range(1,4);
        float Zvar = initPos.z + initRadius * Mathf.Cos(angle * Mathf.Deg2Rad);

        midPos = new Vector3(Xvar, Yvar, Zvar);

	}
	
	// Update is called once per frame
	void Update () {


        if (!GlobalVariables._instance.IsGameStarted || GlobalVariables._instance.IsGamePaused)
        {
            return;
        }

        if (!IsTargetReached)
        {
            _time                = _time + Time.deltaTime;

            // The soul arrives after 2 s. The end point is read from the player each frame, so the
            // curve follows a moving player and ends 1.5 above the player's pivot.
            float t = _time * 1 / 2;

            float Xpos = ((1 - t) * (1 - t) * initPos.x) + (2 * (1 - t) * t * midPos.x) + (t * t * _targetObj.transform.position.x);
            float Ypos = ((1 - t) * (1 - t) * initPos.y) + (2 * (1 - t) * t * midPos.y) + (t * t * (_targetObj.transform.position.y + 1.5f));
            float Zpos = ((1 - t) * (1 - t) * initPos.z) + (2 * (1 - t) * t * midPos.z) + (t * t * _targetObj.transform.position.z);

            transform.position    = new Vector3 (Xpos,Ypos,Zpos);

            // A 25 s lifetime cap removes the soul if the trigger never fires.
            if (_time > 25)
            {
                _time            = 0.0f;
                IsTargetReached  = true;
                Destroy(this.gameObject);

            }
        }

	}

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
