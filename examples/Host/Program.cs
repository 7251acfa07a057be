using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Loads the game's first scene, then does one thing the player does for each typed line:
// "wait S", "tap X Y", "key NAME", "slider V", or the name of a button's method (with an optional string argument).
public static class Program {
	public static void Main()
	{
		Scenes.Register();
		Engine.Load("Splash");
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "")
				continue;
			try
			{
				Do(line.Trim());
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
			Show();
		}
	}

	static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "wait")
		{
			Engine.Run(Number(words[1]));
			return;
		}
		if (words[0] == "tap")
			Engine.Tap(Number(words[1]), Number(words[2]));
		else if (words[0] == "key")
			Engine.Press(Enum.Parse<KeyCode>(words[1]));
		else if (words[0] == "slider")
			Scenes.Find<Slider>().value = Number(words[1]);
		else
			Scenes.Press(words[0], words.Length > 1 ? line.Substring(words[0].Length).Trim() : null);
		Engine.Frame();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The scene's name and the texts of its active Texts.
	static void Show()
	{
		List<string> texts = new List<string>();
		foreach (GameObject o in Engine.Objects)
			if (o.activeInHierarchy && o.GetComponent<Text>() != null)
				texts.Add(o.GetComponent<Text>().text);
		Console.WriteLine("[" + Application.loadedLevelName + "] " + string.Join(" | ", texts));
	}
}
