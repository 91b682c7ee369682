// The world: each gimmick kind's motion, the backgrounds' recycling, wave spawning and continuing, colliders on screen.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WorldTests
{
	/// <summary>
	/// Puts a scene object at (x, y, 0) and returns its transform, so a test can time a gimmick's
	/// motion from a known start.
	/// </summary>
	static Transform Put(string name, float x, float y) {
		Transform t = GameObject.Find(name).transform;
		t.position = new Vector3(x, y, 0f);
		return t;
	}

	/// <summary>
	/// Compares only x and y, each within 0.1, so small frame-time drift does not fail a check.
	/// </summary>
	static void At(Transform t, float x, float y) {
		Assert.Equal(x, t.position.x, 0.1);
		Assert.Equal(y, t.position.y, 0.1);
	}

	[Fact]
	public void DashersMoveLeftInRangeSpinnersTurnAndRepetitiveGoesBackAndForth() {
		Play.Fly(0);
		Transform dynamick = GameObject.Find("Dynamick").transform, rotate = GameObject.Find("Rotate").transform;
		Vector3 far = dynamick.position;
		float turned = rotate.rotation.eulerAngles.z;
		// Dynamick keeps its far-away start, so it does not move out of range, while Rotate turns
		// by 0.5 degrees in the same 0.25 s.
		Play.Wait(0.25f);
		Assert.Equal(far, dynamick.position);
		Assert.Equal(turned + 0.5f, rotate.rotation.eulerAngles.z, 0.01);

		Put("Dynamick", 10f, 12f);
		Transform branch = Put("Branch", 10f, 3f);
		// In range, Dynamick moves 0.5 left in 0.25 s (2 per second) and Branch moves 1 (4 per
		// second), with Branch turned to 180 degrees.
		Play.Wait(0.25f);
		At(dynamick, 9.5f, 12f);
		At(branch, 9f, 3f);
		Assert.Equal(180f, branch.rotation.eulerAngles.z, 0.01);

		Transform repetitive = GameObject.Find("Repetitive").transform;
		repetitive.parent.position = new Vector3(5f, 12f, 0f);
		float low = 0f, high = 0f;
		// Over 250 frames Repetitive's local x swings between -2 and 2 while its local y stays 0.
		for (int i = 0; i < 250; i++) {
			EngineLoop.Frame();
			low = Mathf.Min(low, repetitive.localPosition.x);
			high = Mathf.Max(high, repetitive.localPosition.x);
			Assert.Equal(0f, repetitive.localPosition.y);
		}
		Assert.Equal(-2f, low, 0.01);
		Assert.Equal(2f, high, 0.01);
	}

	[Fact]
	public void BulletFliesOnceInRangeAndHomingHeadsForTheBoyThenDrops() {
		Play.Fly(0);
		Play.Wait(1.5f);
		// At x 16 the bullet stays put for 0.5 s; placed at 14 it flies 3 left in 0.2 s facing 90
		// degrees, and once flying it keeps going even when moved out to 30.
		Transform bullet = Put("Bullet", 16f, 14f);
		Play.Wait(0.5f);
		At(bullet, 16f, 14f);
		bullet.position = new Vector3(14f, 14f, 0f);
		Play.Wait(0.2f);
		At(bullet, 11f, 14f);
		Assert.Equal(90f, bullet.rotation.eulerAngles.z, 0.01);
		bullet.position = new Vector3(30f, 14f, 0f);
		Play.Wait(0.2f);
		At(bullet, 27f, 14f);

		Vector3 boy = Character.Instance.transform.position;
		Transform homing = Put("Homing", 8f, 12f);
		Play.Wait(1f);
		// The expected distance is measured from the boy's position read before Homing is placed,
		// so after 1 s Homing is 2 units closer to that point.
		Assert.Equal(Vector3.Distance(boy, new Vector3(8f, 12f, 0f)) - 2f, Vector3.Distance(boy, homing.position), 0.05);
		// After a further 2.2 s Homing no longer closes in and drops 1 unit in 0.5 s.
		Play.Wait(2.2f);
		Vector3 dropping = homing.position;
		Play.Wait(0.5f);
		At(homing, dropping.x, dropping.y - 1f);
	}

	[Fact]
	public void CircleGoesRoundAndZigzagWaves() {
		Play.Fly(0);
		Transform circle = Put("Circle", 10f, 5f), zigzag = Put("Zigzag", 10f, 10f);
		Play.Wait(0.5f);
		// Zigzag drifts left 2 per second while its y goes from 10 down to 8, back to 10 and up to
		// 12 at 0.5, 1.5 and 2.5 s.
		At(zigzag, 9f, 8f);
		// a quarter turn round its centre (8, 5), which drifts left at the world's speed 4
		Play.Wait(0.4f);
		// After 0.9 s the centre has drifted 3.6 to x 4.4, so the circle sits 2 below it.
		At(circle, 4.4f, 3f);
		Play.Wait(0.6f);
		At(zigzag, 7f, 10f);
		Play.Wait(1f);
		At(zigzag, 5f, 12f);
	}

	[Fact]
	public void StayAndPistonFollowTheirChainsAndExplosionMovesGrowsAndGoes() {
		Play.Fly(2);
		Transform stay = GameObject.Find("Stay").transform, piston = GameObject.Find("VerticalPiston").transform;
		stay.parent.position = new Vector3(5f, 11f, 0f);
		Transform explosion = Put("Explosion", 5f, 3f);
		float low = 0f, stayed = 0f;
		bool top = false;
		// Over 192 frames the piston's local y reaches both -2 and 2, and Stay's local x is
		// sampled at frame 150.
		for (int i = 0; i < 192; i++) {
			EngineLoop.Frame();
			if (i == 150) stayed = stay.localPosition.x;
			low = Mathf.Min(low, piston.localPosition.y);
			top |= Mathf.Abs(piston.localPosition.y - 2f) < 0.01f;
		}
		Assert.Equal(-2f, low, 0.01);
		Assert.True(top);
		Assert.Equal(-2f, stayed, 0.01);
		// Explosion has moved from x 5 to 3 and already grown past its unit scale.
		At(explosion, 3f, 3f);
		Assert.InRange(explosion.localScale.x, 1.05f, 1.5f);

		Play.Wait(1.5f);
		Assert.InRange(explosion.localScale.x, 1.5f, 2f);
		Play.Wait(1f);
		// Unity's overloaded == is true for a destroyed object, so this checks that the explosion
		// removed itself.
		Assert.True(explosion == null);
		Play.Wait(1.5f);
		Assert.Equal(-6f, stay.localPosition.x, 0.01);
	}

	[Fact]
	public void BirstMovesThenSplitsItsParts() {
		Play.Fly(2);
		Transform birst = Put("Birst", 10f, 12f);
		Assert.Equal(4, birst.childCount);
		// In 1 s Birst moves 4 left, and its child 1 sits 1.5 from its centre.
		Play.Wait(1f);
		At(birst, 6f, 12f);
		Assert.Equal(1.5f, Vector3.Distance(birst.GetChild(1).position, birst.position), 0.01);
		Play.Wait(1f);
		Vector3 stopped = birst.position;
		Play.Wait(0.5f);
		Assert.Equal(stopped, birst.position);
		// Once Birst stops, its four parts have flown more than 8 away at 0, 90, 180 and 270
		// degrees, and only part 0 is mirrored in x.
		for (int i = 0; i < 4; i++) {
			Vector3 away = birst.GetChild(i).position - birst.position;
			float angle = i * 90f * Mathf.Deg2Rad;
			Assert.Equal(Mathf.Cos(angle), away.normalized.x, 0.01);
			Assert.Equal(Mathf.Sin(angle), away.normalized.y, 0.01);
			Assert.True(away.magnitude > 8f);
			Assert.Equal(i == 0 ? -1f : 1f, birst.GetChild(i).localScale.x);
		}
	}

	[Fact]
	public void BoundsReversesOnTheGroundAndOnAHit() {
		Play.Fly(2);
		Transform bounds = Put("Bounds", 5f, 1.2f);
		Rigidbody2D body = bounds.GetComponent<Rigidbody2D>();
		Play.Wait(1f);
		// The positive y speed after 1 s, with Bounds above 0.5, shows it turned upward at the
		// ground; a feather placed 1.05 to its left reverses both components.
		Assert.Equal(new Vector2(-1f, 1f), body.velocity);
		Assert.True(bounds.position.y > 0.5f);
		Put("Feather(Clone)", bounds.position.x - 1.05f, bounds.position.y);
		Play.Wait(0.5f);
		Assert.Equal(new Vector2(1f, -1f), body.velocity);
	}

	[Fact]
	public void ThrowingArcsAndStopsAndMoorningCurves() {
		Play.Fly(2);
		Transform throwing = Put("Throwing", 5f, 3f), ex = Put("ThrowingEx", -5f, 3f), moorning = Put("moorning", 10f, 12f);
		Play.Wait(0.5f);
		// Moorning moves 2 left in its first 0.5 s, then reaches (4, 10.4) at 1.5 s.
		At(moorning, 8f, 12f);
		// GimmickThrowingEx gives speed 1.5 and radius 6: the top of its arc to the right after 0.75 s
		Play.Wait(0.25f);
		At(ex, 1f, 9f);
		Play.Wait(0.25f);
		At(throwing, 3f, 5f);
		Play.Wait(0.5f);
		At(moorning, 4f, 10.4f);
		Play.Wait(1f);
		Assert.False(throwing.GetComponent<GimmickThrowing>().enabled || ex.GetComponent<GimmickThrowing>().enabled);
		// After 2.5 s both throwers are disabled: Throwing rests at (1, 3) and ThrowingEx at x 7,
		// the far end of its arc from -5 around x 1, and it no longer moves.
		At(throwing, 1f, 3f);
		Assert.Equal(7f, ex.position.x, 0.1);
		Vector3 landed = ex.position;
		Play.Wait(0.5f);
		Assert.Equal(landed, ex.position);
	}

	[Fact]
	public void BackgroundsRecycleTheirSpritesAsTheyScroll() {
		Play.Load("Stage1Scene");
		Play.UntilPlaying();
		Transform front = GameObject.Find("Front").transform, ground = GameObject.Find("Ground").transform;
		int sprites = front.childCount;
		Transform first = front.GetChild(0);
		// For 600 frames Front keeps its sprite count and no sprite is left of -34.2.
		for (int i = 0; i < 600; i++) {
			EngineLoop.Frame();
			Assert.Equal(sprites, front.childCount);
			Assert.True(front.GetChild(0).position.x >= -34.2f);
		}
		// Each sprite starts its predecessor's width plus a gap of 1 after it.
		for (int i = 1; i < sprites; i++) {
			Transform before = front.GetChild(i - 1);
			Assert.Equal(before.position.x + before.GetComponent<SpriteRenderer>().bounds.size.x + 1f, front.GetChild(i).position.x, 0.01);
		}
		Assert.True(front.GetChild(sprites - 1).position.x > 16f);
		// The original first sprite is destroyed while the count stays the same, so scrolled-off
		// sprites are replaced rather than only moved.
		Assert.True(first == null);

		Assert.Null(GameObject.Find("GroundStart(Clone)"));
		List<float> xs = new List<float>();
		foreach (Transform loop in ground) xs.Add(loop.position.x);
		xs.Sort();
		// The four ground loops sit 16 apart, with the leftmost between -32.2 and -16.
		Assert.Equal(4, xs.Count);
		for (int i = 1; i < 4; i++) Assert.Equal(xs[i - 1] + 16f, xs[i], 0.01);
		Assert.InRange(xs[0], -32.2f, -16f);
	}

	[Fact]
	public void WavesSpawnWithTheirItemsAsTheWorldScrolls() {
		Play.Load("Stage1Scene");
		Play.UntilPlaying();
		GimmickSpawn spawn = GimmickSpawn.Instance;
		// Two waves exist at the start, and a third is added by 4.5 s.
		Assert.Equal(2, spawn.transform.childCount);
		Play.Wait(4.5f);
		Assert.Equal(3, spawn.transform.childCount);
		for (int i = 0; i < 3; i++) {
			Transform wave = spawn.transform.GetChild(i);
			Assert.Equal("Wave" + i + "(Clone)", wave.name);
			Assert.Equal(new Vector3(8f, 7.5f, 0f), wave.FindChild("Feather(Clone)").localPosition);
			int feathers = 0;
			// Each wave has two children whose names end in Feather(Clone), which counts
			// LargeFeather too.
			foreach (Transform child in wave) {
				if (child.name.EndsWith("Feather(Clone)")) feathers++;
			}
			Assert.Equal(2, feathers);
		}
		Assert.Equal(new Vector3(20f, 8f, 0f), spawn.transform.GetChild(2).FindChild("LargeFeather(Clone)").localPosition);
		Play.Wait(4f);
		// The current wave is still 0 at 8.5 s and becomes 1 by 10.5 s; by then the four waves sit
		// 24 apart.
		Assert.Equal(0, spawn.getCurrentWaveId());
		Play.Wait(2f);
		Assert.Equal(1, spawn.getCurrentWaveId());
		Assert.Equal(4, spawn.transform.childCount);
		for (int i = 1; i < 4; i++) Assert.Equal(spawn.transform.GetChild(i - 1).position.x + 24f, spawn.transform.GetChild(i).position.x, 0.1);
	}

	[Fact]
	public void ContinueStartsAtTheLastAchievedWave() {
		Play.Fly(2);
		BgManager.Instance.IsScroll = true;
		GimmickSpawn spawn = GimmickSpawn.Instance;
		Assert.Equal("Wave2(Clone)", spawn.transform.GetChild(0).name);
		Assert.Equal("Wave3(Clone)", spawn.transform.GetChild(1).name);
		Assert.Null(GameObject.Find("GroundStart(Clone)"));
		// The expected 48 equals two of the 24-unit gaps between waves, matching a start at Wave2.
		Assert.Equal(48f + Character.Instance.transform.position.x, spawn.Progress, 0.01);
		Play.Wait(4.5f);
		Assert.Equal(2, spawn.getCurrentWaveId());

		// the tutorial's last wave
		LightsPersistence.Instance.LastAchievedWaveId = 3;
		SceneManager.Instance.LoadScene("TutorialScene");
		Play.UntilPlaying();
		Play.Wait(4.5f);
		Assert.Equal(3, GimmickSpawn.Instance.getCurrentWaveId());
	}

	[Fact]
	public void EndlessWavesSpawnWithTheirOwnItems() {
		Play.Load("Stage1Scene");
		GimmickSpawn spawn = GimmickSpawn.Instance;
		spawn.IsEndless = true;
		// Unity destroys objects at the end of the frame, so a frame runs before SetInitWave(0)
		// spawns the new waves.
		foreach (Transform wave in spawn.transform) Object.Destroy(wave.gameObject);
		EngineLoop.Frame();
		spawn.SetInitWave(0);
		Play.UntilPlaying();
		Play.Wait(12f);
		Assert.True(spawn.transform.childCount > 2);
		foreach (Transform wave in spawn.transform) {
			// In endless mode only Wave2 clones carry a LargeFeather.
			Assert.Equal(wave.name == "Wave2(Clone)", wave.FindChild("LargeFeather(Clone)") != null);
		}
	}

	[Fact]
	public void CollidersAreOnOnlyOnScreenChildrenToo() {
		Play.Fly(2);
		Transform birst = GameObject.Find("Birst").transform;
		Collider2D body = birst.GetComponent<Collider2D>(), part = birst.GetChild(0).GetComponent<Collider2D>();
		// Off screen both Birst's collider and its part's are off; they switch on at x 10, off
		// again at 40, and the part's switches back on when Birst returns.
		Assert.False(body.enabled);
		birst.position = new Vector3(10f, 12f, 0f);
		EngineLoop.Frame();
		Assert.True(body.enabled && part.enabled);
		birst.position = new Vector3(40f, 12f, 0f);
		EngineLoop.Frame();
		Assert.False(body.enabled || part.enabled);
		birst.position = new Vector3(10f, 12f, 0f);
		EngineLoop.Frame();
		Assert.True(part.enabled);
	}
}
