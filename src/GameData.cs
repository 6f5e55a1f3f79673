/*
 * Keeps the star count in a static field that lasts only as long as the process, while coins and
 * the vehicle number go through PlayerPrefs under the keys Coins and VehicleNo.
 */
using UnityEngine;

public class GameData
{
	//----------------------------------------------------------------------------
	public static int starCollected;
	//----------------------------------------------------------------------------
	public static int GetCoins()
	{
		return PlayerPrefs.GetInt("Coins");
	}
	public static void SetCoins(int coins)
	{
		PlayerPrefs.SetInt("Coins", coins);
	}
	public static int GetVehicleNo()
	{
		return PlayerPrefs.GetInt("VehicleNo");
	}
	//----------------------------------------------------------------------------
}
