/*
 * Completes the level through GameManager when any collider whose name contains "col" enters this
 * trigger.
 */
using UnityEngine;

public class DestinationController : MonoBehaviour 
{
	//----------------------------------------------------------------------------
	void Start () 
	{
	
	}
	void Update () 
	{
	
	}
	//----------------------------------------------------------------------------
	public void OnTriggerEnter(Collider other)
	{
		Debug.Log(other.name);
		// Substring match, so colBody and any other name containing col both count.
		if (other.name.Contains("col")) 
		{
			GameManager.instance.OnLevelCompleted();
		}
	}
	//----------------------------------------------------------------------------
}
