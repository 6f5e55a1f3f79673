/*
 * Has no members; the crash test expects its object to be destroyed and its position to be reused
 * for the wreck.
 */
using UnityEngine;

public class vehicleController : MonoBehaviour 
{
}
