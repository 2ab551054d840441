// Stand-in for Unity's player: loads the scenes, runs the frames and takes the player's input from the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// The first argument, if given, names the prefs file. One frame runs before the first screen
	/// and one more after each accepted command; a rejected command prints the help and runs no
	/// frame.
	/// </summary>
	public static void Main(string[] args)
	{
		PlayerPrefs.Open(args.Length > 0 ? args[0] : "playerprefs.txt");
		Scenes.Register();
		Engine.Load("MainMenu");
		Engine.Step();
		Show();
		string line;
		// The word quit ends the loop without an echo or a frame. End of input or
		// Engine.QuitRequested also ends it.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") return;
			Console.WriteLine("> " + line);
			if (!Command(words)) continue;
			Engine.Step();
			Show();
		}
	}

	static void Show()
	{
		Console.WriteLine(Screen());
		if (Engine.SceneName == "SlideScene" && GameMaster.Instance) {
			var next = new[] { "-", "-", "-", "-" };
			// The slot is the item's x cast to int, so x = 2.5 fills slot 2. The name loses its
			// Next prefix and its (Clone) suffix.
			foreach (var item in Engine.Find<NexItem>())
				next[(int)item.transform.position.x] = item.name.Replace("Next", "").Replace("(Clone)", "");
			Console.WriteLine("Next: " + string.Join(" ", next));
			GameMaster.Instance.PrintMatrix();
		}
	}

	static bool Command(string[] words)
	{
		// numbers[i] is words[i + 1] parsed, or NaN if it does not parse. NaN >= 0 is false, so
		// wait also rejects a non-number.
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
		switch (words[0]) {
			case "click" when words.Length == 2: Click(words[1]); return true;
			case "slider" when words.Length == 3 && !float.IsNaN(numbers[1]): SetSlider(words[1], numbers[1]); return true;
			case "drag" when words.Length == 5 && !numbers.Any(float.IsNaN): Drag(numbers[0], numbers[1], numbers[2], numbers[3]); return true;
			case "key" when words.Length == 2 && words[1] == "escape": Input.PressKey(KeyCode.Escape); return true;
			case "wait" when words.Length == 2 && numbers[0] >= 0: Wait(numbers[0]); return true;
		}
		Console.WriteLine("Commands: click NAME, slider NAME VALUE, drag X1 Y1 X2 Y2, key escape, wait SECONDS, quit");
		return false;
	}

	public static void Click(string name)
	{
		// Only active buttons count. Of several with one name, the last one created is pressed.
		var button = Engine.Find<Button>().LastOrDefault(b => b.name == name);
		if (button == null)
			Console.WriteLine("No button " + name + " is shown");
		else if (!button.interactable)
			Console.WriteLine(name + " is not interactable");
		else
			button.onClick();
	}

	public static void SetSlider(string name, float value)
	{
		var slider = Engine.Find<Slider>().LastOrDefault(s => s.name == name);
		if (slider == null) {
			Console.WriteLine("No slider " + name + " is shown");
			return;
		}
		slider.value = value;
		// The handler takes no argument and runs once the new value is stored.
		slider.onValueChanged?.Invoke();
	}

	public static void Drag(float x1, float y1, float x2, float y2)
	{
		// Two frames pass between press and release: one sees the press and one sees the moved
		// pointer.
		Input.Press(new Vector3(x1, y1, 0));
		Engine.Step();
		Input.mousePosition = new Vector3(x2, y2, 0);
		Engine.Step();
		Input.Release();
	}

	public static void Wait(float seconds)
	{
		// With a fixedDeltaTime of 0.02, wait 1 runs 50 frames and wait 0.005 runs none. Frames
		// still run at timeScale 0, though Time.time then stays put.
		for (int frame = (int)Math.Round(seconds / Time.fixedDeltaTime); frame > 0 && !Engine.QuitRequested; frame--)
			Engine.Step();
	}

	public static string Screen()
	{
		var lines = new List<string> { "== " + Engine.SceneName };
		foreach (var widget in Engine.Find<Behaviour>()) {
			if (widget is Text text) lines.Add(text.name + ": " + text.text);
			if (widget is Button button) lines.Add("[" + button.name + "]" + (button.interactable ? "" : " (disabled)"));
			if (widget is Slider slider) lines.Add(slider.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture) + "/" + slider.maxValue.ToString(CultureInfo.InvariantCulture));
		}
		return string.Join(Environment.NewLine, lines);
	}
}
