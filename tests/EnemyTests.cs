/*
 * Runs scene 3 through the host, frame by frame or by timed waits, and checks the enemies'
 * behaviour, the ambient music's clip sets and a few level props. Tests place or teleport enemies,
 * then read PatrolBehaviour targets, animation weights, Animator parameters, player health and
 * AmbientManager's state. Ambient, Music and Health are looked up again on every use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Enemies, ambient sound and the world's hazards in the level.
public class EnemyTests : TestBase
{
	static AmbientManager Ambient => Find<AmbientManager>();
	static AudioSource Music => Ambient.GetComponent<AudioSource>();
	static PlayerHealth Health => Find<PlayerHealth>();

	[Fact]
	public void PatrolWalksItsPointsInOrderAndWaitsAtEach()
	{
		Start("3");
		var patrol = Find<PatrolBehaviour>();
		var walk = patrol.anim["walk"];
		// seen starts with the index of the first target and gains an entry each time the target
		// changes.
		var seen = new List<int> { System.Array.IndexOf(patrol.patrolPoints, patrol.target) };
		Vector3 lastStop = Vector3.zero;
		for (int i = 0; i < 60 * 22; i++)
		{
			Host.Frame();
			int now = System.Array.IndexOf(patrol.patrolPoints, patrol.target);
			if (now != seen.Last()) seen.Add(now);
			if (i == 60) Assert.Equal(1, walk.weight, 2);
		}
		// The indices 1, 2, 3, 0, 1 show the four points walked in order, wrapping from the last
		// back to the first.
		Assert.Equal(new[] { 1, 2, 3, 0, 1 }, seen.Take(5));

		// At a point it stands for lookAroundTime, with walking blended out.
		while ((patrol.transform.position - patrol.target.position).magnitude > patrol.endReachedDistance) Host.Frame();
		Vector3 stop = patrol.transform.position;
		// It stands still through 0.8 s and has moved again by 1.2 s, so the wait at a point lies
		// between those two times.
		Do("wait 0.8");
		Assert.Equal(stop, patrol.transform.position);
		Assert.Equal(0, walk.weight, 2);
		Do("wait 0.4");
		Assert.NotEqual(stop, patrol.transform.position);
	}

	[Fact]
	public void RandomPatrolNeverRepeatsAPoint()
	{
		Start("3");
		var patrol = Find<PatrolBehaviour>();
		patrol.random = true;
		patrol.lookAroundTime = 0;
		var seen = new List<Transform>();
		for (int i = 0; i < 30; i++)
		{
			// Putting the enemy on its target every frame makes it pick a new target each frame,
			// and lookAroundTime 0 removes the wait.
			patrol.transform.position = patrol.target.position;
			Host.Frame();
			seen.Add(patrol.target);
		}
		// No pick equals the one before it, and all four points come up within 30 picks.
		Assert.DoesNotContain(seen.Zip(seen.Skip(1)), p => p.First == p.Second);
		Assert.Equal(4, seen.Distinct().Count());
	}

	[Fact]
	public void MeleeEnemyChasesAttacksAndSetsTheFight()
	{
		Start("3");
		var melee = Find<MeeleAttackBehaviour>();
		Do("wait 0.1");
		Assert.Null(melee.target);
		// Placed near the player, the enemy takes the player as its target and sets the ambient to
		// fight.
		melee.transform.position = Scenes.Around(0, 25, 1);
		Do("wait 0.1");
		Assert.Equal(Find<PlayerController>().transform, melee.target);
		Assert.Equal(AmbientState.fight, Ambient.state);
		// Within 8.5 s it is closer than the square root of 3 to the spawn, as the squared
		// distance is under 3.
		Do("wait 8.5");
		Assert.True((melee.transform.position - Scenes.Spawn).sqrMagnitude < 3);
		while (Health.health == 100) Host.Frame();
		// From the first hit, 2.5 more seconds leave health at 70 with the attack clip playing.
		Do("wait 2.5");
		Assert.Equal(70, Health.health);
		Assert.True(melee.anim.IsPlaying("attack"));

		// At Around(10, 25, 1) the ambient falls back to normal, and at Around(0, 25, 1) it is
		// fight again.
		melee.transform.position = Scenes.Around(10, 25, 1);
		Do("wait 0.1");
		Assert.Equal(AmbientState.normal, Ambient.state);
		melee.transform.position = Scenes.Around(0, 25, 1);
		Do("wait 0.1");
		Assert.Equal(AmbientState.fight, Ambient.state);
		// At Around(0, 50, 1) the enemy drops its target.
		melee.transform.position = Scenes.Around(0, 50, 1);
		Do("wait 0.1");
		Assert.Null(melee.target);
		Assert.Equal(AmbientState.normal, Ambient.state);
		melee.transform.position = Scenes.Around(0, 25, 1);
		Do("wait 0.1");
		// At Around(0, 101, 1) the enemy is gone altogether and the ambient is normal.
		melee.transform.position = Scenes.Around(0, 101, 1);
		Do("wait 0.1");
		Assert.Null(Find<MeeleAttackBehaviour>());
		Assert.Equal(AmbientState.normal, Ambient.state);
	}

	[Fact]
	public void RangedEnemyMovesShootsAndReloads()
	{
		Start("3");
		var ranged = Find<RangeAttackBehaviour>();
		var animator = ranged.GetComponent<Animator>();
		ranged.transform.position = Scenes.Around(135, 25, 1);
		// Half a second in, it runs straight ahead (Speed over 0.5, Direction 0) and the ambient
		// is fight.
		Do("wait 0.5");
		Assert.True(animator.GetFloat("Speed") > 0.5f);
		Assert.Equal(0, animator.GetFloat("Direction"));
		Assert.Equal(AmbientState.fight, Ambient.state);
		// Two seconds later it is shooting; 1.6 s after that it reloads with player health at 50;
		// 2 s on, the reload is over, the ammo is back and health is lower still.
		Do("wait 2");
		Assert.True(ranged.weapon.isShooting && animator.GetBool("Shoot"));
		Do("wait 1.6");
		Assert.True(ranged.weapon.reload && animator.GetBool("Reload"));
		Assert.Equal(50, Health.health);
		Do("wait 2");
		Assert.False(ranged.weapon.reload || animator.GetBool("Reload"));
		Assert.True(ranged.weapon.currentAmmo > 0);
		Assert.True(Health.health < 50);
	}

	[Fact]
	public void AmbientFadesBetweenItsClipSets()
	{
		Start("3");
		// Enemies without a target put a fight back to normal.
		Object.Destroy(Find<MeeleAttackBehaviour>().gameObject);
		Object.Destroy(Find<RangeAttackBehaviour>().gameObject);
		// The first normal clip loops and starts below volume 0.1, reaching full volume within 1.1
		// s.
		Assert.Contains(Music.clip, Ambient.normal);
		Assert.True(Music.loop && Music.volume < 0.1f);
		Do("wait 1.1");
		Assert.Equal(1, Music.volume);

		Ambient.SetState(AmbientState.fight);
		// The clip is still a normal one at 0.5 s and a fight one by 1.1 s, so the switch falls
		// between those times.
		Do("wait 0.5");
		Assert.Contains(Music.clip, Ambient.normal);
		Do("wait 0.6");
		Assert.Contains(Music.clip, Ambient.fight);

		// Blowout first plays a start clip once, then a looping blowout clip by 6.1 s.
		Ambient.SetState(AmbientState.blowout);
		Do("wait 1.1");
		Assert.Contains(Music.clip, Ambient.startBlowout);
		Assert.False(Music.loop);
		Do("wait 5");
		Assert.Contains(Music.clip, Ambient.blowout);
		Assert.True(Music.loop);

		Ambient.SetState(AmbientState.normal);
		// Back at normal, walking sideways with Horizontal 1 makes forestAmbient the normal set
		// itself, and darkUnderground plays after more time.
		Do("wait 1.1", "axis Horizontal 1", "wait 2.6", "wait 1.1");
		Assert.Contains(Music.clip, Ambient.forestAmbient);
		Assert.Equal(Ambient.forestAmbient, Ambient.normal);
		Do("wait 1.4", "wait 1.1");
		Assert.Contains(Music.clip, Ambient.darkUnderground);
	}

	[Fact]
	public void DropLootSpawnsFourItemsWhereItStands()
	{
		Start("3");
		var loot = Find<DropLoot>();
		// Each clone's name is its prefab's name with (Clone) appended, which ties every spawned
		// item to one entry of loot.obj.
		var spawned = Object.FindObjectsOfType<PickUpItem>().Where(p => p.transform.position == loot.transform.position).ToArray();
		Assert.Equal(4, spawned.Length);
		Assert.All(spawned, p => Assert.Contains(loot.obj, o => o.name + "(Clone)" == p.name));
	}

	[Fact]
	public void IKFollowsTheHandTargetsWhileActive()
	{
		Start("3");
		var ik = Find<IKControl>();
		var animator = ik.GetComponent<Animator>();
		// One frame after the right-hand target moves up, all hand weights are 1 and the IK goals
		// match the targets.
		ik.rightHandObj.position += Vector3.up;
		Do("wait 0");
		Assert.Equal((1f, 1f, 1f, 1f), (animator.GetIKPositionWeight(AvatarIKGoal.RightHand), animator.GetIKRotationWeight(AvatarIKGoal.RightHand), animator.GetIKPositionWeight(AvatarIKGoal.LeftHand), animator.GetIKRotationWeight(AvatarIKGoal.LeftHand)));
		Assert.Equal(ik.rightHandObj.position, animator.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(ik.leftHandObj.rotation, animator.GetIKRotation(AvatarIKGoal.LeftHand));
		// The look-at weight is set to 1 just before ikActive goes off, so the next frame shows
		// the script clearing it along with the hand weights.
		animator.SetLookAtWeight(1);
		ik.ikActive = false;
		Do("wait 0");
		Assert.Equal((0f, 0f, 0f), (animator.GetIKPositionWeight(AvatarIKGoal.RightHand), animator.GetIKRotationWeight(AvatarIKGoal.LeftHand), animator.lookAtWeight));
	}

	[Fact]
	public void LightProbesBlendOnlyWhileHidingFromTheBlowout()
	{
		Start("3");
		var renderer = Obj("ShelterWall").GetComponent<MeshRenderer>();
		Do("wait 0");
		// Probe use stays off until hideFromBlowout is set, then blends one frame later.
		Assert.Equal(UnityEngine.Rendering.LightProbeUsage.Off, renderer.lightProbeUsage);
		Health.hideFromBlowout = true;
		Do("wait 0");
		Assert.Equal(UnityEngine.Rendering.LightProbeUsage.BlendProbes, renderer.lightProbeUsage);
	}
}
