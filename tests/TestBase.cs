using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example afresh at a scene, as a player would start the program.
public abstract class TestBase
{
	// The scripts' statics as a new process starts them, put back before each test.
	static readonly (FieldInfo, object)[] Statics = typeof(Inventory).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null))).ToArray();

	protected static void Start(string scene, SystemLanguage language = SystemLanguage.English, Action prefs = null)
	{
		foreach (var (field, value) in Statics)
			field.SetValue(null, value is Array a ? a.Clone() : value);
		Application.systemLanguage = language;
		Scenes.Setup();
		prefs?.Invoke();
		Host.Load(scene);
	}

	protected static void Do(params string[] lines)
	{
		foreach (var line in lines) Assert.True(Host.Do(line), line);
	}

	protected static T Find<T>() where T : class => Object.FindObjectOfType<T>();

	protected static GameObject Obj(string name) => GameObject.Find(name);

	protected static string Scene => Engine.LoadedSceneNames.First();

	protected static string Text(string name) => Object.FindObjectsOfType<UnityEngine.UI.Text>().FirstOrDefault(t => t.name == name)?.text;

	// Turns the player to face the given angle, in degrees clockwise from the start.
	protected static void Face(float angle)
	{
		float yaw = Find<PlayerController>().transform.eulerAngles.y;
		float turn = Mathf.Repeat(angle - yaw + 180, 360) - 180;
		Do($"axis Joystick X {turn.ToString(System.Globalization.CultureInfo.InvariantCulture)}", "axis Joystick X 0", "wait 0");
	}

	protected static void PickUp(float angle) { Face(angle); Do("press Use"); }

	protected static void Equip(string card) { Do("press Inventory", "click Grid/" + card, "click Use", "click Close"); }

}
