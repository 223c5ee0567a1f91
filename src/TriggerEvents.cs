/*
 * Invokes ShowEvent when a Player-tagged collider enters, then deactivates its own object, so it
 * fires only once unless reactivated.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerEvents : MonoBehaviour
{
    public UnityEvent ShowEvent;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if (ShowEvent != null)
            {
                ShowEvent.Invoke();
                gameObject.SetActive(false);
            }
        }
    }
}
