// The level's world: ambient sound and its zones, the enemies, dropped loot, an IK character and a
// renderer that follows the blowout shelter.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The melee enemy starts 60 units right of the spawn point and the ranged one 60 units left,
	/// both at height 1.
	/// </summary>
	public static readonly Vector3 MeleeStart = new Vector3(60, 1, 0), RangedStart = new Vector3(-60, 1, 0);
	/// <summary>
	/// The patrol's corners, taken in order around a 10 by 10 square spanning x -5 to 5 and z -60
	/// to -70.
	/// </summary>
	public static readonly Vector3[] PatrolPoints = { new Vector3(-5, 1, -60), new Vector3(5, 1, -60), new Vector3(5, 1, -70), new Vector3(-5, 1, -70) };

	static void World(Dictionary<string, Item> cards)
	{
		// source is the FadeInOutAudio on the same object as the AmbientManager.
		var ambient = new GameObject("Ambient", typeof(AudioSource), typeof(FadeInOutAudio)).AddComponent<AmbientManager>();
		ambient.source = ambient.GetComponent<FadeInOutAudio>();
		ambient.volume = 1;
		// Numbers the clips from 1: Clips("Normal", 2, 60) gives Normal 1 and Normal 2, each 60
		// long.
		AudioClip[] Clips(string name, int count, float length) => Enumerable.Range(1, count).Select(i => new AudioClip(name + " " + i, length)).ToArray();
		ambient.normal = Clips("Normal", 2, 60);
		ambient.forestAmbient = Clips("Forest", 2, 60);
		ambient.darkUnderground = Clips("Underground", 2, 60);
		ambient.startBlowout = Clips("Blowout start", 1, 5);
		ambient.blowout = Clips("Blowout", 2, 30);
		ambient.fight = Clips("Fight", 2, 60);
		// The two zones are 4-unit trigger boxes at x 10 and 16, spanning 8 to 12 and 14 to 18, so
		// they never overlap.
		Box("ForestZone", new Vector3(10, 1, 0), new Vector3(4, 4, 4), trigger: true).AddComponent<ChangeAmbientTrigger>().type = ChangeAmbientTrigger.AMType.forest;
		Box("UndergroundZone", new Vector3(16, 1, 0), new Vector3(4, 4, 4), trigger: true).AddComponent<ChangeAmbientTrigger>().type = ChangeAmbientTrigger.AMType.underground;

		// Adds an Animation and one clip per tuple; the wrap mode is set through the indexer after
		// AddClip has registered the name.
		Animation Animations(GameObject enemy, params (string name, float length, WrapMode mode)[] clips)
		{
			var anim = enemy.AddComponent<Animation>();
			foreach (var c in clips) { anim.AddClip(new AnimationClip(c.name, c.length), c.name); anim[c.name].wrapMode = c.mode; }
			return anim;
		}
		// Every enemy gets a CharacterController ahead of the given types, plus the Enemy tag.
		GameObject Enemy(string name, Vector3 position, params Type[] types)
		{
			var enemy = new GameObject(name, new[] { typeof(CharacterController) }.Concat(types).ToArray());
			enemy.tag = "Enemy";
			enemy.transform.position = position;
			return enemy;
		}

		var patrol = Enemy("PatrolEnemy", PatrolPoints[0], typeof(PatrolBehaviour)).GetComponent<PatrolBehaviour>();
		var points = new GameObject("PatrolPoints");
		// The point objects hang under PatrolPoints at the world origin, so their local positions
		// equal the world ones; the patrol enemy starts on the first.
		patrol.patrolPoints = PatrolPoints.Select((p, i) => Child("PatrolPoint" + i, points, p).transform).ToArray();
		patrol.lookAroundTime = 1;
		patrol.idle = "idle"; patrol.walk = "walk";
		patrol.anim = Animations(patrol.gameObject, ("idle", 1, WrapMode.Loop), ("walk", 1, WrapMode.Loop));

		var melee = Enemy("MeleeEnemy", MeleeStart, typeof(MeeleAttackBehaviour)).GetComponent<MeeleAttackBehaviour>();
		melee.idle = "idle"; melee.walk = "walk"; melee.attack = "attack";
		// Only attack plays once; idle and walk loop.
		melee.anim = Animations(melee.gameObject, ("idle", 1, WrapMode.Loop), ("walk", 1, WrapMode.Loop), ("attack", 1, WrapMode.Once));

		var ranged = Enemy("RangedEnemy", RangedStart, typeof(Animator), typeof(RangeAttackBehaviour)).GetComponent<RangeAttackBehaviour>();
		ranged.endReachedDistance = 8;
		ranged.weapon = Child("EnemyGun", ranged.gameObject, new Vector3(0, 0.5f, 0.6f), typeof(EnemyWeapon)).GetComponent<EnemyWeapon>();
		// The enemy gun starts with its 5-round clip full.
		ranged.weapon.clipSize = ranged.weapon.currentAmmo = 5;

		var loot = new GameObject("DropLoot").AddComponent<DropLoot>();
		loot.transform.position = new Vector3(0, 0.5f, -40);
		loot.obj = new[] { "Medkit", "Vodka", "AKM Cartridge" }.Select(n => cards[n].dropPrefab).ToArray();

		var character = new GameObject("Stalker", typeof(Animator), typeof(IKControl));
		character.transform.position = new Vector3(-5, 1, -5);
		var ik = character.GetComponent<IKControl>();
		ik.ikActive = true;
		// The hand targets sit 0.3 to each side, 0.4 up and 0.3 ahead of the character's origin.
		ik.rightHandObj = Child("RightHandTarget", character, new Vector3(0.3f, 0.4f, 0.3f)).transform;
		ik.leftHandObj = Child("LeftHandTarget", character, new Vector3(-0.3f, 0.4f, 0.3f)).transform;

		var shelter = new GameObject("ShelterWall", typeof(MeshRenderer), typeof(LightProbeSwitcher));
		shelter.transform.position = new Vector3(5, 1, -5);
	}
}
