using System;
using UnityEngine;
using UnityEngine.UI;

// Plays the engine's part: joins the scripts as the scenes do, runs frames, delivers triggers.
public class Program {

	static void Main() {
		SplashLoader splash = Make<SplashLoader>("Splash");
		splash.bg = Make<GUITexture>("Background");
		splash.loadingText = Make<Text>("LoadingText");
		// Frames of 0.1 s run until Application.LoadLevel names the level Menu. A text is printed
		// each time it differs from the last one printed, and a starting null prints nothing.
		for (string shown = null; Application.loadedLevelName != "Menu"; Engine.Frame(0.1f))
			if (splash.loadingText.text != shown)
				Console.WriteLine(shown = splash.loadingText.text);
		Console.WriteLine("Level: " + Application.loadedLevelName);
		BigAd();
		Level();
	}

	/// <summary>
	/// AddComponent runs Awake at once, so the fields a caller sets afterwards are in place before
	/// Start, which waits for the next Engine.Frame.
	/// </summary>
	static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	static void BigAd() {
		JAdsHandler ads = Make<JAdsHandler>("Ads");
		BigAd2017 bigAd = ads.gameObject.AddComponent<BigAd2017>();
		Transform canvas = new GameObject("Canvas").transform;
		canvas.parent = ads.transform;
		(bigAd.GuiTextuerHolder = Make<GUITexture>("GuiTextuerHolder").gameObject).transform.parent = canvas;
		(bigAd.MObj = Make<RectTransform>("MObj").gameObject).transform.parent = canvas;
		bigAd.MObj.AddComponent<Image>();
		bigAd.MObj.AddComponent<Button>();
		// Waits at most 100 frames, or 10 simulated seconds, for canShow, and shows the ad either
		// way.
		for (int i = 0; i < 100 && !bigAd.canShow; i++)
			Engine.Frame(0.1f);
		bigAd.ShowBigAd();
		Console.WriteLine($"showBanner {ads.showBanner}, showExit {ads.showExit}, showMoreGames {ads.showMoreGames}, closeUrl {ads.closeUrl}");
		bigAd.allAdsPic[bigAd.currentUrlNo].GetComponent<Button>().onClick.Invoke();
		bigAd.OnClickAble();
	}

	static void Level() {
		GameManager manager = Make<GameManager>("GameManager");
		manager.levelCompletedPanel = Hidden("LevelCompleted");
		manager.levelFailedPanel = Hidden("LevelFailed");
		manager._vehicleDestructors = new GameObject[] { Hidden("Wreck") };
		Collider body = Make<vehicleController>("colBody").gameObject.AddComponent<Collider>();
		Component[] passed = { Make<CoinHandler>("Star"), Make<DollarHandler>("Coin"), Make<DestinationController>("Finish") };
		Engine.Frame(0.1f);
		foreach (Component c in passed)
			c.gameObject.SendMessage("OnTriggerEnter", body);
		Engine.Frame(0.1f);
		Console.WriteLine($"stars {GameData.starCollected}, coins {GameData.GetCoins()}, level completed {manager.levelCompletedPanel.activeSelf}, level failed {manager.levelFailedPanel.activeSelf}");
	}

	static GameObject Hidden(string name) {
		GameObject hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}
}
