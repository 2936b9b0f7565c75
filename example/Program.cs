// The example does the Unity engine's part for Menu: builds the scene, runs frames, hands on taps
// and keys from standard input, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The objects that the screen can show, in print order.
	/// </summary>
	static readonly List<GameObject> objects = new List<GameObject>();
	static Menu menu;

	/// <summary>
	/// Starts at the screen size given (else 1080x1920), then carries out a command a line,
	/// printing the screen after each.
	/// </summary>
	static void Main(string[] args)
	{
		BuildScene(args.Length == 2 ? int.Parse(args[0]) : 1080, args.Length == 2 ? int.Parse(args[1]) : 1920);
		Console.Write(ScreenText());
		for (string line; (line = Console.ReadLine()) != null; )
		{
			Command(line);
			Console.Write(ScreenText());
		}
		Application.Quit();
	}

	/// <summary>
	/// Loads the scene anew: an object for each Menu field named after it, rb with MainScript, the
	/// transparent hints Left and Right, the menu as the game opens; then the first frame.
	/// </summary>
	public static Menu BuildScene(int width, int height)
	{
		Engine.LoadScene();
		objects.Clear();
		Screen.width = width;
		Screen.height = height;
		menu = new GameObject("Menu").AddComponent<Menu>();
		menu.rb = Make<MainScript>("rb").gameObject;
		menu.Play = Make<Button>("Play");
		menu.Reload = Make<Button>("Reload");
		menu.About = Make<Button>("About");
		menu.LeaderBoard = Make<Button>("LeaderBoard");
		menu.RollUp = Make<Button>("RollUp");
		menu.SS = Make<Button>("SS");
		menu.WH = Make<Button>("WH");
		menu.IR = Make<Button>("IR");
		menu.Pause = Make<Button>("Pause");
		menu.Sensitivity = Make<Slider>("Sensitivity");
		menu.Sensitivity.handleRect = new GameObject("Handle").GetComponent<RectTransform>();
		menu.SensetivityText = Make<Text>("SensetivityText");
		menu.Score = Make<Text>("Score");
		menu.Leader = Make<Text>("Leader");
		menu.BackGround = Make<Image>("BackGround");
		menu.Sound = Make<Button>("Sound");
		menu.SoundOff = new Sprite { name = "SoundOff" };
		menu.SoundOn = new Sprite { name = "SoundOn" };
		menu.SensBack = Make<Image>("SensBack");
		Make<Image>("Left").color = new Color32(0, 0, 0, 0);
		Make<Image>("Right").color = new Color32(0, 0, 0, 0);
		foreach (Button inPlayOrPanel in new[] { menu.Pause, menu.Reload, menu.RollUp, menu.SS, menu.WH, menu.IR })
			inPlayOrPanel.image.enabled = false;
		menu.BackGround.enabled = false;
		menu.Leader.enabled = false;
		Engine.Frame(0);
		return menu;
	}

	static T Make<T>(string name) where T : Component, new()
	{
		GameObject made = new GameObject(name);
		objects.Add(made);
		if (typeof(T) == typeof(Button))
			made.AddComponent<Image>();
		return made.AddComponent<T>();
	}

	/// <summary>
	/// A public method of Menu's name taps its button; "Sensitivity V" drags the slider; "Escape"
	/// presses the key for a frame; "wait S" runs S seconds; "background" pauses the app.
	/// </summary>
	public static void Command(string line)
	{
		string[] words = line.Split(' ');
		MethodInfo tap = typeof(Menu).GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (tap != null)
			tap.Invoke(menu, null);
		else if (words.Length == 2 && words[0] == "Sensitivity" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
		{
			menu.Sensitivity.value = value;
			menu.ChangeSensitivity();
		}
		else if (line == "Escape")
		{
			Engine.PressKey(KeyCode.Escape);
			Engine.Frame(1f / Application.targetFrameRate);
		}
		else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			for (int frame = (int)Math.Round(seconds * Application.targetFrameRate); frame > 0; frame--)
				Engine.Frame(1f / Application.targetFrameRate);
		}
		else if (line == "background")
			typeof(Menu).GetMethod("OnApplicationPause", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { true });
		else
			Console.WriteLine(line + " is not a command");
	}

	/// <summary>
	/// Each shown object's name, position, and text, sprite, value or colour.
	/// </summary>
	public static string ScreenText()
	{
		StringBuilder screen = new StringBuilder();
		foreach (GameObject shown in objects)
		{
			Image image = shown.GetComponent<Image>();
			Text text = shown.GetComponent<Text>();
			Slider slider = shown.GetComponent<Slider>();
			if (!shown.activeSelf || image != null && (!image.enabled || image.color.a == 0) || text != null && !text.enabled)
				continue;
			screen.Append(shown.name + " " + shown.GetComponent<RectTransform>().position);
			if (text != null)
				screen.Append(" \"" + text.text + "\"");
			if (image != null && image.sprite != null)
				screen.Append(" sprite " + image.sprite.name);
			if (slider != null)
				screen.Append(" value " + slider.value.ToString(CultureInfo.InvariantCulture));
			if (image != null && image.color.a < 255)
				screen.Append(" colour " + image.color);
			screen.AppendLine();
		}
		return screen.AppendLine().ToString();
	}
}
