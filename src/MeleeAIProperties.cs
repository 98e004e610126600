/*
 * Holds an AI's movement settings that Unity serializes (speed, jump height, gravity), plus
 * runtime movement, jump and attack flags that are kept out of serialization.
 */
using System;
using UnityEngine;

[Serializable]
public class MeleeAIProperties
{
    public float playerMovementSpeed = 0.25f;
    /// <summary>
    /// Each NonSerialized attribute covers only the field directly after it, so every runtime field
    /// carries its own.
    /// </summary>
    [NonSerialized]
    public float _playerMovementX;
    [NonSerialized]
    public float _playerMovementY;
    [NonSerialized]
    public float _playerMovementZ;
    [NonSerialized]
    public bool jump;
    [NonSerialized]
    public bool canJump;
    [NonSerialized]
    public bool isMoving;
    [NonSerialized]
    public float totalTime;
    [NonSerialized]
    public bool canShoot;
    [NonSerialized]
    public Vector3 moveDirection = Vector3.zero;
    public float playerMaxJumpHeight = 6f;
    [NonSerialized]
    public float playerMaxDoubleJumpHeight;
    public float gravity = 9.8f;

    [NonSerialized]
    public bool pauseInput;
    [NonSerialized]
    public bool IsMeelAttacked;
    [NonSerialized]
    public bool IsRangeAttacked;
    [NonSerialized]
    public bool IsSplAttacked;
    [NonSerialized]
    public bool IsLifeOver;
}
