/*
 * Blinks the attached Image by ping-ponging its alpha between 0 and 1, each sweep taking
 * 1/flickeringSpeed seconds.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class FlickeringObject : MonoBehaviour 
{
	public Image img;
	public float flickeringSpeed = 1;
	private Color color;

	void Start()
	{
		img = gameObject.GetComponent<Image>();
	}
	void Update () 
	{
		color = img.color;
		color.a = Mathf.PingPong (Time.time * flickeringSpeed, 1);
		img.color = color;
	}
}
