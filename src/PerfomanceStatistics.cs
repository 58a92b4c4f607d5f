/*
 * Starts measuring two seconds after Start. Update adds a timeScale/deltaTime sample every frame,
 * and the FPS coroutine averages those samples every `frequency` seconds into currentFPS, which
 * sets the on-screen number and its color.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PerfomanceStatistics : MonoBehaviour
{
	public WWW www;
	public int version;
	private float maxFPS;
	/// <summary>
	/// Starts high so that the first lower reading replaces it.
	/// </summary>
	private float minFPS=3000;
	public float frequency = 0.5F;
	private float currentFPS;
	public Text fpsText;

	private float accum = 0;
	private float sumOfFPS = 0;
	private bool canCheck = false;
	private int qty = 0;
	private int frames = 0;

    void Start()
	{
		Invoke ("StartCheck", 2);
    }

	void Update()
	{
		if (canCheck) {
			if (currentFPS < minFPS) {
				minFPS = currentFPS;
			}
			if (currentFPS > maxFPS) {
				maxFPS = currentFPS;
			}
			// Example: timeScale 1 and deltaTime 0.02 add 50 to the sum.
			accum += Time.timeScale / Time.deltaTime;
			++frames;

			qty++;
			sumOfFPS += currentFPS;
		}

		if (fpsText) 
		{
			// A reading of exactly 25 or 50 matches no branch, so the text keeps its previous
			// color.
			if (currentFPS < 25) 
			{
				fpsText.color = Color.red;
			}
			else if (currentFPS > 25 && currentFPS < 50)
			{
				fpsText.color = Color.yellow;
			}
			else if (currentFPS > 50) 
			{
				fpsText.color = Color.green;
			}

			if (canCheck) 
				fpsText.text = currentFPS.ToString ("F0");
			else 
				fpsText.text = string.Empty;
		}
	}

	IEnumerator FPS(){
		for(;;){
			
			// If no frames were counted, the old value is kept to avoid a division by zero.
			if (frames > 0)
				currentFPS = accum/frames;
			accum = 0.0F;
			frames = 0;
			yield return new WaitForSeconds(frequency);
		}
	}
	void StartCheck()
	{
		StartCoroutine (FPS ());
		canCheck = true;
	}
}
