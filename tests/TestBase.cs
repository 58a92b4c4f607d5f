using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example afresh at a scene, as a player would start the program.
public abstract class TestBase
{
	protected static void Start(string scene, SystemLanguage language = SystemLanguage.English, Action prefs = null)
	{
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

	protected static string Text(string name) => Object.FindObjectsOfType<UnityEngine.UI.Text>().FirstOrDefault(t => t.name == name)?.text;
}
