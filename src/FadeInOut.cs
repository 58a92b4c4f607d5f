/*
 * Drives a full-screen tint on the attached Image through static state, so any script can call
 * FadeIn or FadeOut without a reference, and Update then moves alpha toward 0 or 1 each frame.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Image))]
public class FadeInOut : MonoBehaviour {

	static Color fadeColor = Color.red;
	static float fadeSpeed = 0.5f;
	static float alpha = 0.5f;
	static int fadeDir = -1;//отрицательное направление - затухание

	static Image img;

	void Start()
	{
		img = gameObject.GetComponent<Image> ();
		FadeIn(Color.black, fadeSpeed);
	}
	void Update()
	{
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		// Alpha is doubled, so the image is fully opaque at alpha 0.5: FadeOut at speed 0.5 from 0
		// reaches it in one second.
		fadeColor = new Color(fadeColor.r, fadeColor.g, fadeColor.b, alpha * 2);
		img.color = fadeColor;
	}
	public static void FadeOut(Color color, float speed)
	{
		fadeDir = 1;
		fadeSpeed = speed;
		fadeColor = color;
	}
	public static void FadeIn(Color color, float speed)
	{
		fadeDir = -1;
		fadeSpeed = speed;
		fadeColor = color;
	}
}
