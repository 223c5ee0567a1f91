/*
 * Holds one enemy difficulty preset as an asset that EnemyLevel copies onto an AI controller at
 * Awake, so each enemy's health, stamina, sensing, strafing and attack timing come from whichever
 * preset it references. Health values are truncated to int when copied.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Level", menuName = "Enemy/Level")]
public class Enemy : ScriptableObject
{
	/// <summary>
	/// Read by GamePlay to show the enemy level number on the fight info screen.
	/// </summary>
	public int Level;
	public float healthRecovery;

	[Header("	--- Combat ---")]
	[Space(10)]
	public float firstAttackDelay;
	/// <summary>
	/// Range only limits the inspector slider to 0..1; a value set from code is not clamped.
	/// </summary>
	[Range(0f, 1f)]
	public float chanceToBlockAttack;

	[Header("	--- Health & Stamina ---")]
	[Space(10)]
	public float maxHealth = 100;
	/// <summary>
	/// Used in place of maxHealth in any scene whose name contains Arena2.
	/// </summary>
	public float maxHealthHard = 100;
	public float maxStamina = 100;
	public float staminaRecovery = 1.2f;

	[Header("	--- Sensors - Who is your Target? ---")]
	[Space(10)]
	[Range(0f, 180f)]
	public float fieldOfView = 135f;
	[Tooltip("Max Distance to detect the Target with FOV")]
	public float maxDetectDistance = 5;
	[Tooltip("Min Distance to noticed the Target without FOV")]
	public float minDetectDistance = 2;
	[Tooltip("Distance to lost the Target")]
	public float distanceToLostTarget = 20;
	[Tooltip("Distance to stop when chasing the Player")]
	public float chaseStopDistance = 1;

	[Header("	--- Strafe ---")]
	[Space(10)]
	[Tooltip("Strafe around the target")]
	public bool strafeSideways = true;
	[Tooltip("Strafe a few steps backwards")]
	public bool strafeBackward = true;
	[Tooltip("Distance to switch to the strafe locomotion, leave with 0 if you don't want your character to strafe")]
	public float strafeDistance = 3f;
	/// <summary>
	/// The min and max swap times bound a range, so min should not exceed max; the same holds for
	/// the attack time pair below.
	/// </summary>
	[Tooltip("Min time to change the strafe direction")]
	public float minStrafeSwape = 2;
	[Tooltip("Max time to change the strafe direction")]
	public float maxStrafeSwape = 5;
	[Tooltip("Velocity to rotate the character while strafing")]
	public float strafeRotationSpeed = 5f;
	[Tooltip("Min frequency to attack")]
	public float minTimeToAttack = 4;
	[Tooltip("Max frequency to attack")]
	public float maxTimeToAttack = 6;
	/// <summary>
	/// When randomAttackCount is set this is the upper bound of a random count rather than a fixed
	/// one.
	/// </summary>
	[Tooltip("How many attacks the AI will make on a combo")]
	public int maxAttackCount = 3;
	[Tooltip("Randomly attacks based on the maxAttackCount")]
	public bool randomAttackCount = true;
	[Range(0f, 1f)]
	public float chanceToRoll = 0.1f;
	[Range(0f, 1f)]
	public float chanceToBlockInStrafe = 0.1f;

	/// <summary>
	/// The raise and lower times are copied unchanged onto the controller's shield fields.
	/// </summary>
	[Tooltip("How much time the character will stand up the shield")]
	public float raiseShield = 4f;
	[Tooltip("How much time the character will lower the shield")]
	public float lowerShield = 2f;
}
