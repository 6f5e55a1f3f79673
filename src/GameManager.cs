/*
 * Holds the level's result panels and wreck objects, reached through the static instance that
 * Awake sets, so a later Awake replaces it. Each result method only activates its own panel and
 * never hides the other, and both panels must be assigned before either method is called.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
	//----------------------------------------------------------------------------
	public static GameManager instance;
	public GameObject[] _vehicleDestructors;
	public GameObject levelCompletedPanel;
	public GameObject levelFailedPanel;
	//----------------------------------------------------------------------------
	void Awake () 
	{
		instance = this;
	}
	//----------------------------------------------------------------------------
	public void OnLevelCompleted()
	{
		levelCompletedPanel.SetActive(true);
	}
	public void LevelFailedByCrash()
	{
		levelFailedPanel.SetActive(true);
	}
	//----------------------------------------------------------------------------
}
