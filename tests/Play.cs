// Starts the game through the start program, as a player would, with a fresh save folder.
using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public GameHost Host;
	public string Log = "";

	public Play(bool boot = true)
	{
		Directory.CreateDirectory(Folder);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Folder);
		if (boot) Start();
	}

	// A new start of the game on the same save folder, from scene 0 or the one given.
	public void Start(int scene = GlobalDefine.UI_Scene)
	{
		Host = new GameHost();
		Host.Boot(scene);
	}

	// A returning player on the title screen: a first start (whose save gets setup), a quit, a new start.
	public static Play Returning(Action<PlayerData> setup = null)
	{
		Play p = new Play();
		p.Do("wait 4");
		if (setup != null) setup(PlayerDataManager.instance.playerData);
		p.Do("quit");
		p.Start();
		p.Do("wait 4");
		return p;
	}

	// A returning player on the hub, its login reward and sale offer closed; tables may change the
	// tables read at the start.
	public static Play Hub(Action<PlayerData> setup = null, Action tables = null)
	{
		Play p = Returning(d => { d.hasShowRate = d.hasShowBoxTutorial = true; if (setup != null) setup(d); });
		if (tables != null) tables();
		p.Do("tap playButton", "wait 1", "tap DailyRewardView/closeBt", "tap SaleView/closeBt");
		return p;
	}

	// Runs typed commands, one a line, and returns what they printed.
	public string Do(params string[] lines)
	{
		string output = "";
		foreach (string line in lines) output += Host.Do(line);
		Log += output;
		return output;
	}

	public string Screen() { return Host.Screen(); }

	public void Dispose()
	{
		if (!Host.Ended) Host.Shutdown();
		try { Directory.Delete(Folder, true); } catch (IOException) { }
	}
}
