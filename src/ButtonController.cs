/*
 * On trigger enter or exit, sends AnimateIn or AnimateOut to messageTo and spawns the ButtonIn or
 * ButtonOut sound prefab from Resources, destroying the previous sound object held in soundObj
 * first.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
	public GameObject messageTo;
	private GameObject	soundObj;
	//----------------------------------------------------------------------------
	void Start () 
	{
	}
	void Update () 
	{
	}
	//----------------------------------------------------------------------------
	void OnTriggerEnter(Collider col)
	{
		messageTo.SendMessage ("AnimateIn");
		// Cleared first so enter and exit sounds do not stack.
		if (soundObj) {
			Destroy(soundObj);
		}
		soundObj = Instantiate(Resources.Load("ButtonIn")) as GameObject;
	}
	void OnTriggerExit(Collider other)
	{
		messageTo.SendMessage("AnimateOut");
		if(soundObj)
		{
			Destroy(soundObj);
		}
		soundObj = Instantiate(Resources.Load("ButtonOut")) as GameObject;
	}
	//----------------------------------------------------------------------------
}
