/*
 * Drives the player controller and weapons in the level, then checks positions, slot changes, ammo
 * counts, camera effects and damage. DamageProbe is added to targets to total the damage they
 * receive. StartWithGuns reaches a shared state with the AKM-74 and PM equipped and the AKM-74 in
 * hand, facing heading 0. Waits of 0.6 s between weapon changes let each draw finish.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// Counts the damage that reaches the object it sits on.
public class DamageProbe : MonoBehaviour
{
	public float taken;
	/// <summary>
	/// Adds each damage amount it receives to taken.
	/// </summary>
	void ApplyDamage(float damage) { taken += damage; }
}

// The player's movement and weapons in the level.
public class WeaponTests : TestBase
{
	static WeaponManager Weapons => Find<WeaponManager>();
	static Weapon Ak => Weapons.ak.GetComponent<Weapon>();
	static Transform Player => Find<PlayerController>().transform;
	static PlayerState State => Find<PlayerController>().playerState;

	static void StartWithGuns()
	{
		Start("3");
		PickUp(90); PickUp(120);
		Equip("AKM-74"); Equip("PM");
		// The first press comes before the draw has finished. After the waits, the sequence must
		// land on the knife, and one more change reaches the AKM-74.
		Do("wait 0.6", "press ChangeWeapon", "wait 0.2", "press ChangeWeapon");
		Assert.Equal(Weapons.knife, Weapons.curWeapon);
		Do("wait 0.6", "press ChangeWeapon", "wait 0.6");
		Assert.Equal(Weapons.ak, Weapons.curWeapon);
		Face(0);
	}

	[Fact]
	public void MovementFollowsTheAxesAndButtons()
	{
		Start("3");
		// One second of walking covers about 3 units forward and one second of strafing about 3
		// sideways. Running then adds about 6 more, so z ends near 9.
		Do("axis Vertical 1", "wait 1");
		Assert.Equal(PlayerState.Walk, State);
		Do("axis Vertical 0", "axis Horizontal 1", "wait 1", "axis Horizontal 0");
		Assert.InRange(Player.position.z, 2.9f, 3.1f);
		Assert.InRange(Player.position.x, 2.9f, 3.1f);
		Assert.Equal(PlayerState.Idle, State);
		Do("axis Run 1", "wait 1");
		Assert.Equal(PlayerState.Run, State);
		Do("axis Run 0");
		Assert.InRange(Player.position.z, 8.8f, 9.2f);

		Settings.sensetivity = 2;
		// With sensitivity 2, a joystick X of 10 turns the body 20 degrees, and a Y of 5 tilts the
		// camera up 10, which reads as 350.
		Do("axis Joystick X 10", "axis Joystick X 0", "axis Joystick Y 5", "axis Joystick Y 0");
		Assert.Equal(20, Player.eulerAngles.y, 1);
		Assert.Equal(350, Find<Camera>().transform.localEulerAngles.x, 1);

		Do("press Crouch", "wait 0.5");
		Assert.Equal(PlayerState.Crouch, State);
		Assert.Equal(0.6f, Player.position.y, 2);
		// Standing up from a crouch and jumping lifts the player above 1.3, and it settles back at
		// height 1 within 1.5 s.
		Do("press Crouch", "press Jump");
		Assert.True(Player.position.y > 1.3f);
		Do("wait 1.5");
		Assert.Equal(1, Player.position.y, 2);
	}

	[Fact]
	public void ChangeWeaponCyclesFilledSlotsAfterTheDraw()
	{
		Start("3");
		PickUp(90); PickUp(210);
		Equip("AKM-74");
		Do("press ChangeWeapon");
		Assert.Equal(Weapons.ak, Weapons.curWeapon);
		// The first press came before the draw ended and kept the AKM-74; from then on changes
		// cycle knife, special, AKM-74. Each time only the new weapon is active and it plays
		// soundDraw.
		var order = new[] { Weapons.knife, Weapons.spetial, Weapons.ak };
		foreach (var next in order)
		{
			Do("wait 0.6", "press ChangeWeapon");
			Assert.Equal(next, Weapons.curWeapon);
			Assert.Equal(new[] { next }, Weapons.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf));
			var source = next.GetComponent<AudioSource>();
			Assert.True(source.isPlaying && source.clip == Weapons.soundDraw);
		}

		Face(0);
		// After 2.7 s of strafing left, no weapon child is active; strafing right for a second
		// shows the AKM-74 again.
		Do("wait 0.6", "axis Horizontal -1", "wait 2.7");
		Assert.Empty(Weapons.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf));
		Do("axis Horizontal 1", "wait 1");
		Assert.True(Weapons.ak.activeSelf);
	}

	[Fact]
	public void AutoFireSpendsRoundsAndHitsWhatItAimsAt()
	{
		StartWithGuns();
		var probe = Obj("EnemyTarget").AddComponent<DamageProbe>();
		var camera = Find<Camera>().transform;
		float spread = Ak.crosshairObj.rectTransform.sizeDelta.y;
		// 0.35 s of automatic fire spends four rounds: 30 becomes 26, each hit deals 60 (240 in
		// all), and four shots sound.
		Do("axis Fire 1", "wait 0.05");
		Assert.True(Ak.fireLight.enabled);
		Assert.NotEqual(new Vector3(0, 0.6f, 0), camera.localPosition);
		Do("wait 0.3", "axis Fire 0");
		Assert.True(Ak.crosshairObj.rectTransform.sizeDelta.y > spread + 5);
		Assert.Equal("26 / 120", Text("Bullets"));
		Assert.Equal(4 * 60, probe.taken);
		Assert.Equal(4, Weapons.ak.GetComponent<AudioSource>().oneShots.Count);
		Assert.True(Ak.muzzle.particleCount >= 4);
		Assert.True(Ak.hitMarker.color.a > 0.5f);
		Assert.NotNull(Obj("BloodParticle(Clone)"));
		Do("wait 0.2");
		Assert.Equal(new Vector3(0, 0.6f, 0), camera.localPosition);
		Assert.False(Ak.fireLight.enabled);

		// After X, holding fire for half a second spends a single round.
		Do("press X", "axis Fire 1", "wait 0.5", "axis Fire 0");
		Assert.Equal(25, Ak.currentAmmo);
		// Each surface tag spawns its own hit particle, with Dirt using the Ground particle; five
		// single shots take the clip from 25 to 20.
		foreach (var (tag, particle) in new[] { ("Concrete", "Concrete"), ("Wood", "Wood"), ("Metal", "Metal"), ("Dirt", "Ground"), ("Untagged", "Untagged") })
		{
			Face(Scenes.Targets[tag]);
			Do("press Fire");
			Assert.True(Obj(particle + "Particle(Clone)") != null, tag);
		}
		Assert.Equal(20, Ak.currentAmmo);
	}

	[Fact]
	public void ReloadFillsTheClipFromTheInventory()
	{
		StartWithGuns();
		Do("axis Fire 1", "wait 0.45", "axis Fire 0");
		int spent = 30 - Ak.currentAmmo;
		// The clip is not yet refilled 1.5 s after Reload but is full by 1.8 s.
		Do("press Reload", "wait 1.5");
		Assert.Equal(30 - spent, Ak.currentAmmo);
		Do("wait 0.3");
		Assert.Equal("30 / " + (120 - spent), Text("Bullets"));

		Ak.ammoInInventory = 3;
		Ak.currentAmmo = 20;
		// A partial reload moves the last 3 rounds (20 to 23). Reloading with nothing left keeps
		// 23.
		Do("press Reload", "wait 1.8");
		Assert.Equal((23, 0), (Ak.currentAmmo, Ak.ammoInInventory));
		Do("press Reload", "wait 1.8");
		Assert.Equal(23, Ak.currentAmmo);

		Ak.currentAmmo = 0;
		Ak.ammoInInventory = 40;
		// Firing on an empty clip starts a reload by itself: 40 in reserve gives a full 30 and
		// leaves 10.
		Do("axis Fire 1", "axis Fire 0", "wait 1.8");
		Assert.Equal((30, 10), (Ak.currentAmmo, Ak.ammoInInventory));
	}

	[Fact]
	public void AimingNarrowsTheViewAndRunningEndsIt()
	{
		StartWithGuns();
		var blur = Find<VignetteAndChromaticAberration>();
		Do("press Aim", "wait 1");
		Assert.Equal(45, Find<Camera>().fieldOfView, 1);
		Assert.Equal(0.2f, blur.intensity, 2);
		Assert.False(Ak.crosshairObj.enabled);
		Do("axis Run 1", "wait 1");
		Assert.Equal(60, Find<Camera>().fieldOfView, 1);
		Assert.Equal(0, blur.intensity, 2);
		// While running, the gun is turned 39 to 40 degrees; after the run it returns to within 5
		// degrees and the crosshair comes back.
		float y = Weapons.ak.transform.localEulerAngles.y;
		Assert.InRange(y, 39, 40);
		Do("axis Run 0", "wait 1.5");
		Assert.True(Ak.crosshairObj.enabled);
		Assert.InRange(Weapons.ak.transform.localEulerAngles.y, 0, 5);
	}

	[Fact]
	public void KnifeHitsWithinReachOnceEveryThreeQuarterSeconds()
	{
		Start("3");
		var dummy = Obj("EnemyDummy");
		var probe = dummy.AddComponent<DamageProbe>();
		Face(315);
		// Damage lands between 0.05 and 0.15 s after the swing, at 100 per hit. A press 0.15 s
		// after the first swing is ignored, while one 0.75 s after it counts.
		Do("wait 0.8", "press Fire", "wait 0.05");
		Assert.Equal(0, probe.taken);
		Do("wait 0.1");
		Assert.Equal(100, probe.taken);
		Assert.True(dummy.GetComponent<Rigidbody>().velocity.magnitude > 0);
		Assert.NotNull(Obj("BloodParticle(Clone)"));
		Assert.Contains(Weapons.knife.GetComponent<WeaponMeele>().hit[0], Weapons.knife.GetComponent<AudioSource>().oneShots);
		Do("press Fire", "wait 0.3");
		Assert.Equal(100, probe.taken);
		Do("wait 0.3", "press Fire", "wait 0.3");
		Assert.Equal(200, probe.taken);
		Assert.Equal("1/1", Text("Bullets"));
	}

	[Fact]
	public void BoltIsThrownForwardWhileInHand()
	{
		Start("3");
		PickUp(210);
		// Throwing spends the only bolt, and a second press with none left throws nothing.
		Do("wait 0.6", "press Fire");
		var thrown = Obj("BoltProjectile(Clone)");
		Assert.Equal(0, Weapons.bolt.GetComponent<ThrowBolt>().bolts);
		Assert.True(Vector3.Dot(thrown.GetComponent<Rigidbody>().velocity, Player.forward) > 0);
		Do("press Fire");
		Assert.Single(Object.FindObjectsOfType<ThrowBolt>());
		Assert.Equal(1, Object.FindObjectsOfType<Rigidbody>().Count(r => r.name == "BoltProjectile(Clone)"));
	}

	[Fact]
	public void FlashlightTogglesAndTheWeaponTiltsWithMovement()
	{
		StartWithGuns();
		Do("press Flashlight");
		Assert.NotNull(Obj("FlashlightLight"));
		Do("press Flashlight");
		Assert.Null(Obj("FlashlightLight"));

		// The gun's roll as the camera sees it.
		float Roll() => Mathf.Repeat((Quaternion.Inverse(Find<Camera>().transform.rotation) * Weapons.ak.transform.rotation).eulerAngles.z + 180, 360) - 180;
		Do("axis Horizontal 1", "wait 1");
		Assert.InRange(Roll(), 1, 20);
		Do("axis Horizontal -1", "wait 2");
		Assert.InRange(Roll(), -20, -1);
		Do("axis Horizontal 0", "wait 3");
		Assert.InRange(Roll(), -1, 1);
	}

	[Fact]
	public void WeaponsAndAmmoSurviveSaveAndLoad()
	{
		StartWithGuns();
		// A quarter second of fire spends three rounds, which is why the clip is 27 after loading.
		Do("axis Fire 1", "wait 0.25", "axis Fire 0");
		PickUp(210);
		Do("wait 0.6", "press ChangeWeapon", "wait 0.6");
		Assert.Equal(Weapons.ak, Weapons.curWeapon);
		Do("press F12");
		Assert.True(Weapons.bolt.activeSelf);
		Do("press F5", "wait 1.1", "wait 0.1", "click Start", "wait 1.1");
		Assert.Equal("Level", Scene);
		Assert.Equal((Weapons.ak, Weapons.pm, Weapons.ak), (Weapons.primaryWeapon, Weapons.secondaryWeapon, Weapons.curWeapon));
		Assert.NotNull(Weapons.spetial);
		Assert.Equal(1, Weapons.bolt.GetComponent<ThrowBolt>().bolts);
		Assert.Equal(27, Ak.currentAmmo);
		Assert.True(Weapons.ak.activeSelf);
		// Three changes from the AKM-74 reach the bolt, so firing throws it and leaves 0.
		Do("wait 0.6", "press ChangeWeapon", "wait 0.6", "press ChangeWeapon", "wait 0.6", "press ChangeWeapon", "wait 0.6", "press Fire");
		Assert.Equal(0, Weapons.bolt.GetComponent<ThrowBolt>().bolts);
	}
}
