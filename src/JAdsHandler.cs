/*
 * Holds ad settings in public fields, reached through the static instance set in Awake. The fields
 * start at 0 and null until another script fills them.
 */
using UnityEngine;

public class JAdsHandler : MonoBehaviour 
{
	//----------------------------------------------------------------------------
	public static JAdsHandler instance;
	public int showBanner;
	public int showExit;
	public int showMoreGames;
	public string closeUrl;
	//----------------------------------------------------------------------------
	void Awake () 
	{
		instance = this;
	}
	//----------------------------------------------------------------------------
}
