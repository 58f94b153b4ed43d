// The console host: plays Unity's part for the game. It builds the scenes the scripts expect,
// runs frames and passes the player's typed taps on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>Starts the game with the saved data in strDataPath.</summary>
	public static void Launch(string strDataPath)
	{
		// The data folder is created before the engine starts, so a first run with a new path
		// still has a place for saved data.
		Directory.CreateDirectory(strDataPath);
		// The engine gets the data path before the scene is built, and one frame is stepped
		// afterwards, so the scene has run a frame before the first command is read.
		EngineLoop.Start(strDataPath);
		BuildMainScene();
		EngineLoop.Step();
	}

	/// <summary>
	/// The parent is set before the active flag, so an inactive parent also hides its children.
	/// GameObject.Find and Show skip inactive objects, so hidden objects cannot be tapped or
	/// listed.
	/// </summary>
	private static GameObject create(string strName, GameObject goParent = null, bool bActive = true)
	{
		GameObject go = new GameObject(strName);
		if (goParent != null) go.transform.parent = goParent.transform;
		go.SetActive(bActive);
		return go;
	}

	private static GameObject createParticle(string strName)
	{
		// Particle holders have no parent and start inactive, so Find and Show ignore them until
		// something activates them.
		GameObject go = create(strName, null, false);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<Renderer>();
		go.AddComponent<RenderFrontThanNGUI>();
		return go;
	}

	private static GameObject createDebugButton(string strName, string strFunc, string strArg, string strLabel, float fY)
	{
		GameObject go = create(strName);
		go.transform.localPosition = new Vector3(-250f, fY, 0f);
		go.AddComponent<BoxCollider>();
		BtnMng bm = go.AddComponent<BtnMng>();
		bm.strFuncName = strFunc;
		// A null argument gives BtnMng an empty array rather than null. For example, ChangeExp
		// gets function "changeEXP" with arguments {"300"}.
		bm.strArrArg = strArg == null ? new string[0] : new[] { strArg };
		// The caption sits on a child named Label, which Show prints as text="...".
		create("Label", go).AddComponent<UILabel>().text = strLabel;
		return go;
	}

	/// <summary>The main scene: Manager, the panels, walls, sound objects, particles and debug buttons.</summary>
	public static void BuildMainScene()
	{
		EngineLoop.BeginScene();
		create("WallTop").transform.localPosition = new Vector3(0f, 300f, 0f);
		create("WallDown").transform.localPosition = new Vector3(0f, -380f, 0f);
		create("WallLeft").transform.localPosition = new Vector3(-320f, 0f, 0f);
		create("WallRight").transform.localPosition = new Vector3(320f, 0f, 0f);
		GameObject goUIRoot = create("UI Root");
		goUIRoot.AddComponent<AudioSource>();
		GameObject[] arrPanels = new GameObject[5];
		// Panel names are one-based while the array is zero-based, so arrPanels[2] is Panel3.
		// underPopUp depends on these names.
		for (int i = 0; i < 5; i++) arrPanels[i] = create("Panel" + (i + 1), goUIRoot);
		arrPanels[2].AddComponent<UIPanel>();
		// AllNoneActive starts hidden, and Touch refuses every tap while it is active.
		GameObject goAllNoneActive = create("AllNoneActive", goUIRoot, false);
		create("BGM");
		create("Sound");
		create("CharaVoice");
		create("AdsUseDefine").AddComponent<AdsUseDefine>();
		AudioSource asEnemy = create("EnemySound").AddComponent<AudioSource>();
		asEnemy.clip = Resources.Load("Sounds/enemy") as AudioClip;

		GameObject goManager = create("Manager");
		// AdsManager.ctrlShowVideo finds this object by its tag. Execute and the tests find it by
		// its name.
		goManager.tag = "Manager";
		GameMng gcGame = goManager.AddComponent<GameMng>();
		goManager.AddComponent<PPMng>();
		goManager.AddComponent<AppMng>().AndroidReviewUrl = "market://details?id=com.example.game";
		goManager.AddComponent<SocialMng>();

		// These values stand in for the inspector; tests overwrite some of them after launch.
		gcGame.iMaxLv = 12;
		gcGame.iOpeningNum = 3;
		gcGame.iMaxHelpNum = 3;
		gcGame.iHaveMaxMoney = 99999;
		gcGame.iHaveMaxItem = 99;
		gcGame.iItemPrice = 100;
		gcGame.iMaxItemBuyNum = 1;
		gcGame.strCommonResPath = "Common/";
		gcGame.strOpeningResPath = "Opening/";
		gcGame.strGameResPath = "Game/";
		gcGame.fFoodAppearTime = 30f;
		gcGame.fFoodAppearTimeItem = 10f;
		gcGame.iFoodMaxNum = 20;
		// Each rate triple adds up to 100: 80+15+5 here and 50+35+15 for the item set.
		gcGame.iFoodNRate = 80;
		gcGame.iFoodRRate = 15;
		gcGame.iFoodSRRate = 5;
		gcGame.iFoodNRateItem = 50;
		gcGame.iFoodRRateItem = 35;
		gcGame.iFoodSRRateItem = 15;
		gcGame.fItemUseTime = 60f;
		gcGame.fEnemyAppear = 0.1f;
		gcGame.fPercentScreenCMChara = 0.1f;
		gcGame.asEnemyAppear = asEnemy;
		gcGame.goPanel1 = arrPanels[0];
		gcGame.goPanel2 = arrPanels[1];
		gcGame.goPanel3 = arrPanels[2];
		gcGame.goPanel4 = arrPanels[3];
		gcGame.goPanel5 = arrPanels[4];
		gcGame.goAllNoneActive = goAllNoneActive;
		gcGame.goCoinParticle = createParticle("CoinParticle");
		gcGame.goTapParticle = createParticle("TapParticle");
		gcGame.goAttackParticle = createParticle("AttackParticle");
		gcGame.goChangeExpLabel = createDebugButton("ChangeExp", "changeEXP", "300", "exp : 3", 500f);
		gcGame.goChangeEnemyModeLabel = createDebugButton("ChangeEnemyMode", "changeEnemyMode", null, "EnemyMode", 460f);
		// DateReset is not kept in any GameMng field; it is reached only by tapping it.
		createDebugButton("DateReset", "dateReset", null, "DateReset", 420f);
		EngineLoop.EndScene();
	}

	/// <summary>BlackScene: the battle's countdown, 3-2-1-Start, then the battle.</summary>
	public static void BuildBlackScene()
	{
		EngineLoop.BeginScene();
		create("Sound");
		GameObject goCountDown = create("CountDown");
		goCountDown.AddComponent<UISprite>();
		CountDownMng cdm = goCountDown.AddComponent<CountDownMng>();
		TweenPosition[] arrTwp = new TweenPosition[3];
		TweenAlpha[] arrTwa = new TweenAlpha[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject goPiece = create("Piece" + (i + 1), goCountDown);
			goPiece.AddComponent<UISprite>();
			arrTwp[i] = goPiece.AddComponent<TweenPosition>();
			arrTwa[i] = goPiece.AddComponent<TweenAlpha>();
			// Each piece's alpha tween ends at 0.
			arrTwa[i].to = 0f;
		}
		// Start begins inactive, so Show lists it only once it is activated.
		GameObject goStart = create("Start", goCountDown, false);
		goStart.AddComponent<UISprite>().spriteName = "Fight_Start";
		// The names must match CountDownMng's fields exactly. Otherwise GetField returns null and
		// the SetValue call throws.
		setField(cdm, "evStry", create("EventStory").AddComponent<EventStory>());
		setField(cdm, "goStart", goStart);
		setField(cdm, "twpArray", arrTwp);
		setField(cdm, "twaArray", arrTwa);
		EngineLoop.EndScene();
	}

	/// <summary>Sets a serialized field as the scene file would.</summary>
	private static void setField(object target, string strName, object value)
	{
		// Public and non-public instance fields are searched, so private serialized fields can be
		// set too.
		target.GetType().GetField(strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	/// <summary>Runs simulated time; a level the game asks for is built in place of the scene.</summary>
	public static void Wait(float fSeconds)
	{
		// The 0.001 keeps float rounding from adding a frame. With a step of 0.02, 0.1 s gives 5
		// frames even if the division comes out just above 5.
		int iFrames = (int)Math.Ceiling(fSeconds / EngineLoop.fStep - 0.001f);
		for (int i = 0; i < iFrames; i++)
		{
			EngineLoop.Step();
			// The level request is checked after each frame, so a scene asked for during a frame
			// is built before the next one. Any level name other than BlackScene rebuilds the main
			// scene.
			string strLevel = EngineLoop.TakeLevelRequest();
			if (strLevel == null) continue;
			Console.WriteLine("Level: " + strLevel);
			if (strLevel == "BlackScene") BuildBlackScene();
			else BuildMainScene();
		}
	}

	/// <summary>An active object by name or path; a prefab's instance, "Name(Clone)", by its plain name too.</summary>
	public static GameObject Find(string strName)
	{
		GameObject go = GameObject.Find(strName);
		if (go != null) return go;
		int iSlash = strName.IndexOf('/');
		// Only the first path segment gets the suffix. "Help/Close" is retried as
		// "Help(Clone)/Close", and "OPTap" as "OPTap(Clone)".
		return GameObject.Find(iSlash < 0 ? strName + "(Clone)" : strName.Substring(0, iSlash) + "(Clone)" + strName.Substring(iSlash));
	}

	public static string Touch(string strMessage, string strName)
	{
		GameObject go = Find(strName);
		// On failure a message comes back instead of an empty string, and the tests' run() treats
		// that as a failed step.
		return go == null ? "no active object " + strName : Touch(strMessage, go);
	}

	/// <summary>Sends a touch message to an active object, as the UI camera would: not while
	/// AllNoneActive or a fade covers the screen, nor under Panel1-3 while a popup's PopUpBgBlack
	/// covers them, nor where the object's collider is off. Pending Starts run first, as in Unity
	/// a tap is read in a frame's Update.</summary>
	public static string Touch(string strMessage, GameObject go)
	{
		EngineLoop.RunStarts();
		// AllNoneActive is looked up by its exact name, with no clone fallback, because the host
		// builds it itself.
		if (GameObject.Find("AllNoneActive") != null) return "blocked: the screen is not taking taps now";
		if (Find("FadeInOut") != null) return "blocked: a fade covers the screen";
		// Objects in Panel4 and Panel5 still take taps while the popup backdrop is up.
		if (Find("PopUpBgBlack") != null && underPopUp(go.transform)) return "blocked: a popup covers " + go.name;
		BoxCollider bc = go.GetComponent<BoxCollider>();
		// An object with no BoxCollider counts as responsive.
		if (bc != null && !bc.enabled) return go.name + " does not respond";
		go.SendMessage(strMessage);
		// One frame is run after the message, so the tap's effects take place before the command
		// returns its empty success string.
		Wait(EngineLoop.fStep);
		return string.Empty;
	}

	/// <summary>Whether the object lies in Panel1, Panel2 or Panel3, beneath Panel4's popups.</summary>
	private static bool underPopUp(Transform tr)
	{
		// The walk starts at the object itself and goes up through every ancestor.
		for (; tr != null; tr = tr.parent)
		{
			if (tr.gameObject.name == "Panel1" || tr.gameObject.name == "Panel2" || tr.gameObject.name == "Panel3") return true;
		}
		return false;
	}

	/// <summary>One typed command; returns what the console shows for it, or null at quit.</summary>
	public static string Execute(string strLine)
	{
		// The line splits into at most two parts, so the argument keeps its spaces: "screen 640
		// 1136" gives the argument "640 1136". A blank line returns an empty string.
		string[] arr = strLine.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (arr.Length == 0) return string.Empty;
		string strArg = arr.Length > 1 ? arr[1] : string.Empty;
		GameObject goManager = GameObject.Find("Manager");
		switch (arr[0])
		{
			case "tap": return Touch("OnClick", strArg);
			case "drag": return Touch("OnDragOver", strArg);
			case "hover": return Touch("OnHover", strArg);
			// The invariant culture makes "0.5" parse the same on every locale. A non-number
			// throws.
			case "wait": Wait(float.Parse(strArg, System.Globalization.CultureInfo.InvariantCulture)); return string.Empty;
			case "pause":
			case "resume":
				if (goManager == null) return "no Manager in this scene";
				// The bool argument is true for pause and false for resume.
				goManager.SendMessage("OnApplicationPause", arr[0] == "pause");
				Wait(EngineLoop.fStep);
				return string.Empty;
			case "restart":
				// Restart rebuilds the main scene without Launch's folder step or its first frame;
				// the single Wait step stands in for that frame.
				EngineLoop.UnloadScene();
				BuildMainScene();
				Wait(EngineLoop.fStep);
				return string.Empty;
			case "screen":
				// Both sizes are needed; with only one, arrSize[1] throws.
				string[] arrSize = strArg.Split(' ');
				Screen.width = int.Parse(arrSize[0]);
				Screen.height = int.Parse(arrSize[1]);
				return string.Empty;
			case "show": return Show();
			// Returning null tells Program's read loop to stop.
			case "quit": EngineLoop.UnloadScene(); return null;
			default: return "commands: tap|drag|hover NAME, wait SECONDS, pause, resume, restart, screen W H, show, quit";
		}
	}

	/// <summary>The active objects, indented by depth, with sprite names, label texts and playing clips.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in EngineLoop.AllObjects())
		{
			// Only root objects start a tree; their children are reached by recursion in showTree.
			if (go.transform.parent == null) showTree(go, 0, sb);
		}
		return sb.ToString().TrimEnd();
	}

	private static void showTree(GameObject go, int iDepth, StringBuilder sb)
	{
		// An inactive object hides its whole subtree from the listing.
		if (!go.activeInHierarchy) return;
		sb.Append(new string(' ', iDepth * 2)).Append(go.name);
		UISprite uis = go.GetComponent<UISprite>();
		if (uis != null && uis.spriteName != string.Empty) sb.Append(" sprite=").Append(uis.spriteName);
		UILabel uil = go.GetComponent<UILabel>();
		if (uil != null) sb.Append(" text=\"").Append(uil.text).Append('"');
		foreach (AudioSource aus in go.GetComponents<AudioSource>())
		{
			// Every playing source that has a clip is listed, so an object can show several clips.
			if (aus.isPlaying && aus.clip != null) sb.Append(" playing=").Append(aus.clip.name);
		}
		BoxCollider bc = go.GetComponent<BoxCollider>();
		// "(off)" marks the same disabled collider that makes Touch answer "does not respond".
		if (bc != null && !bc.enabled) sb.Append(" (off)");
		sb.AppendLine();
		for (int i = 0; i < go.transform.childCount; i++) showTree(go.transform.GetChild(i).gameObject, iDepth + 1, sb);
	}
}
