/*
 * Holds the player's movement and jump state; only the unmarked tuning values, such as speed, jump
 * height, sliding time, hit reaction and gravity, are serialized, while every field tagged
 * NonSerialized is runtime state skipped by serializers.
 */
using System;
using UnityEngine;


[Serializable]
public class PlayerData{

	[NonSerialized]
	public float _playerMovementZ;
	
	[NonSerialized]
	public float _playerMovementY;
	[NonSerialized]
	public bool jump;
	[NonSerialized]
	public bool canDoubleJump;
	[NonSerialized]
	public bool moveRight;
	[NonSerialized]
	public bool canJump;
	[NonSerialized]
	public bool isMoving;
	[NonSerialized]
	public bool isJumping;
	[NonSerialized]
	public bool isSliding;
	[NonSerialized]
	public float totalTime;
	
	[NonSerialized]
	public bool isShoot;
	[NonSerialized]
	public bool canShoot;
	[NonSerialized]
	public bool facingRight;
	[NonSerialized]
	public bool isRunningRight;

	[NonSerialized]
	public float crouchHeight = 1;
	/// <summary>
	/// Starts at Vector3.zero, so there is no movement until input code writes a direction.
	/// </summary>
	[NonSerialized]
	public Vector3 moveDirection = Vector3.zero;

	public float slidingTime = 0.5f;
	public float playerMovementSpeed = 5;
	public float maxPlayerJumpHeight = 6;

	[NonSerialized]
	public float maxPlayerDoubleJumpHeight;
	[NonSerialized]
	public bool isPlayerReachedMaxHeight;

	public float hitReactionTime;
	public float hitReactionDistance;


	/// <summary>
	/// Positive 9.8, so code using it must subtract it to pull the player down.
	/// </summary>
	public float gravity = 9.8f;
	[NonSerialized]
	public bool pauseInput;
}
