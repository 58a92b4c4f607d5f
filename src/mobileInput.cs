using UnityEngine;



	/// <summary>
	/// Turns a drag on the right half of the screen into a look delta.
	/// </summary>
	public class MobileInput : MonoBehaviour
	{
		static Vector2 rotation = Vector2.zero;
		static bool jump = false;

		private int savedTouch;
		private bool pressed = false;

		void Awake()
		{
			rotation = Vector2.zero; 
		}

		void LateUpdate()
		{
			if (!Inventory.showInventory) 
			{
				rotation = Vector2.zero;
				if (Input.touchCount > 0)
				{

					for (int i = 0; i < Input.touchCount; i++) 
					{
						// Only a touch that begins on the right half is tracked, and only one at a
						// time. It is followed by its finger, as other touches come and go.
						if (Input.GetTouch (i).phase == TouchPhase.Began && pressed == false) {
							if (Input.GetTouch (i).position.x > Screen.width / 2) {
								savedTouch = Input.GetTouch (i).fingerId;
								pressed = true;
							}
						}

						if (pressed && Input.GetTouch (i).fingerId == savedTouch) {
							if (Input.GetTouch (i).phase == TouchPhase.Moved || Input.GetTouch (i).phase == TouchPhase.Stationary)
								rotation = Input.GetTouch (i).deltaPosition;

							if (Input.GetTouch (i).phase == TouchPhase.Canceled || Input.GetTouch (i).phase == TouchPhase.Ended) {
								rotation = Vector2.zero;
								savedTouch = 0;
								pressed = false;
							}
						}
					}
				} else 
				{
					// With no touches, the tracked touch is dropped.
					pressed = false;
					rotation = Vector2.zero;
					savedTouch = -1;
				}
			}
			
		}

		public static Vector2 GetRotation()
		{
			// Halves the drag and caps its length at 1, e.g. a delta of (4, 0) becomes (1, 0).
			return Vector2.ClampMagnitude(rotation*0.5f, 1f);
		}

		public static bool IsJump()
		{
			return jump;
		}
	}
