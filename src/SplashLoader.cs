/*
 * Stretches bg over the screen, loads the Menu scene after four seconds, and meanwhile cycles the
 * loading label through LOADING plus zero to four dots.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SplashLoader : MonoBehaviour {

	public GUITexture bg;
	public Text loadingText;
	private string loadingTexts = "LOADING";
	private string dots = ".........";
	 
	// Use this for initialization
	void Start () {
		bg.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
		StartCoroutine(LoadMenu());
		PlayerPrefs.SetString("ComeFrom","Null");
		StartCoroutine (AnimateLoadingText ());
	}

	IEnumerator LoadMenu(){
		yield return new WaitForSeconds (4);
		Application.LoadLevel("Menu");
	}
	
	IEnumerator AnimateLoadingText()
	{
		yield return new WaitForSeconds(0);
		for(int i=0;i<5 ;i++)
		{
			loadingText.text = loadingTexts + dots.Substring(0, i);
			yield return new WaitForSeconds(.1f);
		}
		// Restarts itself instead of looping, so the dot cycle repeats until the scene changes.
		StartCoroutine (AnimateLoadingText ());
	}
	
	// Update is called once per frame
	void Update () {
	}
}
