/*
 * Exposes saved player values as static properties: coin and gem totals are read and written as
 * funds in DBManager, combo attacks as integer player data, and equipment indices and shield stats
 * through PlayerPrefs with 0 when unset. Nothing is cached, so each get reads the store again and
 * each set writes straight through.
 */
using UnityEngine;
using DG.Tweening;

using SIS;
using SIS.SimpleJSON;

public class GlobalValue : MonoBehaviour
{
	public GlobalValue() {}

	/// <summary>
	/// The keys are mutable statics; reassigning one redirects every later read and write to a
	/// different stored entry.
	/// </summary>
	public static string Coins = "coins";
	public static string Gems = "gems";

	public static int TotalCoins
	{
		get
		{
			return DBManager.GetFunds(Coins);
		}
		set
		{
			DBManager.SetFunds(Coins, value);
		}
	}

	public static int TotalGems
	{
		get
		{
			return DBManager.GetFunds(Gems);
		}
		set
		{
			DBManager.SetFunds(Gems, value);
		}
	}

	public static string Combo1 = "combo1";
	public static string Combo2 = "combo2";
	public static string Combo3 = "combo3";

	public static int ComboAtk1
	{
		get
		{
			// Read through AsInt on the stored JSON value for the combo key.
			return DBManager.GetPlayerData(Combo1).AsInt;
		}
		set
		{
			// Stored as JSON data so it sits alongside the other player data.
			DBManager.SetPlayerData(Combo1, new JSONData(value));
		}
	}

	public static int ComboAtk2
	{
		get
		{
			return DBManager.GetPlayerData(Combo2).AsInt;
		}
		set
		{
			DBManager.SetPlayerData(Combo2, new JSONData(value));
		}
	}

	public static int ComboAtk3
	{
		get
		{
			return DBManager.GetPlayerData(Combo3).AsInt;
		}
		set
		{
			DBManager.SetPlayerData(Combo3, new JSONData(value));
		}
	}

	public static string OutfitId = "OutfitIndex";
	public static int OutfitIndex
	{
		get
		{
			return PlayerPrefs.GetInt(OutfitId, 0);
		}
		set
		{
			// PlayerPrefs.SetInt updates memory; it reaches disk on PlayerPrefs.Save or on a
			// normal quit.
			PlayerPrefs.SetInt(OutfitId, value);
		}
	}

	public static string SwordId = "SwordIndex";
	public static int SwordIndex
	{
		get
		{
			return PlayerPrefs.GetInt(SwordId, 0);
		}
		set
		{
			PlayerPrefs.SetInt(SwordId, value);
		}
	}

	public static string ShieldId = "ShieldIndex";
	public static int ShieldIndex
	{
		get
		{
			return PlayerPrefs.GetInt(ShieldId, 0);
		}
		set
		{
			PlayerPrefs.SetInt(ShieldId, value);
		}
	}

	public static string ShieldDefence = "ShieldDefenceRate";
	public static int ShieldDefenceRate
	{
		get
		{
			return PlayerPrefs.GetInt(ShieldDefence, 0);
		}
		set
		{
			PlayerPrefs.SetInt(ShieldDefence, value);
		}
	}

	public static string ShieldRange = "ShieldDefenceRange";
	public static int ShieldDefenceRange
	{
		get
		{
			return PlayerPrefs.GetInt(ShieldRange, 0);
		}
		set
		{
			PlayerPrefs.SetInt(ShieldRange, value);
		}
	}
}
