using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Appends each message it gets to a static string, so a test can check both which messages arrived
/// and in what order. Awake shows up too, because AddComponent calls it.
/// </summary>
public class Receiver : MonoBehaviour {
	public static string got;
	void Awake() { got += "Awake "; }
	void AnimateIn() { got += "In "; }
	void AnimateOut() { got += "Out "; }
}

public class GameTests {
	StringWriter output = new StringWriter();

	public GameTests() {
		Engine.Reset();
		Console.SetOut(output);
		Environment.SetEnvironmentVariable("WWW_ROOT", null);
		GameData.starCollected = BigAd2017.noOfClickDone = 0;
		Receiver.got = "";
	}

	static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	/// <summary>
	/// Splitting on the text gives one more piece than there are matches: "a x b x" split on "x"
	/// gives three pieces, so the count is 2.
	/// </summary>
	int Printed(string text) => output.ToString().Split(text).Length - 1;

	/// <summary>
	/// Each collider sits on a new object, so triggers can tell them apart only by name. The
	/// zero-length frame then applies any Destroy without moving time.
	/// </summary>
	static void Enter(Component trigger, params string[] colliders) {
		foreach (string name in colliders)
			trigger.gameObject.SendMessage("OnTriggerEnter", Make<Collider>(name));
		Engine.Frame(0);
	}

	[Fact]
	public void Splash() {
		SplashLoader splash = Make<SplashLoader>("Splash");
		splash.bg = Make<GUITexture>("bg");
		splash.loadingText = Make<Text>("Text");
		SortedSet<string> shown = new SortedSet<string>();
		// Fifteen frames of 0.25 s bring Time.time to 3.75 and end the loop with the level name
		// still empty, so the joined texts end in a space. The sorted set orders the dotted texts
		// by length.
		for (Engine.Frame(0); Time.time < 3.7f; shown.Add(splash.loadingText.text))
			Engine.Frame(0.25f);
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), splash.bg.pixelInset);
		Assert.Equal("Null", PlayerPrefs.GetString("ComeFrom"));
		Assert.Equal("LOADING LOADING. LOADING.. LOADING... LOADING.... ", string.Concat(shown.Select(s => s + " ")) + Application.loadedLevelName);
		Engine.Frame(0.25f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	static BigAd2017 AdsIn(string root = null, string playMod = "") {
		Environment.SetEnvironmentVariable("WWW_ROOT", root);
		BigAd2017 bigAd = Make<JAdsHandler>("Ads").gameObject.AddComponent<BigAd2017>();
		bigAd.playMod = playMod;
		Transform canvas = new GameObject("Canvas").transform;
		(bigAd.GuiTextuerHolder = Make<GUITexture>("Holder").gameObject).transform.parent = canvas;
		(bigAd.MObj = Make<Image>("MObj").gameObject).transform.parent = canvas;
		bigAd.MObj.AddComponent<RectTransform>();
		bigAd.MObj.AddComponent<Button>();
		for (int i = 0; i < 10; i++)
			Engine.Frame(0.1f);
		return bigAd;
	}

	[Fact]
	public void AdSettings() {
		// With a root that holds no files, every request fails, and the pictures are expected to
		// stay null.
		Assert.Null(AdsIn("none").allAdsPic);
		BigAd2017 bigAd = AdsIn();
		JAdsHandler ads = JAdsHandler.instance;
		Assert.Equal((1, 1, 0), (ads.showBanner, ads.showExit, ads.showMoreGames));
		Assert.Equal("market://details?id=com.samplestudio.hillclimb", bigAd.moreGamesList[1].marketUrl);
	}

	[Fact]
	public void BigAds() {
		BigAd2017 bigAd = AdsIn();
		// Picture indexes run one ahead of moreGamesList indexes: picture 2 shows entry 1.
		Assert.Same(bigAd.moreGamesList[1].texture, bigAd.allAdsPic[2].GetComponent<Image>().sprite.texture);
		Assert.True(bigAd.canShow);
		bigAd.ShowBigAd();
		// Single throws unless exactly one picture is alive and active after ShowBigAd.
		bigAd.allAdsPic.Single(p => p && p.activeSelf).GetComponent<Button>().onClick.Invoke();
		Assert.Equal(bigAd.moreGamesList[bigAd.currentUrlNo - 1].marketUrl, JAdsHandler.instance.closeUrl);
		Assert.Equal(1, Printed("OpenURL: " + JAdsHandler.instance.closeUrl));
		Assert.Null(AdsIn(null, "Portrait").allAdsPic[1].GetComponent<Image>().sprite);
	}

	[Fact]
	public void DeveloperPage() {
		BigAd2017 bigAd = AdsIn();
		bigAd.OnClickAble();
		bigAd.OnClickAble();
		BigAd2017.noOfClickDone = 0;
		Make<BigAd2017>("NotClickable").OnClickAble();
		// Across two clicks on the wired ad and one on a bare ad with the counter reset, the
		// developer page must open exactly once.
		Assert.Equal(1, Printed("developer?id="));
	}

	[Fact]
	public void ButtonTrigger() {
		ButtonController button = Make<ButtonController>("Button");
		button.messageTo = Make<Receiver>("Target").gameObject;
		Enter(button, "colBody");
		Assert.True(GameObject.Find("ButtonIn(Clone)"));
		button.gameObject.SendMessage("OnTriggerExit", Make<Collider>("colBody"));
		Engine.Frame(0);
		Assert.Equal("Awake In Out ", Receiver.got);
		Assert.Null(GameObject.Find("ButtonIn(Clone)"));
		Assert.True(GameObject.Find("ButtonOut(Clone)"));
	}

	[Fact]
	public void Star() {
		Make<Camera>("Camera").transform.position = new Vector3(1, 2, 3);
		CoinHandler star = Make<CoinHandler>("Star");
		Enter(star, "wheel");
		Assert.Equal(0, GameData.starCollected);
		// Both colBody entries arrive before the frame's end applies Destroy, so the handler still
		// receives the second one, yet the count must rise only once.
		Enter(star, "colBody", "colBody");
		Assert.Equal(1, GameData.starCollected);
		Assert.False(star.gameObject);
		Assert.Equal(Camera.main.transform.position, GameObject.Find("StarSound(Clone)").transform.position);
	}

	[Fact]
	public void Coin() {
		DollarHandler coin = Make<DollarHandler>("Coin");
		Enter(coin, "wheel");
		Assert.Equal(0, GameData.GetCoins());
		GameData.SetCoins(5);
		Enter(coin, "colBody", "colBody");
		// Two entries on 5 coins must give 15, so the first adds 10 and the second adds nothing.
		Assert.Equal(15, GameData.GetCoins());
	}

	static GameManager Manager() {
		GameManager manager = Make<GameManager>("GameManager");
		(manager.levelCompletedPanel = new GameObject("Completed")).SetActive(false);
		(manager.levelFailedPanel = new GameObject("Failed")).SetActive(false);
		manager._vehicleDestructors = new[] { new GameObject("Wreck0"), Make<Receiver>("Wreck1").gameObject };
		// Cleared after the Receiver wreck's own Awake, so only a clone's Awake can show up later.
		Receiver.got = "";
		return manager;
	}

	[Fact]
	public void Finish() {
		GameManager manager = Manager();
		DestinationController finish = Make<DestinationController>("Finish");
		Enter(finish, "wheel");
		Assert.False(manager.levelCompletedPanel.activeSelf);
		Enter(finish, "colFront");
		Assert.True(manager.levelCompletedPanel.activeSelf);
	}

	[Fact]
	public void Crash() {
		GameManager manager = Manager();
		FallOffDetector edge = Make<FallOffDetector>("Edge");
		// This colBody entry comes before any vehicle exists and must leave the failed panel
		// hidden.
		Enter(edge, "colBody");
		PlayerPrefs.SetInt("VehicleNo", 1);
		vehicleController vehicle = Make<vehicleController>("Vehicle");
		vehicle.transform.position = new Vector3(4, 5, 6);
		Enter(edge, "wheel");
		Assert.False(manager.levelFailedPanel.activeSelf);
		Enter(edge, "colBody", "colBody");
		// One logged Awake and a Wreck1 clone show that VehicleNo 1 picked the second wreck and
		// cloned it once.
		Assert.Equal("Awake ", Receiver.got);
		Assert.Equal(vehicle.transform.position, GameObject.Find("Wreck1(Clone)").transform.position);
		Assert.False(vehicle.gameObject);
		Assert.True(manager.levelFailedPanel.activeSelf);
	}

	static T OnButton<T>() where T : Component {
		GUITexture texture = Make<GUITexture>("Button");
		texture.transform.position = new Vector3(0.5f, 0.5f, 0);
		// Position (0.5, 0.5) scales to (400, 240) on the 800×480 screen, and the inset makes the
		// rect run from x 350 to 450 and from y 220 to 260.
		texture.pixelInset = new Rect(-50, -20, 100, 40);
		return texture.gameObject.AddComponent<T>();
	}

	static void Click(float x, float y) {
		Input.Press(new Vector3(x, y, 0));
		// Engine.Frame clears the press, so it lasts one frame.
		Engine.Frame(0.1f);
	}

	[Fact]
	public void Leaderboard() {
		OnButton<GoogleLead>();
		Click(400, 240);
		Make<JGameServices>("Services");
		OnButton<GoogleLead>();
		// (200, 240) is left of the rect and (420, 250) is inside it. Two buttons now cover that
		// rect, and the board must still show only once in total.
		Click(200, 240);
		Click(420, 250);
		Assert.Equal(1, Printed("Leaderboard shown"));
	}

	[Fact]
	public void GuiButton() {
		GuiButtonCaller caller = OnButton<GuiButtonCaller>();
		caller.MessageObj = Make<Receiver>("Target").gameObject;
		caller.messageToSend = "AnimateIn";
		// y 300 lies above the rect's top at 260, so only the second click sends AnimateIn.
		Click(400, 300);
		Click(400, 240);
		Assert.Equal("Awake In ", Receiver.got);
	}

	[Fact]
	public void ScrollingSet() {
		SetToSet set = Make<SetToSet>("Set");
		set.speed = 10;
		(set.forwardSet = new GameObject("Forward")).transform.localPosition = new Vector3(0, 0, -4);
		set.transform.localPosition = new Vector3(0, 0, 15);
		Engine.Frame(0.25f);
		// Speed 10 over 0.25 s moves the set 2.5 along z, from 15 to 17.5.
		Assert.Equal(17.5f, set.transform.localPosition.z);
		Engine.Frame(0.5f);
		// The next 0.5 s frame would reach 22.5, but the set is expected at -28, behind the
		// forward set at -4.
		Assert.Equal(new Vector3(0, 0, -28), set.transform.localPosition);
	}
}
