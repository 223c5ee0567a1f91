using UnityEngine;

/// <summary>
/// ins refers to the most recently awakened spawner when a scene has several.
/// </summary>
public class EnemySpawn : MonoBehaviour
{
	public static EnemySpawn ins;
	public GameObject _enemyPrefab;
	public Transform spawnPoint;
	GameObject t;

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
			t = Instantiate(_enemyPrefab, spawnPoint.position, spawnPoint.rotation);
		}
	}

	/// <summary>
	/// Needs _enemyPrefab to have been set at Awake, since t is only created then.
	/// </summary>
	public void StartLevel()
	{
		if (t.GetComponent<Invector.vCharacterController.AI.v_AIController>())
		{
			t.GetComponent<Invector.vCharacterController.AI.v_AIController>().passiveToDamage = false;
			t.GetComponent<Invector.vCharacterController.AI.v_AIController>().agressiveAtFirstSight = true;
		}
		else if (t.GetComponent<Emerald_AI>())
		{
			t.GetComponent<Emerald_AI>().enabled = true;
		}
	}
}
