/*
 * Each test drives Menu only through Program's BuildScene and Command, as the example host does,
 * then reads the results from components, Menu's static fields and PlayerPrefs. Open rebuilds the
 * scene at 1080x1920 and runs its first frame. Stored values outlive Open because only the
 * constructor clears PlayerPrefs. Each "wait S" command runs whole frames, so a time check only
 * holds to within one frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Menu's jobs through the example's scene and commands; one class, so they run one at a time.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// xUnit makes a new instance for each test. DeleteAll loads any saved file first and then
	/// empties it, so no stored score, sound or tutor value carries over between tests.
	/// </summary>
	public MenuTests()
	{
		PlayerPrefs.DeleteAll();
	}

	static Menu Open()
	{
		return Program.BuildScene(1080, 1920);
	}

	/// <summary>
	/// Reads the seven ranked slots Score0 to Score6. A slot never set reads as 0.
	/// </summary>
	static int[] Scores()
	{
		return Enumerable.Range(0, 7).Select(i => PlayerPrefs.GetInt("Score" + i)).ToArray();
	}

	/// <summary>
	/// Sets only the first scores.Length slots; the later ones keep 0 from the constructor.
	/// </summary>
	static void StoreScores(params int[] scores)
	{
		for (int i = 0; i < scores.Length; i++)
			PlayerPrefs.SetInt("Score" + i, scores[i]);
	}

	[Fact]
	public void StartLaysOutTheMenuForTheScreen()
	{
		Menu menu = Open();
		// The row depends on the live network check. With a network up, the expected y is 1920 -
		// 1920/6 = 1600; without one it is 1920 - 160 = 1760, using integer division.
		int downstair = Application.internetReachability != NetworkReachability.NotReachable ? 6 : 12;
		Assert.Equal(new Vector3(540, 960, 0), menu.Play.transform.position);
		Assert.Equal(new Vector3(135, 1920 - 1920 / downstair, 0), menu.LeaderBoard.transform.position);
		Assert.Same(menu.SoundOff, menu.Sound.image.sprite);
		Assert.False(Menu.isSound);
		Assert.True(Menu.isPaused);
	}

	[Fact]
	public void HintsShowOnTheFirstStartOnly()
	{
		Open();
		Image left = GameObject.Find("Left").GetComponent<Image>();
		Image right = GameObject.Find("Right").GetComponent<Image>();
		// The two waits bracket three seconds: no hint at 2.9 seconds, the left one at 3.1. Each
		// later wait moves on by two seconds.
		Program.Command("wait 2.9");
		Assert.Equal(0, left.color.a);
		Program.Command("wait 0.2");
		Assert.Equal(155, left.color.a);
		Program.Command("wait 2");
		Assert.Equal(0, left.color.a);
		Assert.Equal(155, right.color.a);
		Program.Command("wait 2");
		Assert.Equal(0, right.color.a);
		Assert.Equal(1, PlayerPrefs.GetInt("tutor"));

		// The constructor does not run again, so tutor stays 1 and no hint appears in four
		// seconds.
		Open();
		Program.Command("wait 4");
		Assert.Equal(0, GameObject.Find("Left").GetComponent<Image>().color.a);
	}

	[Fact]
	public void PlayScoresThreePointsASecondUntilStopped()
	{
		Menu menu = Open();
		Program.Command("PlayGame");
		Program.Command("wait 10");
		// Ten seconds at three points a second gives "30".
		Assert.Equal("30", menu.Score.text);
		// Each way of stopping comes after a second of play. The score must then stay fixed for a
		// further second.
		foreach (string stop in new[] { "PauseGame", "Escape", "background" })
		{
			Program.Command("PlayGame");
			Program.Command("wait 1");
			Program.Command(stop);
			string score = menu.Score.text;
			Program.Command("wait 1");
			Assert.Equal(score, menu.Score.text);
			Assert.True(menu.Play.image.enabled);
			Assert.False(menu.Pause.image.enabled);
		}
	}

	[Fact]
	public void EndGameStoresTheScoreInRankAndPutsThePlayerBack()
	{
		StoreScores(50, 40, 30);
		Menu menu = Open();
		Program.Command("PlayGame");
		// Moving rb off the origin makes Start's reset visible.
		menu.rb.GetComponent<Transform>().position = new Vector3(3, 4, 0);
		Menu.score = 45;
		Program.Command("EndGame");
		// 45 falls between 50 and 40, so 40 and 30 each move down one rank.
		Assert.Equal(new[] { 50, 45, 40, 30, 0, 0, 0 }, Scores());
		Assert.Equal(Vector3.zero, menu.rb.GetComponent<Transform>().position);
		Assert.True(menu.Play.image.enabled);

		// With all seven slots filled and 10 the lowest, a score of 5 changes nothing.
		StoreScores(70, 60, 50, 40, 30, 20, 10);
		Program.Command("PlayGame");
		Menu.score = 5;
		Program.Command("EndGame");
		Assert.Equal(new[] { 70, 60, 50, 40, 30, 20, 10 }, Scores());
	}

	[Fact]
	public void ReloadLevelStoresTheRunAndStartsANewOne()
	{
		Menu menu = Open();
		Program.Command("PlayGame");
		Program.Command("wait 10");
		Program.Command("ReloadLevel");
		Assert.Equal(30, PlayerPrefs.GetInt("Score0"));
		Assert.Equal(0, Menu.score);
		Assert.False(Menu.isPaused);
		Assert.True(menu.Pause.image.enabled);
	}

	[Fact]
	public void PanelsOpenCloseAndSwitch()
	{
		StoreScores(70, 60, 50, 40, 30, 20, 10);
		Menu menu = Open();
		Program.Command("OpenLeaderBoard");
		Assert.Equal(string.Concat(Enumerable.Range(0, 7).Select(i => "Score " + (i + 1) + ": " + (70 - 10 * i) + "\n")), menu.Leader.text);
		Assert.True(menu.BackGround.enabled);
		Assert.True(menu.RollUp.image.enabled);
		Program.Command("OpenAbout");
		Assert.Equal(Application.productName + " v" + Application.version + "\nZalraNo@gmail.com\n", menu.Leader.text);
		// A second tap on the open panel closes it; Escape closes an open panel.
		Program.Command("OpenAbout");
		Assert.False(menu.Leader.enabled);
		Assert.False(menu.BackGround.enabled);
		Program.Command("OpenLeaderBoard");
		Program.Command("OpenLeaderBoard");
		Assert.False(menu.Leader.enabled);
		Program.Command("OpenAbout");
		Program.Command("Escape");
		Assert.False(menu.Leader.enabled);
		Assert.False(menu.IR.image.enabled);
	}

	[Fact]
	public void AboutOpensAtTheFirstTapAfterARunStartedFromIt()
	{
		Menu menu = Open();
		Program.Command("OpenAbout");
		Program.Command("PlayGame");
		Program.Command("PauseGame");
		Program.Command("OpenAbout");
		Assert.True(menu.Leader.enabled);
		Assert.EndsWith("ZalraNo@gmail.com\n", menu.Leader.text);
	}

	[Fact]
	public void SoundAndSensitivityAreReadBackAtTheNextStart()
	{
		Menu menu = Open();
		Program.Command("SoundChange");
		Assert.Same(menu.SoundOn, menu.Sound.image.sprite);
		Program.Command("Sensitivity 0.25");

		menu = Open();
		Assert.Same(menu.SoundOn, menu.Sound.image.sprite);
		Assert.True(Menu.isSound);
		Assert.Equal(0.25f, menu.Sensitivity.value);
		Program.Command("SoundChange");
		Assert.Same(menu.SoundOff, menu.Sound.image.sprite);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void EachPageLinkOpensItsOwnUrl()
	{
		Open();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string link in new[] { "GoVK", "GoToRollUp", "GoToSS", "GoToWH", "GoToIR" })
			Program.Command(link);
		// The console is restored before the assertion, so a failure message prints normally.
		Console.SetOut(console);
		// Empty entries are dropped, so only the five OpenURL lines are compared, in tap order.
		Assert.Equal(new[] { "OpenURL http://vk.com/calritia" }.Concat(new[] { "vk", "ss", "wh", "ir" }.Select(id => "OpenURL https://play.google.com/store/apps/details?id=com." + id + ".calritia")),
			output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}
}
