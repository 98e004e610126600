/*
 * Flies a fireball from its own position toward a destination chosen in Start, along a straight
 * line or along a quadratic Bezier curve through _midPoint, depending on IsPathStraight. When it
 * touches an object with the target's name, it sticks to that target at its last vertical gap for
 * half a second and is then destroyed. Touching an object on the Platform_L layer destroys it at
 * once. Travelling more than 6 units from the start spawns the FireballExpopref effect and
 * destroys it. Update does nothing while the game is frozen, over, on hold or paused.
 */
using UnityEngine;

public class FireBallmanager : MonoBehaviour {

    public  int             _Yoffset          = 2; 
    public  float           _dipangle         = 1; //dip speed
    public  float           _duration         = 2.0f;
    public  float           _midDuration      = 1.0f;
    public  bool            stop;
    public  bool            isPlayer;
    public  bool            isPlayerRightFaced;
    public  GameObject      targetPtObj;
    public  bool            IsPathStraight    = true;

    Vector3                _drawArea;
    private float          _time;
    private Vector3        _beginPosition;
    private Vector3        _midPoint;
    private Vector3        _destination;
    private GameObject     spawnPtObj;
    private bool           IsTargetHit = false;
    private float          YposOffset;

    float life=5;

    Vector3 _startPos = new Vector3();
    Vector3 _currentPos = new Vector3();
    public void Start()
    {
        spawnPtObj = transform.gameObject;
        targetPtObj   = GlobalVariables._instance.GetPlayerReference();
        
        if (spawnPtObj != null)
        {
            if (isPlayer)
            {
                _drawArea       = spawnPtObj.transform.position;
                _beginPosition  = spawnPtObj.transform.position;
                _beginPosition.y   = _beginPosition.y ; 

                // For a player-owned fireball with a live target, the aim point is 1.4 above the
                // target and 10 units past it on the side away from the spawn, so the shot keeps
                // going after passing the target.
                if (targetPtObj != null && targetPtObj.collider.enabled)
                {
                    _destination = targetPtObj.transform.position;
                    _destination.y   = _destination.y + 1.4f; 

                    if (spawnPtObj.transform.position.x < targetPtObj.transform.position.x)
                    {
                        _destination.x = _destination.x + 10;
                    }
                    else
                    {
                        _destination.x = _destination.x - 10;
                    }
                      
                    
                }
                else
                {
                    // Without a target the shot flies 10 units in the facing direction, dropping
                    // 0.2 on the way.
                    _destination       = _beginPosition;
                    _destination.y   = _destination.y - 0.2f; 
                    if (isPlayerRightFaced)
                    {
                         _destination.x = _destination.x + 10;
                    }
                        
                    else
                    {
                        _destination.x = _destination.x - 10;
                    }
                       

                }
            }
            else
            {
                _drawArea       = Vector3.zero;
                _beginPosition  = spawnPtObj.transform.position;
                _destination    = targetPtObj.transform.position;
            }
            // The curve's control point sits halfway along x, _Yoffset above the higher end.
            _midPoint.x = _beginPosition.x + (_destination.x - _beginPosition.x) / 2;
            _midPoint.y = Mathf.Max(_beginPosition.y, _destination.y) + _Yoffset;
        }
        else
        {
                Destroy(this.gameObject);
        }
        
    }
    void OnCollisionEnter(Collision objColliding)
    {
    }

    void OnTriggerEnter(Collider objColliding)
    {

        // Matching is by object name, so any collider whose object shares the target's name counts
        // as a hit.
        if (targetPtObj != null && targetPtObj.name == objColliding.name)
        {
            _time = 0.0f;
            IsTargetHit = true;
        }

        string layer = LayerMask.LayerToName(objColliding.gameObject.layer);
        if (layer == "Platform_L")
        {
            Destroy(this.gameObject);
        }

    }

    void Update()
    {
        if (GlobalVariables._instance.IsInGameFreeze || GlobalVariables._instance.IsGameOver || GlobalVariables._instance.IsGameOnHold || GlobalVariables._instance.IsGamePaused)
        {
            return;
        }

        if (!IsTargetHit)
        {
            _time = _time + Time.deltaTime;

            // t runs from 0 at launch to 1 after _duration seconds and is not clamped, so the path
            // continues beyond the destination until the range check ends it; with the default 2 s
            // and a straight path, the halfway point is reached at 1 s.
            float t = _time * 1 / _duration;

            if (IsPathStraight)
            {
                _drawArea.x = (((1 - t) * _beginPosition.x) + (t * _destination.x));
                _drawArea.y = (((1 - t) * _beginPosition.y) + (t * _destination.y));
            }
            else
            {
                // Quadratic Bezier: at t 0.5 the weights are 0.25, 0.5 and 0.25, so begin y 0, mid
                // y 3 and destination y 1 give 0.25*0 + 0.5*3 + 0.25*1 = 1.75.
                _drawArea.x = ((1 - t) * (1 - t) * _beginPosition.x) + (2 * (1 - t) * t * _midPoint.x) + (t * t * _destination.x);
                _drawArea.y = ((1 - t) * (1 - t) * _beginPosition.y) + (2 * (1 - t) * t * _midPoint.y) + (t * t * _destination.y);

            }
            

            gameObject.transform.position = _drawArea;
            if (targetPtObj != null)
            {
                // Recorded on every moving frame so that, once hit, the fireball keeps the same
                // height relative to the target that it had on its last moving frame.
                YposOffset = targetPtObj.transform.position.y - _drawArea.y;
            }
            _currentPos = gameObject.transform.position;
            CheckRange(_beginPosition, _currentPos);

        }
        else
        {
            _time = _time + Time.deltaTime;

            // z stays at _drawArea.z, which Update never changes: the spawn z for player shots and
            // 0 otherwise.
            this.gameObject.transform.position = new Vector3(targetPtObj.transform.position.x,
                                                             targetPtObj.transform.position.y - YposOffset,
                                                             _drawArea.z);
            if (_time > 0.5f)
            {
                Destroy(this.gameObject);
            }
        }

    }

    void CheckRange(Vector3 startVal, Vector3 endVal)
    {
        if (GetDistance(startVal, endVal) > 6.0f)
        {
            // The effect prefab is loaded from Resources on each expiry and spawned at the
            // fireball's current position with the prefab's own rotation.
            GameObject _explosionFX = Resources.Load("FireballExpopref") as GameObject;
            Instantiate(_explosionFX,
                                  gameObject.transform.position,
                                  _explosionFX.transform.rotation);
            Destroy(this.gameObject);
           
        }
        
    }

    float GetDistance(Vector3 point1, Vector3 point2)
    {
        float distance;      

        distance = 
            Mathf.Sqrt((point2.x - point1.x) * (point2.x - point1.x) +
            (point2.y - point1.y) * (point2.y - point1.y) + 
            (point2.z - point1.z) * (point2.z - point1.z)); 
        
        return distance;
    }

}
