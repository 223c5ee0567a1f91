// Stand-in for the Invector third person and melee templates: the characters hold the values the
// scripts read and set, and each dies once, raising onDead, when its health runs out.
using UnityEngine;
using UnityEngine.Events;

namespace Invector.vCharacterController
{
	public class vCharacter : MonoBehaviour
	{
		public int maxHealth = 100;
		public float currentHealth, healthRecovery;
		public UnityEvent onDead = new UnityEvent();
		bool isDead;

		protected virtual void Start() => currentHealth = maxHealth;

		public void TakeDamage(float damage)
		{
			currentHealth -= damage;
			if (currentHealth <= 0 && !isDead)
			{
				isDead = true;
				onDead.Invoke();
			}
		}
	}

	public class vThirdPersonMotor : vCharacter
	{
		public float currentStamina, maxStamina = 100;

		protected override void Start()
		{
			base.Start();
			currentStamina = maxStamina;
		}

		public void ReduceStamina(float amount) => currentStamina -= amount;
	}
}

namespace Invector.vCharacterController.Old.vOldCharacter
{
	public class vThirdPersonController : vThirdPersonMotor { }
}

namespace Invector.vCharacterController.AI
{
	/// <summary>
	/// Fields only: unlike Invector's AI controller, this one never detects, chases or attacks.
	/// </summary>
	public class v_AIController : vCharacter
	{
		public float maxStamina, staminaRecovery, fieldOfView, maxDetectDistance, minDetectDistance, distanceToLostTarget, chaseStopDistance;
		public bool strafeSideways, strafeBackward, randomAttackCount, passiveToDamage = true, agressiveAtFirstSight;
		public float strafeDistance, minStrafeSwape, maxStrafeSwape, strafeRotationSpeed;
		public float firstAttackDelay, minTimeToAttack, maxTimeToAttack, chanceToRoll, chanceToBlockInStrafe, chanceToBlockAttack;
		public int maxAttackCount;
		public float raiseShield, lowerShield;
	}
}

namespace Invector.vMelee
{
	public class vMeleeWeapon : MonoBehaviour
	{
		public float defenseRate, defenseRange;
	}
}
