using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the console host does: its scene, its typed commands, simulated time.
/// </summary>
public abstract class GameTestBase : IDisposable
{
	protected readonly string strData = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected readonly StringWriter swConsole = new StringWriter();
	private readonly TextWriter twOld = Console.Out;

	protected GameTestBase()
	{
		Console.SetOut(swConsole);
		AdsManager.instance = new AdsManager();
		Screen.width = 640;
		Screen.height = 1136;
	}

	public void Dispose()
	{
		EngineLoop.UnloadScene();
		Console.SetOut(twOld);
		try { Directory.Delete(strData, true); } catch (IOException) { }
	}

	protected GameMng gcGame { get { return GameObject.Find("Manager").GetComponent<GameMng>(); } }
	protected PPMng gcPP { get { return GameObject.Find("Manager").GetComponent<PPMng>(); } }

	/// <summary>Writes saved data as an earlier run (or the battle) left it.</summary>
	protected void seed(Dictionary<string, object> dic)
	{
		Directory.CreateDirectory(strData);
		List<string> listLines = new List<string>();
		foreach (KeyValuePair<string, object> kv in dic)
		{
			string strType = kv.Value is int ? "int" : (kv.Value is float ? "float" : "string");
			listLines.Add(kv.Key + "\t" + strType + "\t" + kv.Value);
		}
		File.WriteAllLines(Path.Combine(strData, "PlayerPrefs.txt"), listLines);
	}

	protected void launch() { Host.Launch(strData); }

	/// <summary>First launch through the opening to the game, with the help popup closed.</summary>
	protected void startGame(bool bOnlyNormalFood = true)
	{
		launch();
		if (bOnlyNormalFood) onlyNormalFood();
		for (int i = 0; i < 3; i++)
		{
			tap("OPTap");
			wait(1.5f);
		}
		wait(2f);
		tap("Help/Close");
		wait(0.5f);
	}

	/// <summary>Inspector values that take chance out: only normal food, no enemy, no video character.</summary>
	protected void onlyNormalFood()
	{
		gcGame.iFoodRRate = 0;
		gcGame.iFoodSRRate = 0;
		gcGame.fEnemyAppear = -1f;
		gcGame.fPercentScreenCMChara = -1f;
	}

	protected void run(string strCommand) { Assert.Equal(string.Empty, Host.Execute(strCommand)); }
	protected void tap(string strName) { run("tap " + strName); }
	protected void tap(GameObject go) { Assert.Equal(string.Empty, Host.Touch("OnClick", go)); }
	protected void wait(float fSeconds) { Host.Wait(fSeconds); }
	protected GameObject find(string strName) { return Host.Find(strName); }
	protected string sprite(string strName) { return find(strName).GetComponent<UISprite>().spriteName; }
	protected string label(string strName) { return find(strName).GetComponent<UILabel>().text; }

	protected bool playing(string strObject, string strClip)
	{
		foreach (AudioSource aus in find(strObject).GetComponents<AudioSource>())
		{
			if (aus.isPlaying && aus.clip != null && aus.clip.name == strClip) return true;
		}
		return false;
	}

	protected void assertNoErrors() { Assert.Empty(EngineLoop.listErrors); }
}
