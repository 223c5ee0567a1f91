using UnityEngine;

/// <summary>
/// Gives the character a random material from mats at start; mats must not be empty.
/// </summary>
public class RandomMaterial : MonoBehaviour {
	
	//Reference to the SkinnedMeshRenderer
	public SkinnedMeshRenderer skinnedMeshRenderer;
	//Array to hold all materials availiable
	public Material[] mats;

	void Start () {
		//If there is no Reference to SkinnedMeshRenderer, get component
		if(!skinnedMeshRenderer)
		{
			skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		}
		
		//Randomly select material from array and assign to skinnedMeshRenderer
		skinnedMeshRenderer.material = mats[Random.Range(0, mats.Length)];
	}
}
