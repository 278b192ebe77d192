using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what a user's taps, drags and typing would do, from typed commands, and runs one frame after
/// each command. Paths are names joined by '/', from the scene's root; a number picks a child by its
/// place.
/// </summary>
public class CommandHost
{
	public const float FrameSeconds = 1f / 30f;

	readonly GameObject root;

	/// <summary>
	/// Runs the first frame, where every Start of the scene runs.
	/// </summary>
	public CommandHost(GameObject root)
	{
		this.root = root;
		Engine.RunFrame(FrameSeconds);
	}

	/// <summary>
	/// Runs one command and then one frame, and returns what the command printed.
	/// </summary>
	public string Run(string line)
	{
		StringBuilder output = new StringBuilder();
		try
		{
			Execute(line.Trim(), output);
		}
		catch (Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			output.AppendLine("error: " + e.GetType().Name + ": " + e.Message);
		}
		Engine.RunFrame(FrameSeconds);
		return output.ToString();
	}

	void Execute(string line, StringBuilder output)
	{
		if (line.Length == 0 || line.StartsWith("#"))
			return;
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : null;
		switch (words[0])
		{
			case "show":
				GameObject shown = rest == null ? root : Find(rest);
				if (shown.activeInHierarchy)
					Show(shown, 0, output);
				else
					output.AppendLine(rest + " is hidden");
				break;
			case "set":
				string[] pathAndValue = rest.Split(' ', 2);
				Set(Find(pathAndValue[0]), pathAndValue.Length > 1 ? pathAndValue[1] : string.Empty);
				break;
			case "keyboard":
				TouchScreenKeyboard keyboard = TouchScreenKeyboard.current;
				if (keyboard == null || keyboard.done || keyboard.wasCanceled)
					throw new InvalidOperationException("no keyboard is open");
				keyboard.text = rest ?? string.Empty;
				keyboard.done = true;
				break;
			case "wait":
				float seconds = float.Parse(rest, CultureInfo.InvariantCulture);
				for (float waited = 0; waited < seconds; waited += FrameSeconds)
					Engine.RunFrame(FrameSeconds);
				break;
			default:
				string[] methodAndArgument = (rest ?? string.Empty).Split(' ', 2);
				Tap(Find(words[0]), methodAndArgument[0], methodAndArgument.Length > 1 ? methodAndArgument[1] : null);
				break;
		}
	}

	public GameObject Find(string path)
	{
		Transform current = root.transform;
		foreach (string name in path.Split('/'))
		{
			Transform next = null;
			for (int i = 0; i < current.childCount && next == null; i++)
			{
				if (current.GetChild(i).gameObject.name == name)
					next = current.GetChild(i);
			}
			int place;
			if (next == null && int.TryParse(name, out place) && place >= 0 && place < current.childCount)
				next = current.GetChild(place);
			if (next == null)
				throw new KeyNotFoundException("no object at " + path);
			current = next;
		}
		return current.gameObject;
	}

	/// <summary>
	/// The public method of that name on the first component that has it, or on the object itself.
	/// </summary>
	void Tap(GameObject target, string methodName, string argument)
	{
		List<object> candidates = new List<object>(target.GetComponents<Component>());
		candidates.Add(target);
		int argumentCount = argument == null ? 0 : 1;
		foreach (object candidate in candidates)
		{
			foreach (MethodInfo method in candidate.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				ParameterInfo[] parameters = method.GetParameters();
				object value = null;
				if (method.Name == methodName && parameters.Length == argumentCount && (argumentCount == 0 || TryConvert(argument, parameters[0].ParameterType, out value)))
				{
					method.Invoke(candidate, argumentCount == 0 ? null : new object[] { value });
					return;
				}
			}
		}
		throw new KeyNotFoundException("no method " + methodName + (argument == null ? "" : " taking '" + argument + "'") + " on " + target.name);
	}

	static bool TryConvert(string text, Type type, out object value)
	{
		value = null;
		if (type == typeof(string))
			value = text;
		else if (type == typeof(int) && int.TryParse(text, out int integer))
			value = integer;
		else if (type == typeof(float) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
			value = number;
		else if (type == typeof(bool) && bool.TryParse(text, out bool flag))
			value = flag;
		else if (type.IsEnum && Enum.TryParse(type, text, out object member))
			value = member;
		return value != null;
	}

	/// <summary>
	/// Typing into a field ends its edit; a slider is dragged; a toggle is flipped. Each fires the
	/// events the engine fires.
	/// </summary>
	static void Set(GameObject target, string value)
	{
		InputField field = target.GetComponent<InputField>();
		Slider slider = target.GetComponent<Slider>();
		Toggle toggle = target.GetComponent<Toggle>();
		if (field != null)
		{
			field.text = value;
			field.onEndEdit.Invoke(value);
		}
		else if (slider != null)
			slider.value = float.Parse(value, CultureInfo.InvariantCulture);
		else if (toggle != null)
			toggle.isOn = bool.Parse(value);
		else
			throw new KeyNotFoundException("nothing to set on " + target.name);
	}

	/// <summary>
	/// The screen: active objects as an indented tree, with texts in quotes, field texts in brackets,
	/// slider values after '=', toggles on or off, colours of images and buttons that are not white,
	/// and buttons that can't be pressed.
	/// </summary>
	static void Show(GameObject gameObject, int depth, StringBuilder output)
	{
		StringBuilder line = new StringBuilder(new string(' ', depth * 2) + gameObject.name);
		foreach (Component component in gameObject.GetComponents<Component>())
		{
			if (component is Text text)
				line.Append(" \"" + text.text + "\"");
			else if (component is InputField field)
				line.Append(" [" + field.text + "]");
			else if (component is Slider slider)
				line.Append(" =" + slider.value.ToString(CultureInfo.InvariantCulture));
			else if (component is Toggle toggle)
				line.Append(toggle.isOn ? " on" : " off");
			else if (component is Image image && image.color != Color.white)
				line.Append(" " + Hex(image.color));
			if (component is Selectable selectable && selectable.colors.normalColor != Color.white)
				line.Append(" " + Hex(selectable.colors.normalColor));
			if (component is Selectable pressable && !pressable.interactable)
				line.Append(" (disabled)");
		}
		output.AppendLine(line.ToString());
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			GameObject child = gameObject.transform.GetChild(i).gameObject;
			if (child.activeSelf)
				Show(child, depth + 1, output);
		}
	}

	static string Hex(Color color)
	{
		return "#" + ((int)Math.Round(color.r * 255)).ToString("X2") + ((int)Math.Round(color.g * 255)).ToString("X2") + ((int)Math.Round(color.b * 255)).ToString("X2");
	}
}
