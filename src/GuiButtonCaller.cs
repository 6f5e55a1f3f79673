/*
 * Each frame, a left click inside this object's GUITexture screen rect sends messageToSend to
 * MessageObj, and no receiver is required.
 */
using UnityEngine;

public class GuiButtonCaller : MonoBehaviour {

	public GameObject MessageObj;
	public string messageToSend;

	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			if ((GetComponent<GUITexture> ().GetScreenRect().Contains (Input.mousePosition))){
				MessageObj.SendMessage (messageToSend, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
