/*
 * Each frame, if a JGameServices object was found at Start, a left click inside this object's
 * GUITexture screen rect opens the platform leaderboard UI.
 */
using UnityEngine;

public class GoogleLead : MonoBehaviour {

	private JGameServices jgameServices;

	// Use this for initialization
	void Start () {
		jgameServices=FindObjectOfType<JGameServices> ();
	}

	// Update is called once per frame
	void Update () {
		if(jgameServices){
			ButtonClick ();
		}
	}
	void ButtonClick () {
		Rect buttonRect = GetComponent<GUITexture> ().GetScreenRect ();
		Vector3 mousePos = Input.mousePosition;
		if ((buttonRect.Contains (mousePos)) && Input.GetMouseButtonDown (0)) {
			ShowLeaderBoardUI ();
		}
	}

	void ShowLeaderBoardUI(){
		Social.ShowLeaderboardUI ();
	}
}
