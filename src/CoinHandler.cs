/*
 * Counts a star when the colBody collider touches it, then removes itself and plays StarSound at
 * the main camera.
 */
using UnityEngine;

public class CoinHandler : MonoBehaviour 
{
	//----------------------------------------------------------------------------
	private bool isCollected;
	//----------------------------------------------------------------------------
	void Start () 
	{
	}
	void Update () 
	{
	}
	//----------------------------------------------------------------------------
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "colBody") 
		{
			// Guards against a second trigger in the same frame, since Destroy only takes effect
			// after the frame.
			if(!isCollected)
			{
				isCollected = true;
				GameData.starCollected += 1;
				Destroy(this.gameObject);
				GameObject obj = Instantiate(Resources.Load("StarSound")) as GameObject;
				if(Camera.main)
				obj.transform.position = Camera.main.transform.position;
			}
		}
	}
	//----------------------------------------------------------------------------
}
