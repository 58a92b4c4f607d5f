// Scene 2, the loading screen.
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
	/// <summary>
	/// Wires the loading screen to its event system, labels and loader image, and adds a Start
	/// button that calls Play and starts hidden. It also gives the screen three tips in each
	/// language, with the Russian and English arrays in the same order.
	/// </summary>
	static void LoadingScreen()
	{
		Localisation();
		var canvas = new GameObject("Canvas", typeof(RectTransform));
		var eventSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
		var screen = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		screen.eventSystem = eventSystem;
		screen.advice = Label("Advice", canvas);
		screen.loading = Label("Loading", canvas);
		screen.loader = Ui("Loader", canvas);
		screen.loaderIMG = Ui("LoaderImage", screen.loader, typeof(UnityEngine.UI.Image));
		screen.startButton = Button("Start", canvas, screen.Play, 4).gameObject;
		screen.startButton.SetActive(false);
		screen.ruAdvice = new[] { "Совет: болт проверяет путь.", "Совет: прячьтесь от выброса.", "Совет: торговец покупает за 70 % цены." };
		screen.engAdvice = new[] { "Tip: a bolt tests the way.", "Tip: hide from the blowout.", "Tip: the merchant buys at 70 % of the cost." };
		Fade(canvas);
	}
}
