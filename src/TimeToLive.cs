using UnityEngine;

/// <summary>
/// Destroys its object LifeTime seconds after it starts.
/// </summary>
public class TimeToLive : MonoBehaviour
{
    public float LifeTime = 1;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("DestroyGO", LifeTime);
    }

    void DestroyGO()
    {
        Destroy(gameObject);
    }
}
