using UnityEngine;

/// <summary>
/// ins refers to the most recently awakened spawner when a scene has several.
/// </summary>
public class EnemySpawn : MonoBehaviour
{
	public static EnemySpawn ins;
	public GameObject _enemyPrefab;
	public Transform spawnPoint;
	GameObject enemy;

	void Awake()
	{
		ins = this;

		if (!spawnPoint)
		{
			spawnPoint = transform;
		}

		if (_enemyPrefab)
		{
			// The enemy is created in Awake, so it already exists when GamePlay.Start looks for
			// Enemy-tagged objects.
			enemy = Instantiate(_enemyPrefab, spawnPoint.position, spawnPoint.rotation);
		}
	}

	/// <summary>
	/// Needs _enemyPrefab to have been set at Awake, since the enemy is only created then.
	/// </summary>
	public void StartLevel()
	{
		if (enemy.GetComponent<Invector.vCharacterController.AI.v_AIController>())
		{
			enemy.GetComponent<Invector.vCharacterController.AI.v_AIController>().passiveToDamage = false;
			enemy.GetComponent<Invector.vCharacterController.AI.v_AIController>().agressiveAtFirstSight = true;
		}
		else if (enemy.GetComponent<Emerald_AI>())
		{
			enemy.GetComponent<Emerald_AI>().enabled = true;
		}
	}
}
