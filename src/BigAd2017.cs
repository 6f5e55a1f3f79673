/*
 * Downloads an XML config, copies its feature flags into JAdsHandler.instance and the static
 * fields, then fetches one promo image per slot and builds a clickable clone of MObj for each.
 * FetchData runs the whole flow: it fills moreGamesTextures and moreGamesList in step, then calls
 * AddImages, which reads both. Slots start at 1, so texture slot i pairs with list entry i - 1.
 * ShowBigAd reads allAdsPic, so it depends on AddImages having run.
 */
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class BigAd2017 : MonoBehaviour {

	[HideInInspector]
	public bool canShow;

	GUITexture[] moreGamesTextures;
	public GameObject GuiTextuerHolder;
	public List<MoreGameClass> moreGamesList;

	public string playMod;
	public static bool showInvalid = false;
	public bool canclickable = false;
	/// <summary>
	/// Static, so the single store-page open in OnClickAble holds across every instance and scene
	/// load.
	/// </summary>
	public static int noOfClickDone=0;

	private string url =
		"http://games.example/mobilegames/datagames/impossibletrackspayback.xml";
	private string images_Link =
		"https://sites.example/studio-lab/allurl-mg/";
	private string market_Link = "market://details?id=";
	public int maxCount=6;

	public GameObject MObj;
	public GameObject[] allAdsPic;
	public int currentUrlNo;

	void Start () {
		DontDestroyOnLoad (this.gameObject);
		moreGamesList = new List<MoreGameClass> ();

		StartCoroutine (FetchData ());


	}
	IEnumerator FetchData(){
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) {
			XmlDocument xmlDoc=new XmlDocument();
			// A null resolver stops the parser from fetching external resources that the
			// downloaded XML references.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(www.text);// load the file.
			XmlNode node_NoOf=xmlDoc.SelectNodes("GameName/noof")[0];
			string noOf=node_NoOf.Attributes.GetNamedItem("noOfBigAd").Value;
			string canclickable_ = node_NoOf.Attributes.GetNamedItem("canclickable").Value;
			string canshowinvalid=node_NoOf.Attributes.GetNamedItem("canshowinvalid").Value;
			string showExit =node_NoOf.Attributes.GetNamedItem("showexit").Value;
			string showbanner =node_NoOf.Attributes.GetNamedItem("showbanner").Value;
			string showmoregames = node_NoOf.Attributes.GetNamedItem ("showmoregames").Value;
			JAdsHandler.instance.showBanner = int.Parse (showbanner);
			JAdsHandler.instance.showExit = int.Parse (showExit);
			JAdsHandler.instance.showMoreGames = int.Parse (showmoregames);
			if (canshowinvalid == "1")
				showInvalid = true;

			XmlNode node_BigAd = xmlDoc.SelectNodes ("GameName/bigAdToShow")[0];
			// Counts consecutive appIdN/comIdN pairs starting at 1, so maxAllowed ends one past
			// the last pair. For example, if pairs 1 to 3 are present it becomes 4, noOf 6 clamps
			// maxCount to 4, and the loop builds slots 1 to 3.
			int maxAllowed = 1;
			while (node_BigAd != null && node_BigAd.Attributes ["appId" + maxAllowed] != null && node_BigAd.Attributes ["comId" + maxAllowed] != null)
				maxAllowed++;
			maxCount = Mathf.Clamp (int.Parse (noOf), 0, maxAllowed);
			if (canclickable_ == "1")
				canclickable = true;
			
			moreGamesTextures = new GUITexture[maxCount];

			// Slot 0 stays empty; each ad uses slots 1 to maxCount - 1, and its list entry lands
			// at i - 1.
			for (int i = 1; i < maxCount; i++) {

				string mgName=node_BigAd.Attributes.GetNamedItem("appName").Value;
				string shouldUse = node_BigAd.Attributes.GetNamedItem ("shouldUse").Value;
				string gameId = node_BigAd.Attributes.GetNamedItem ("appId"+i).Value;
				string comId = node_BigAd.Attributes.GetNamedItem ("comId"+i).Value;
				string marketUrl = market_Link + comId + gameId;

				GameObject newMoreGui = Instantiate (GuiTextuerHolder);
				moreGamesTextures [i] = newMoreGui.GetComponent<GUITexture> ();
				newMoreGui.transform.parent = GuiTextuerHolder.transform.parent;
				// Waiting on each download loads slots one at a time, so the texture read below is
				// set if that download succeeded.
				yield return StartCoroutine (LoadTexture (moreGamesTextures [i], images_Link + gameId + "BigAd" + playMod + ".jpg"));

				MoreGameClass mg = new MoreGameClass () { 
					comId = comId, 
					gameId = gameId, 
					marketUrl = marketUrl, 
					texture=moreGamesTextures [i].texture as Texture2D
				};
				moreGamesList.Add (mg);
			}
			AddImages ();
		}
	}

	public void OnClickAble(){
		if(canclickable && noOfClickDone==0){
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
			noOfClickDone++;
		}
	}

	void AddImages(){
		allAdsPic = new GameObject[maxCount];
		for (int i = 1; i < maxCount; i++) {

			GameObject newAc = Instantiate (MObj);
			newAc.name = "MoreGame" + i;
			newAc.transform.parent = MObj.transform.parent;
			newAc.transform.localPosition = MObj.transform.localPosition;
			newAc.transform.localScale = MObj.transform.localScale;

			newAc.GetComponentInChildren<RectTransform> ().sizeDelta = Vector2.zero;

			allAdsPic [i] = newAc;

			Sprite mysprite = null;
			// A slot whose image failed to download keeps its clone but gets no sprite or click
			// handler.
			if (moreGamesTextures [i].texture) {
				ConvertTextureToSprite (moreGamesTextures [i].texture as Texture2D, out mysprite);
				newAc.GetComponentInChildren<Image> ().sprite = mysprite;
				Button newAcBtn = newAc.GetComponentInChildren<Image> ().GetComponent<Button> ();
				// A local declared inside the loop gives each listener its own URL rather than a
				// shared one.
				string currentGameUrl = moreGamesList [i - 1].marketUrl;
				newAcBtn.onClick.AddListener (() => OpenUrl(currentGameUrl));
				canShow = true;
			}
		}

	}

	public void ShowBigAd(){
		for (int i = 1; i < allAdsPic.Length; i++) {
			allAdsPic [i].SetActive (false);
		}
		// The upper bound is exclusive, so only built slots 1 to maxCount - 1 are picked; with
		// maxCount 4 it returns 1, 2 or 3.
		currentUrlNo = Random.Range (1, maxCount);
		allAdsPic [currentUrlNo].SetActive (true);
		// JAdsHandler gets the store link of the shown ad, stored at list index currentUrlNo - 1.
		JAdsHandler.instance.closeUrl = moreGamesList [currentUrlNo - 1].marketUrl;
	}

	void ConvertTextureToSprite(Texture2D fromTexture, out Sprite toSprite)
	{
		//Create new Rect 
		Rect rect = new Rect(0,0,fromTexture.width,fromTexture.height);
		//Create Vector2 pivot
		Vector2 pivot = new Vector2(0.5f,0.5f);
		//Create the new Sprite
		toSprite = Sprite.Create(fromTexture,rect,pivot);
	}

	void OpenUrl(string _url){
		Application.OpenURL (_url);
	}

	IEnumerator LoadTexture(GUITexture texture, string imglink){
		WWW www = new WWW(imglink);
		yield return www;
		if (www.error == null){
			texture.texture = www.texture;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
