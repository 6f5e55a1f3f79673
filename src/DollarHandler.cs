/*
 * Awards 10 coins when colBody touches this pickup, then removes it and plays CoinSound at the
 * main camera.
 */
using UnityEngine;

public class DollarHandler : MonoBehaviour {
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
			// Stops a repeat award before the deferred Destroy removes the object.
			if(!isCollected)
			{
				isCollected = true;
				Destroy(this.gameObject);
				GameObject obj = Instantiate(Resources.Load("CoinSound")) as GameObject;
				if(Camera.main)
				obj.transform.position = Camera.main.transform.position;
				// Read-modify-write through GameData: for example, 40 stored coins become 50.
				GameData.SetCoins(GameData.GetCoins()+10);
			}
		}
	}
	//----------------------------------------------------------------------------
}
