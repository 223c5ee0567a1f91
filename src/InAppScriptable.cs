using UnityEngine;
using System;

/// <summary>
/// Lists purchasable outfits, swords and shields in one asset; GamePlay loads it from Resources by
/// name and indexes outfits with the saved outfit index.
/// </summary>
[CreateAssetMenu(fileName = "InAppSetting", menuName = "In-App Purchase", order = 3)]
public class InAppScriptable : ScriptableObject
{
	public InAppScriptable() { }

	[Separator("-- Outfits --")]
	public Outfit[] outfits = new Outfit[3];

	[Separator("-- Swords --")]
	public Sword[] swords = new Sword[10];

	[Separator("-- Shields --")]
	public Shield[] shields = new Shield[10];

	[Serializable]
	public class Outfit
	{
		public Outfit() { }

		public string name = "Oufit";
		public Material mat;
		/// <summary>
		/// Index into GamePlay's players array, so it must stay below that array's length.
		/// </summary>
		public int playerId;
	}

	[Serializable]
	public class Sword
	{
		public Sword() { }

		public string name = "Sword";
		public int DamageAmount;
		public int price;
	}

	[Serializable]
	public class Shield
	{
		public Shield() { }

		public string name = "Shield";
		/// <summary>
		/// These ranges only limit inspector sliders.
		/// </summary>
		[Range (0, 100)]
		public float DefenceRate;
		[Range (0, 180)]
		public float DefenceRange;
		public int price;
	}
}
