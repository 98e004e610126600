/*
 * Moves a platform back and forth between its start and an end point offset by length along x, y
 * or both. Update notes which end it last reached, pauses waitTime seconds there, then calls
 * MovePlatform each frame toward the other end. Nothing moves until startMove is set, which
 * MovingPlatformTrig does when the player enters its trigger.
 */
using UnityEngine;

[System.Serializable]
public class MovingPlatform : MonoBehaviour
{
    public enum MotionType
    {
        VERTICAL,
        HORIZONTAL,
        DIAGONAL
    }
    /// <summary>
    /// Units per second on each axis that moves; DIAGONAL moves x and y both, so moveSpeed 1 gives
    /// about 1.41 units per second along the path.
    /// </summary>
    public float moveSpeed = 1.0f;
    public MotionType moveDirection = MotionType.HORIZONTAL;
    [System.NonSerialized]
    public bool startMove = false;
    public float waitTime = 2f;

    public bool touchbased = false;

    /// <summary>
    /// Signed offset of the end point from the start; with the default 0 both points coincide,
    /// togglemovement flips every frame, the timer keeps resetting and the platform never moves.
    /// </summary>
    public float length = 0f;

    public bool Rotate;
    public int rotationSpeed = 15;

    private float pauseTimer;
    private float displacement;
    private Vector3 startPosition;
    private Vector3 endPosition;
    /// <summary>
    /// True while heading toward endPosition, false while heading back to startPosition.
    /// </summary>
    private bool togglemovement;
    private GameObject _playerObj;

    void Start()
    {
        // Captured once, so both end points stay fixed in world space; for example HORIZONTAL with
        // length 4 at x 2 gives an end point at x 6.
        startPosition = transform.position;

        switch (moveDirection)
        {
            case MotionType.HORIZONTAL:
                endPosition = new Vector3((transform.position.x + length), transform.position.y, transform.position.z);
                break;
            case MotionType.VERTICAL:
                endPosition = new Vector3(transform.position.x, (transform.position.y + length), transform.position.z);
                break;
            case MotionType.DIAGONAL:
                endPosition = new Vector3((transform.position.x + length), (transform.position.y + length), transform.position.z);
                break;
            default:
                endPosition = new Vector3((transform.position.x + length), transform.position.y, transform.position.z);
                break;
        }
        _playerObj = GlobalVariables._instance.GetPlayerReference();
    }
    public void MovePlatform(bool forward)
    {
        if (startMove)
        {
            // Forward is toward the end point, which a negative length puts behind the start.
            if (length < 0)
                forward = !forward;
            switch (moveDirection)
            {
                case MotionType.HORIZONTAL:
                    if (forward)
                    {
                        transform.position = new Vector3((transform.position.x + Time.deltaTime * moveSpeed), transform.position.y, transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3((transform.position.x - Time.deltaTime * moveSpeed), transform.position.y, transform.position.z);
                    }
                    break;
                case MotionType.VERTICAL:
                    if (forward)
                    {
                        transform.position = new Vector3(transform.position.x, (transform.position.y + Time.deltaTime * moveSpeed), transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3(transform.position.x, (transform.position.y - Time.deltaTime * moveSpeed), transform.position.z);
                    }
                    break;
                case MotionType.DIAGONAL:
                    if (forward)
                    {
                        transform.position = new Vector3((transform.position.x + Time.deltaTime * moveSpeed), (transform.position.y + Time.deltaTime * moveSpeed), transform.position.z);
                    }
                    else
                    {
                        transform.position = new Vector3((transform.position.x - Time.deltaTime * moveSpeed), (transform.position.y - Time.deltaTime * moveSpeed), transform.position.z);
                    }
                    break;
            }
            if (Rotate)
            {
                // Spins about the platform's own up axis at rotationSpeed degrees per second while
                // moving.
                transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed);
            }
        }
    }

    void Update()
    {
        // The togglemovement guard makes each arrival check fire once per leg; reversal relies on
        // a frame's step landing within 0.5 units of the point.
        if (((transform.position - startPosition).magnitude <= 0.5f) && !togglemovement)
        {
            togglemovement = true;
            pauseTimer = 0f;
        }
        if (((transform.position - endPosition).magnitude <=0.5f) && togglemovement)
        {
            togglemovement = false;
            pauseTimer = 0f;
        }
        // With waitTime 2 at 60 frames per second the platform holds about 120 frames, then the
        // timer stops growing and it moves every frame until the next arrival.
        if (pauseTimer >= waitTime)
        {
            MovePlatform(togglemovement);
        }
        else
        {
            pauseTimer += Time.deltaTime;
        }
    }
}
