using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Splash scene that moves to the Village scene after two seconds.
/// </summary>
public class Loading : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("playGame", 2f);
    }

    void playGame()
    {
        SceneManager.LoadScene("Village");
    }
}
