/*
 * Moves a projectile in a straight line from a start point toward a destination that is fixed once
 * in Start. It is destroyed after it travels more than 8 units, or when it touches an object on
 * the Platform_L layer. Start picks the endpoints by isPlayer. A player shot leaves from the
 * PlayerManager's bullet spawn position toward the enemy, or 10 units ahead if there is none. Any
 * other shot flies from its own position at the player. Update advances time, interpolates x and
 * y, tilts the nose after the halfway mark and checks range, and does nothing while the game is
 * frozen.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    
    public  int         _Yoffset     = 2; 
    public  float       _dipangle    = 1;//dip speed
    public  float       _duration    = 1.0f;
    public  float       _midDuration = 0.5f;
    public  bool        stop;
    public  bool        isPlayer;
    public  bool        isPlayerRightFaced;
    public  GameObject  enemy;

    Vector3  _drawArea;
    float    _time;
    Vector3  _beginPosition;
    Vector3  _midPoint;
    Vector3  _destination;
    GameObject player;
    GameObject enemyObj;
    PlayerManager _playerScript;

    float life=5;

    Vector3 _startPos = new Vector3();
    Vector3 _currentPos = new Vector3();
    public void Start()
    {
        player        = GlobalVariables._instance.GetPlayerReference();
        _playerScript = player.transform.GetComponent<PlayerManager>();
        
        if (player != null)
        {
            if (isPlayer)
            {
                _drawArea       = player.gameObject.transform.position;
                _beginPosition  = _playerScript._bulletSpawnPosition;
                // Aiming at an enemy needs it assigned with its collider enabled; otherwise the
                // shot goes 10 units along x in the facing direction, at the spawn height.
                if (enemy != null && enemy.collider.enabled)
                {
                    _destination = enemy.gameObject.transform.position;
                }
                else
                {
                    _destination = _beginPosition;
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
                _beginPosition  = transform.position;
                _destination    = player.gameObject.transform.position;
            }

            if (_beginPosition.x < _destination.x)
            {
                _midPoint.x     = _beginPosition.x + (_destination.x - _beginPosition.x) / 2f;
                // Duration is the horizontal distance divided by 25, e.g. begin x 0 and
                // destination x 10 give a midpoint x of 5 and a _duration of 0.4; both branches
                // give the absolute distance.
                _duration       = (_destination.x - _beginPosition.x) / 25;
            }
            else
            {
                _midPoint.x     = _beginPosition.x - (_beginPosition.x - _destination.x) / 2f;
                _duration       = (_beginPosition.x - _destination.x) / 25;
            }

            if (_beginPosition.y < _destination.y)
            {
                _midPoint.y = _destination.y + _Yoffset;
            }
            else
            {
                _midPoint.y = _beginPosition.y + _Yoffset;
            }

            _midDuration    = _duration / 2;
        }
        else
        {
                Destroy(this.gameObject);
        }
        _startPos           = _beginPosition;
    }
    void OnCollisionEnter(Collision objColliding)
    {
    }

    void OnTriggerEnter(Collider objColliding)
    {
        string layer = LayerMask.LayerToName(objColliding.gameObject.layer);
        if (layer == "Platform_L")
        {
            Destroy(this.gameObject);
        }

    }

    void Update()
    {
        if (GlobalVariables._instance.IsInGameFreeze)
        {
            return;
        }

        if (!stop)
        {
            _time = _time + Time.deltaTime;

            // t grows by 0.65 divided by _duration per second and is not clamped, so with
            // _duration 0.4 the shot reaches the destination after about 0.62 s and keeps going
            // past it until the range check ends it.
            float t       = _time * 0.65f / _duration;
            _drawArea.x   = (1 - t) * _beginPosition.x +  t * (_destination.x);
            _drawArea.y   = (1 - t) * _beginPosition.y +  t * (_destination.y);
            // The nose-down rotation starts once t passes _midDuration, half of _duration, on the
            // same scale. It turns _dipangle degrees every frame, so the amount depends on frame rate.
            if (t > _midDuration / _duration)
            {
                transform.Rotate(new Vector3(-1,0,0), _dipangle);
            }

            gameObject.transform.position = _drawArea;
            _currentPos = gameObject.transform.position;
            // Range is measured in 3D from _beginPosition, so a player shot aimed 10 units ahead
            // is destroyed after 8.
            CheckRange(_beginPosition, _currentPos);
            
        }

    }

    void CheckRange(Vector3 startVal, Vector3 endVal)
    {

        if (GetDistance(startVal, endVal) > 8.0f)
        {
            Destroy(this.gameObject);
        }

    }

    /// <summary>
    /// Plain Euclidean distance over all three axes, the same value Vector3.Distance gives.
    /// </summary>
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
