/*
 * When a collider whose name contains "col" enters, replaces the vehicleController object with the
 * destructor prefab chosen by GameData.GetVehicleNo() and reports a crash failure to GameManager,
 * once only.
 */
using UnityEngine;

public class FallOffDetector : MonoBehaviour 
{
	//-------------------------------------------------------------------------------
	private bool isDestroyed;
	//-------------------------------------------------------------------------------
	void OnTriggerEnter(Collider col)
	{
		if (col.transform.name.Contains ("col")) 
		{
			if(!isDestroyed)
			{
				if(FindObjectOfType<vehicleController>())
				{
					isDestroyed = true;
					// The vehicle number indexes _vehicleDestructors, so it must be within that
					// array's range.
					GameObject destructor = Instantiate(GameManager.instance._vehicleDestructors[GameData.GetVehicleNo()]);
					vehicleController vehCont = FindObjectOfType<vehicleController>();
					destructor.transform.position = vehCont.transform.position;
					
					Destroy(vehCont.gameObject);
					
					GameManager.instance.LevelFailedByCrash();
				}
			}
		}
	}
	//-------------------------------------------------------------------------------
}
