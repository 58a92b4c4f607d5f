// The host's scenes, built in code as Unity would load them from scene files: each scene's objects with
// their scripts and inspector fields, and blank placeholder art.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Starts the engine afresh and registers the scenes, as Unity's build settings would.</summary>
	public static void Setup()
	{
		Engine.Reset();
		Engine.RegisterScene(1, "MainMenu", MainMenu);
		Engine.RegisterScene(2, "Loading", LoadingScreen);
		Engine.RegisterScene(3, "Level", Level);
		Engine.RegisterScene("Village", Village);
		Engine.RegisterScene("Bunker", Bunker);
		Engine.RegisterScene("Grid", Grid);
	}

	// ---- Scene 1: the main menu ----

	static void MainMenu()
	{
		Localisation();
		var canvas = new GameObject("Canvas", typeof(RectTransform));
		var eventSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
		var menu = new GameObject("Menu").AddComponent<Menu>();
		menu.eventSystem = eventSystem;
		// A button that is clicked becomes the selected one.
		foreach (var button in new[] { Button("Play", canvas, menu.Play, 1), Button("Exit", canvas, menu.Exit, 2), Button("ClearProgress", canvas, menu.ClearProgress, 3) })
			button.onClick.AddListener(() => menu.ChangeFirstSelected(button.transform));
		Fade(canvas);
		var theme = new GameObject("MainMenuTheme", typeof(AudioSource), typeof(DontDestroyOnLoad)).GetComponent<AudioSource>();
		theme.clip = new AudioClip("MainMenuTheme", 120);
		theme.loop = true;
		theme.Play();
		new GameObject("Ads", typeof(Adsscript));
	}

	// ---- Parts that several scenes share ----

	public static Localisation Localisation()
	{
		var localisation = new GameObject("Localisation").AddComponent<Localisation>();
		localisation.russianSource = new TextAsset(Resource("russian.txt"));
		localisation.englishSource = new TextAsset(Resource("english.txt"));
		return localisation;
	}

	static string Resource(string name)
	{
		using var reader = new StreamReader(typeof(Localisation).Assembly.GetManifestResourceStream(name));
		return reader.ReadToEnd();
	}

	static GameObject Fade(GameObject canvas) => Ui("Fade", canvas, typeof(FadeInOut));

	static GameObject Ui(string name, GameObject parent, params Type[] types)
	{
		var go = new GameObject(name, types.Prepend(typeof(RectTransform)).ToArray());
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		var label = Ui(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	// A text that shows localised string number index.
	static Text Localised(string name, GameObject parent, int index)
	{
		var label = Label(name, parent);
		label.gameObject.AddComponent<LocalisationElement>().index = index;
		return label;
	}

	// A button wired to its handler as the scene would wire it, with a localised label when index > 0.
	static Button Button(string name, GameObject parent, Action onClick, int index = 0)
	{
		var button = Ui(name, parent, typeof(Image)).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		if (index > 0) Localised(name + "Text", button.gameObject, index);
		return button;
	}
}
