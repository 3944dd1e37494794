// The start. It plays Unity's part for src/gameplan.cs and no more: it builds the stage scene as
// the Unity scene would, starts gameplan, runs its frames and hands it the player's triggers, keys
// and button presses, read from standard input one command a line. After each command it prints
// one line of what the stage shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>The stage scene, built as the Unity scene would build it.</summary>
public class Stage
{
	public const double Frame = 0.02;
	public static readonly string[] Vehicles = { "hummer", "pickup", "vego", "pickup4x4", "nissan" };
	static readonly FieldInfo[] fields = typeof(gameplan).GetFields(BindingFlags.Public | BindingFlags.Instance);

	public readonly gameplan plan;
	readonly List<Collider> triggers = new List<Collider>();
	readonly List<GameObject> entered = new List<GameObject>();

	/// <summary>
	/// gameplan on a GameObject of its own, and one GameObject for each of its public GameObject
	/// fields, named after the field and inactive but for the five targets and the passenger pas1.
	/// Its Text, Light, Animator and AudioSource fields each get a GameObject with that component.
	/// </summary>
	Stage()
	{
		plan = new GameObject("gameplan").AddComponent<gameplan>();
		foreach (var field in fields)
		{
			if (field.FieldType == typeof(GameObject))
			{
				var obj = new GameObject(field.Name);
				obj.SetActive(field.Name.StartsWith("target") || field.Name == "pas1");
				field.SetValue(plan, obj);
			}
			else if (field.FieldType.IsSubclassOf(typeof(Component)))
				field.SetValue(plan, new GameObject(field.Name).AddComponent(field.FieldType));
		}
		plan.pas1.AddComponent<SWS.splineMove>();
		plan.pas1.AddComponent<Animation>();
		plan.lite.intensity = 1;
		plan.timertext.color = new Color(1, 1, 1, 1);
	}

	/// <summary>Loads the stage scene as `scene`, builds it and calls Start.</summary>
	public static Stage Start(int scene = 2)
	{
		Engine.Load(scene);
		var stage = new Stage();
		stage.plan.gameObject.SendMessage("Start");
		return stage;
	}

	/// <summary>
	/// Carries out the scene load that gameplan asked for: the stage scene is built anew and started;
	/// scene 1, the menu, is not part of this code, so no stage is left.
	/// </summary>
	public static Stage LoadAsked(Stage stage)
	{
		if (Application.levelAsked is not int scene)
			return stage;
		if (scene != 1)
			return Start(scene);
		Engine.Load(scene);
		return null;
	}

	/// <summary>
	/// Runs frames for that long. In each, the vehicle stays in each trigger that it is in; physics
	/// steps on scaled time, so it does not while time is frozen.
	/// </summary>
	public void Wait(double seconds)
	{
		for (var frame = 0; frame < Math.Round(seconds / Frame); frame++)
		{
			if (Time.timeScale > 0)
				foreach (var trigger in triggers.ToList())
					plan.gameObject.SendMessage("OnTriggerStay", trigger);
			Engine.Step(Frame);
		}
	}

	/// <summary>The vehicle drives into a trigger tagged `tag`, and stays in it unless it was destroyed.</summary>
	public Collider Enter(string tag)
	{
		var trigger = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
		triggers.Add(trigger);
		entered.Add(trigger.gameObject);
		plan.gameObject.SendMessage("OnTriggerEnter", trigger);
		if (trigger.gameObject.destroyed)
			triggers.Remove(trigger);
		return trigger;
	}

	/// <summary>The vehicle leaves the trigger tagged `tag`, if it is in one.</summary>
	public void Leave(string tag)
	{
		var trigger = triggers.FirstOrDefault(t => t.gameObject.tag == tag);
		if (trigger == null)
			return;
		triggers.Remove(trigger);
		plan.gameObject.SendMessage("OnTriggerExit", trigger);
	}

	/// <summary>The key is held for one frame.</summary>
	public void Key(KeyCode key)
	{
		Input.held.Add(key);
		Wait(Frame);
		Input.held.Remove(key);
	}

	public override string ToString()
	{
		var objects = fields.Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(plan)).ToList();
		var colour = plan.timertext.color == Color.red ? "red" : plan.timertext.color == Color.blue ? "blue" : "white";
		return $"countdown \"{plan.countGo.text}\" | clock {plan.timertext.text} {colour}"
			+ $" | active: {string.Join(" ", objects.Where(o => o.activeSelf && !o.destroyed).Select(o => o.name))}"
			+ $" | destroyed: {string.Join(" ", objects.Concat(entered).Where(o => o.destroyed).Select(o => o.name))}"
			+ $" | bonus \"{plan.bonus.text}\" | light {plan.lite.intensity:0.###}"
			+ $" | door {(plan.door.GetBool("openDoor") ? "open" : "shut")}"
			+ $" | passenger {(plan.pas1.GetComponent<SWS.splineMove>().moving ? "walking" : "standing")}"
			+ $" | addcoins {plan.addcoins} | " + Globals();
	}

	/// <summary>What outlives a scene: time, sound, speedlow, levelselectnext and PlayerPrefs.</summary>
	public static string Globals()
	{
		var keys = new[] { "level" }.Concat(Vehicles).Concat(new[] { "coins", "lvllock" })
			.Concat(Enumerable.Range(1, 12).Select(n => "star" + n)).Where(PlayerPrefs.HasKey);
		return $"timeScale {Time.timeScale} | volume {AudioListener.volume} | speedlow {gameplan.speedlow}"
			+ (gameplan.levelselectnext ? " | levelselectnext" : "")
			+ $" | prefs: {string.Join(" ", keys.Select(k => k + "=" + PlayerPrefs.GetInt(k)))}";
	}
}

public static class Program
{
	const string Usage = "commands: level N | vehicle hummer|pickup|vego|pickup4x4|nissan | start [SCENE] | wait SECONDS"
		+ " | enter TAG | leave TAG | key Escape | press showpausepanel|resume|restart|mainmenu|nextlevel";

	public static void Main()
	{
		Stage stage = null;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			var arg = words.Length > 1 ? words[1] : null;
			var scene = 2;
			switch (words[0])
			{
				case "level" when int.TryParse(arg, out var level):
					PlayerPrefs.SetInt("level", level);
					break;
				case "vehicle" when Stage.Vehicles.Contains(arg):
					PlayerPrefs.SetInt(arg, 1);
					break;
				case "start" when arg == null || int.TryParse(arg, out scene):
					stage = Stage.Start(scene);
					break;
				case "wait" when stage != null && double.TryParse(arg, out var seconds):
					stage.Wait(seconds);
					break;
				case "enter" when stage != null && arg != null:
					stage.Enter(arg);
					break;
				case "leave" when stage != null && arg != null:
					stage.Leave(arg);
					break;
				case "key" when stage != null && Enum.TryParse<KeyCode>(arg, out var key):
					stage.Key(key);
					break;
				case "press" when stage != null && typeof(gameplan).GetMethod(arg ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes) is MethodInfo button:
					button.Invoke(stage.plan, null);
					break;
				default:
					Console.WriteLine(Usage);
					continue;
			}
			stage = Stage.LoadAsked(stage);
			if (stage != null)
				Console.WriteLine(stage);
			else
				Console.WriteLine((Application.loadedLevel == 1 ? "scene 1, the menu, is not part of this code" : "no stage started") + " | " + Stage.Globals());
		}
	}
}
