/*
 * Moves a projectile each frame from its start toward a destination picked in Start, either along
 * a straight line or along a quadratic curve through a raised control point. Start takes the
 * player reference as the target. For isPlayer shots the destination is pushed 10 units along x;
 * otherwise it is the target's position itself. Update advances an elapsed time that stops while
 * the game is over, on hold or paused. OnTriggerEnter destroys the projectile when it meets the
 * target or anything not named "Bullet(Clone)".
 */
using UnityEngine;

public class AISoulManager : MonoBehaviour
{
    public bool stop;
    public int _Yoffset = 2;
    public float _dipangle = 1.0f;
    public float _duration = 7.0f;
    public float _midDuration = 3.5f;
	public bool isPlayer;
	public bool isPlayerRightFaced;
	public bool IsPathStraight = true;

    private Vector3	_drawArea;
	private float _time;
	private Vector3 _beginPosition;
	private Vector3 _midPoint;
	private Vector3 _destination;
    private GameObject spawnPtObj;
	public GameObject targetPtObj;
    /// <summary>
    /// life is never read.
    /// </summary>
    private float life = 5.0f;
    private bool IsTargetHit;
    

    public void Start()
    {
        spawnPtObj = transform.gameObject;
		targetPtObj = GlobalVariables._instance.GetPlayerReference();
		
		
        if (spawnPtObj != null)
        {
            if (isPlayer)
            {
                // _drawArea starts at the spawn point, so its z is kept when Update writes x and y
                // into the position.
                _drawArea = spawnPtObj.transform.position;
                _beginPosition = spawnPtObj.transform.position;
                _beginPosition.y = _beginPosition.y;
                if (targetPtObj != null && targetPtObj.collider.enabled)
                {
                    _destination = targetPtObj.transform.position;
                    _destination.y = _destination.y + 1.4f;
                    if (spawnPtObj.transform.position.x < targetPtObj.transform.position.x)
                    {
                        // Aims past the target: spawn x 0 and target x 4 give destination x 14,
                        // set 1.4 above the target.
                        _destination.x = _destination.x + 10.0f;
                    }
                    else
                    {
                        _destination.x = _destination.x - 10.0f;
                    }
                }
                else
                {
                    // Without a target that has an enabled collider, the shot flies 10 units in
                    // the facing direction and drops by 0.2.
                    _destination = _beginPosition;
                    _destination.y = _destination.y - (0.2f);
                    if (isPlayerRightFaced)
                    {
                        _destination.x = _destination.x + 10.0f;
                    }
                    else
                    {
                        _destination.x = _destination.x - 10.0f;
                    }
                }
            }
            else
            {
                // Starting from zero means the projectile's z becomes 0 on the first Update, since
                // only x and y are interpolated.
                _drawArea = Vector3.zero;
                _beginPosition = spawnPtObj.transform.position;
                _destination = targetPtObj.transform.position;
            }
            // The curve's control point sits halfway along x, _Yoffset above the higher end.
            _midPoint.x = _beginPosition.x + (_destination.x - _beginPosition.x) / 2;
            // Begin (0, 1) and destination (14, 2.4) with _Yoffset 2 give a control point at (7,
            // 4.4).
            _midPoint.y = Mathf.Max(_beginPosition.y, _destination.y) + _Yoffset;
        }
        else
        {
            Destroy(gameObject);
        }
    }

	void OnCollisionEnter(Collision objColliding)
    {
		
    }

    void OnTriggerEnter(Collider objColliding)
    {

        if (targetPtObj != null && targetPtObj.name == objColliding.name)
        {
            _time = 0.0f;
            IsTargetHit = true;
            Destroy(gameObject);
        }
        else if(objColliding.name != "Bullet(Clone)")
        {
            // Any other object also ends the shot; only objects named exactly "Bullet(Clone)" pass
            // through.
            Destroy(gameObject);
        }
    }

	void Update()
	{
        if (GlobalVariables._instance.IsGameOver || GlobalVariables._instance.IsGameOnHold || GlobalVariables._instance.IsGamePaused)
        {
            // Returning before _time advances freezes the projectile in place for as long as the
            // pause lasts.
            return;
        }
	
		if (!IsTargetHit)
		{
			_time += Time.deltaTime;
			// t runs from 0 toward 1 over _duration; with 7 seconds, 3.5 seconds gives t = 0.5. It
			// is not clamped, so past _duration the projectile keeps going beyond the destination.
			float t = (_time * 1.0f) / _duration;
			if (IsPathStraight)
			{
				_drawArea.x = (1.0f - t) * _beginPosition.x + t * _destination.x;
				_drawArea.y = (1.0f - t) * _beginPosition.y + t * _destination.y;
			}
			else
			{
				// Quadratic Bezier through _midPoint; with t = 0.5 the weights are 0.25, 0.5 and
				// 0.25.
				_drawArea.x = (1.0f - t) * (1.0f - t) * _beginPosition.x + 2.0f * (1.0f - t) * t * _midPoint.x + t * t * _destination.x;
				_drawArea.y = (1.0f - t) * (1.0f - t) * _beginPosition.y + 2.0f * (1.0f - t) * t * _midPoint.y + t * t * _destination.y;
			}
			gameObject.transform.position = _drawArea;
			CheckHeight();
		}
		else
        {
			_time += Time.deltaTime;
			// _time is reset to 0 on a hit, so this removes the object one second after the hit.
			if (_time > 1.0f)
			{
				Destroy(gameObject);
			}
		}
	}

    void CheckHeight()
    {
        // If the ball y value is below -2 then kill gameObject after 2 seconds
        if (transform.position.y < -2)
        {
            Destroy(gameObject, 2);
        }
    }
}
