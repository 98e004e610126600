/*
 * Holds player tuning values that Unity serializes and shows in the Inspector, plus runtime
 * movement, jump and input state that is kept out of serialization.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerProperties
{
    public float playerMovementSpeed = 1.0f;
    public float playerMaxJumpHeight = 6.0f;
    public float gravity = 9.8f;
    /// <summary>
    /// NonSerialized covers every variable in a multi-variable declaration, so all three movement
    /// fields are excluded.
    /// </summary>
    [System.NonSerialized]
    public float _playerMovementX = 0.0f, _playerMovementY = 0.0f, _playerMovementZ = 0.0f;
    [System.NonSerialized]
    public bool jump = false, canJump = false, isMoving = false;
    [System.NonSerialized]
    public Vector3 moveDirection = Vector3.zero;
    [System.NonSerialized]
    public float totalTime = 0.0f;
    [System.NonSerialized]
    public bool canShoot = false;
    [System.NonSerialized]
    public float playerMaxDoubleJumpHeight = 0f;
    [System.NonSerialized]
    public bool pauseInput=false;
    [System.NonSerialized]
    public bool IsOnFireHit;
}
