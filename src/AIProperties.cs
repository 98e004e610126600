/*
 * Holds movement, jump, attack and life flags for an AI-driven character as one serializable
 * object; only the speed, jump height and gravity tuning values persist, while every other field
 * is runtime state.
 */
using UnityEngine;

[System.Serializable]
public class AIProperties
{
    /// <summary>
    /// Each NonSerialized field is neither saved nor shown by Unity, so it starts from its field
    /// default every time.
    /// </summary>
    [System.NonSerialized]
    public float _playerMovementX;
    [System.NonSerialized]
    public float _playerMovementY;
    [System.NonSerialized]
    public float _playerMovementZ;
    [System.NonSerialized]
    public bool jump = false; 
    [System.NonSerialized]
    public bool canJump = false;
    [System.NonSerialized]
    public bool isMoving = false;
    [System.NonSerialized]
    public float totalTime = 0;
    [System.NonSerialized]
    public bool canShoot;
    [System.NonSerialized]
    public float playerMaxDoubleJumpHeight = 0f;
    [System.NonSerialized]
    public bool pauseInput = false;
    [System.NonSerialized]
    public bool IsMeelAttacked;
    [System.NonSerialized]
    public bool IsRangeAttacked;
    [System.NonSerialized]
    public bool IsSplAttacked;
    [System.NonSerialized]
    public bool IsLifeOver;

    public float playerMovementSpeed = 0.25f;
    public float playerMaxJumpHeight = 6f;
    
    public float gravity = 9.8f;

    [System.NonSerialized]
    public Vector3 moveDirection = Vector3.zero;
}
