/*
 * Each frame reads InputManager, picks a state and speed, sets the controller height, adds gravity
 * to the vertical speed, moves the CharacterController and turns the player and camera.
 */
using UnityEngine;

public enum PlayerState {
	Idle,
	Walk,
	Run,
	Crouch
}

/// <summary>
/// Передвижение игрока по InputManager: movement moves the CharacterController, look.x turns the
/// player and look.y tilts the camera, both times Settings.sensetivity.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PlayerController : MonoBehaviour {

	public PlayerState playerState;
	public Transform cameraTransform;
	public float walkSpeed = 3, runSpeed = 6, crouchSpeed = 1.5f;
	public float jumpSpeed = 5, gravity = 9.81f;
	public float standHeight = 2, crouchHeight = 1.2f;

	private CharacterController controller;
	private float verticalSpeed;

	void Start(){
		controller = GetComponent<CharacterController>();
	}

	void Update(){
		float speed = walkSpeed;
		// Crouch wins over run, and run is chosen even with no movement input; Walk needs nonzero
		// movement.
		if (InputManager.crouch) {
			playerState = PlayerState.Crouch;
			speed = crouchSpeed;
		} else if (InputManager.run) {
			playerState = PlayerState.Run;
			speed = runSpeed;
		} else if (InputManager.movement != Vector2.zero) {
			playerState = PlayerState.Walk;
		} else {
			playerState = PlayerState.Idle;
		}

		// Присед опускает контроллер, и игрок опускается вместе с ним.
		controller.height = InputManager.crouch ? crouchHeight : standHeight;

		if (controller.isGrounded) {
			// On the ground the vertical speed resets each frame; in the air gravity builds on it,
			// so a 5 jump falls to 5 − 9.81·0.5 ≈ 0.1 after half a second.
			verticalSpeed = InputManager.jump ? jumpSpeed : 0;
		} else {
			verticalSpeed -= gravity * Time.deltaTime;
		}

		// Rotating by the player's yaw makes movement.y forward.
		Vector3 move = transform.rotation * new Vector3(InputManager.movement.x, 0, InputManager.movement.y) * speed;
		controller.Move((move + Vector3.up * verticalSpeed) * Time.deltaTime);

		// Look input is not scaled by deltaTime, so turning per frame is fixed.
		transform.Rotate(0, InputManager.look.x * Settings.sensetivity, 0);
		cameraTransform.Rotate(-InputManager.look.y * Settings.sensetivity, 0, 0);
	}
}
