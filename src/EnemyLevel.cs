/*
 * At Awake, copies a difficulty preset onto the v_AIController on the same object, loading a
 * default preset from Resources when none is assigned in the inspector. The health value depends
 * on the active scene's name; every other field is copied one to one. If either the preset or the
 * controller is missing, nothing is copied and the controller keeps its own values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Invector.vCharacterController.AI;

public class EnemyLevel : MonoBehaviour
{
	public Enemy _enemyLevel;

	v_AIController vAI;

	void Awake() 
	{
		if (!_enemyLevel)
		{
			// The as-cast yields null if the asset is missing or of another type, which skips the
			// copy below.
			_enemyLevel = Resources.Load("EnemyLevels/Level 1") as Enemy;
		}

		vAI = GetComponent<v_AIController>();

		if (_enemyLevel && vAI)
		{
			// Contains matches any substring, so scene names such as Arena2B also get the hard
			// health value.
			if (SceneManager.GetActiveScene().name.Contains("Arena2"))
			{
				// The cast truncates, so 150.9 becomes 150.
				vAI.maxHealth = (int)_enemyLevel.maxHealthHard;
			}
			else
			{
				vAI.maxHealth = (int)_enemyLevel.maxHealth;
			}
			vAI.healthRecovery = _enemyLevel.healthRecovery;
			vAI.maxStamina = _enemyLevel.maxStamina;
			vAI.staminaRecovery = _enemyLevel.staminaRecovery;

			vAI.fieldOfView = _enemyLevel.fieldOfView;
			vAI.maxDetectDistance = _enemyLevel.maxDetectDistance;
			vAI.minDetectDistance = _enemyLevel.minDetectDistance;
			vAI.distanceToLostTarget = _enemyLevel.distanceToLostTarget;
			vAI.chaseStopDistance = _enemyLevel.chaseStopDistance;

			vAI.strafeSideways = _enemyLevel.strafeSideways;
			vAI.strafeBackward = _enemyLevel.strafeBackward;
			vAI.strafeDistance = _enemyLevel.strafeDistance;
			vAI.minStrafeSwape = _enemyLevel.minStrafeSwape;
			vAI.maxStrafeSwape = _enemyLevel.maxStrafeSwape;
			vAI.strafeRotationSpeed = _enemyLevel.strafeRotationSpeed;

			vAI.firstAttackDelay = _enemyLevel.firstAttackDelay;
			vAI.minTimeToAttack = _enemyLevel.minTimeToAttack;
			vAI.maxTimeToAttack = _enemyLevel.maxTimeToAttack;
			vAI.maxAttackCount = _enemyLevel.maxAttackCount;
			vAI.randomAttackCount = _enemyLevel.randomAttackCount;
			vAI.chanceToRoll = _enemyLevel.chanceToRoll;
			vAI.chanceToBlockInStrafe = _enemyLevel.chanceToBlockInStrafe;
			vAI.chanceToBlockAttack = _enemyLevel.chanceToBlockAttack;

			vAI.raiseShield = _enemyLevel.raiseShield;
			vAI.lowerShield = _enemyLevel.lowerShield;
		}
	}
}
