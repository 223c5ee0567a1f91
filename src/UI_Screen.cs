/*
 * Pairs a name with a screen GameObject, serializable so it can be edited in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class UI_Screen {

	public string UI_Name;
	public GameObject UI_Gameobject;
}
