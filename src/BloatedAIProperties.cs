/*
 * Holds a bloated AI's movement tuning and runtime state; the collision managers set
 * _playerMovementZ to 1 or -1 and flip its sign.
 */
using UnityEngine;

[System.Serializable]
public class BloatedAIProperties
{
    /// <summary>
    /// Only these three values are serialized and editable in the Inspector.
    /// </summary>
    public float playerMovementSpeed = 0.25f;
    public float playerMaxJumpHeight = 6.0f;
    public float gravity = 9.8f;
    /// <summary>
    /// NonSerialized fields are not saved by Unity, so they start at their defaults each time the
    /// object is loaded.
    /// </summary>
    [System.NonSerialized] public Vector3 moveDirection = Vector3.zero;
    [System.NonSerialized] public float _playerMovementX;
    [System.NonSerialized] public float _playerMovementY;
    [System.NonSerialized] public float _playerMovementZ;
    [System.NonSerialized] public bool jump;
    [System.NonSerialized] public bool canJump;
    [System.NonSerialized] public bool isMoving;
    [System.NonSerialized] public float totalTime;
    [System.NonSerialized] public bool canShoot;
    [System.NonSerialized] public float playerMaxDoubleJumpHeight;
    [System.NonSerialized] public bool pauseInput;
    [System.NonSerialized] public bool IsMeelAttacked;
    [System.NonSerialized] public bool IsRangeAttacked;
    [System.NonSerialized] public bool IsSplAttacked;
    [System.NonSerialized] public bool IsLifeOver;
}
