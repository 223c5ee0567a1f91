/*
 * Trigger volume that destroys any object entering it and, for a Player or Enemy tag whose flag is
 * set, reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class KillBox : MonoBehaviour
{
    public bool RestartOnPlayerKill;
    public bool RestartOnEnemyKill;

    void OnTriggerEnter(Collider coll)
    {
        if (RestartOnPlayerKill && coll.CompareTag("Player"))
            StartCoroutine(RestartLevel());

        if (RestartOnEnemyKill && coll.CompareTag("Enemy"))
            StartCoroutine(RestartLevel());

        // The reload coroutine runs on the KillBox, so destroying the entering object does not
        // stop it.
        Destroy(coll.gameObject);
    }


    IEnumerator RestartLevel()
    {
        UIManager UI = FindObjectOfType<UIManager>();
        // The 0.7 s wait happens only when a UIManager exists; otherwise the scene reloads at
        // once.
        if (UI != null)
        {
            float fadeOutTime = 0.7f;

            //Fade to black
            yield return new WaitForSeconds(fadeOutTime);
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
