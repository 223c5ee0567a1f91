/*
 * Each click of this object's Button inverts isEnabled and copies it onto every component in the
 * array.
 */
using UnityEngine;
using UnityEngine.UI;
public class TogglePostProcessing : MonoBehaviour
{
    GameObject Cam;
    public MonoBehaviour[] components;
    Button btn;
    public bool isEnabled;
    // Start is called before the first frame update
    void Start()
    {
        Cam = Camera.main.gameObject;
        btn = GetComponent<Button>();
        btn.onClick.AddListener(TogglePP);
    }
    private void TogglePP()
    {
        // Components follow the flag rather than their own state, so any that differ all snap to
        // the same value.
        isEnabled = !isEnabled;
        for (int i = 0; i < components.Length; i++)
        {
            components[i].enabled = isEnabled;
        }
    }
}
