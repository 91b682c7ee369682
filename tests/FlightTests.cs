// CharacterMovement's flight rules: the wind band, diving and its resistance, the ceiling, ground and screen edges.
using UnityEngine;
using Xunit;

public class FlightTests
{
	// the stage with the character in play and the world held still, so nothing flies into him
	static Transform Fly() {
		Play.Fly(0);
		return Character.Instance.transform;
	}

	/// <summary>
	/// Gives how far the boy sank over one frame: positive when falling, negative when rising.
	/// </summary>
	static float Drop(Transform boy) {
		float y = boy.position.y;
		EngineLoop.Frame();
		return y - boy.position.y;
	}

	[Fact]
	public void FloatSettlesOnTheWindBandFromAboveAndBelow() {
		Transform boy = Fly();
		Assert.True(boy.position.y > 10f);
		// Starting above 10, every frame may sink by no more than 0.05, with a little float slack.
		// Within 120 frames he must sit exactly on the band at y 8 and be idle there.
		for (int i = 0; i < 120; i++) Assert.True(Drop(boy) <= 0.0501f);
		Assert.Equal(8f, boy.position.y);
		Assert.True(boy.GetComponent<CharacterMovement>().FloatingIdle);

		// From y 2, below the band, he must climb past 3 within half a second and settle at 8
		// again by 3.5 seconds.
		boy.position = new Vector3(0f, 2f, 0f);
		Play.Wait(0.5f);
		Assert.True(boy.position.y > 3f);
		Play.Wait(3f);
		Assert.Equal(8f, boy.position.y);
	}

	[Fact]
	public void DiveWhileHoldingThenResistanceWhenLetGo() {
		Transform boy = Fly();
		Play.Wait(2f);
		// Holding a touch for 0.6 seconds gives a per-frame sink of more than 0.1.
		Play.Down(640f, 360f);
		Play.Wait(0.6f);
		float diving = Drop(boy);
		Assert.True(diving > 0.1f);

		Play.Up(640f, 360f);
		float braking = Drop(boy);
		// Right after letting go he still sinks, but at under half the diving rate. After one more
		// second the drop is negative: he is climbing back.
		Assert.True(braking > 0f && braking < diving * 0.5f);
		Play.Wait(1f);
		Assert.True(Drop(boy) < 0f);
	}

	[Fact]
	public void ClampsAtTheCeilingAndTheScreenEdgesOfItsAspect() {
		Transform boy = Fly();
		// From y 20, a single frame clamps him to the ceiling at 14.
		boy.position = new Vector3(0f, 20f, 0f);
		EngineLoop.Frame();
		Assert.Equal(14f, boy.position.y);

		boy.position = new Vector3(12f, 8f, 0f);
		Play.Down(640f, 360f);
		// Forty 10-pixel drags to the right push past the edge, and x stops at 14. The same drags
		// to the left stop at -15.
		for (int i = 1; i <= 40; i++) Play.Move(640f + 10f * i, 360f);
		Assert.Equal(14f, boy.position.x);
		Play.Up(1040f, 360f);
		boy.position = new Vector3(-13f, 8f, 0f);
		Play.Down(640f, 360f);
		for (int i = 1; i <= 40; i++) Play.Move(640f - 10f * i, 360f);
		Assert.Equal(-15f, boy.position.x);

		// At 960x720 the stage is reloaded and the limits follow the new aspect. From (30, 20),
		// one frame clamps x to 10 and y to about 16.333.
		Screen.SetResolution(960, 720, false);
		SceneManager.Instance.LoadScene("Stage1Scene");
		Play.UntilPlaying();
		boy = Character.Instance.transform;
		boy.position = new Vector3(30f, 20f, 0f);
		EngineLoop.Frame();
		Assert.Equal(10f, boy.position.x);
		Assert.Equal(16.333f, boy.position.y, 3);
	}

	[Fact]
	public void GroundClampHoldsADiveButNotAFall() {
		Transform boy = Fly();
		boy.position = new Vector3(0f, 3f, 0f);
		Play.Down(640f, 360f);
		Play.Wait(1.5f);
		// A dive from y 3 is held at ground height 0.575 with no harm: the state stays FLOATING
		// and energy stays at 100.
		Assert.Equal(0.575f, boy.position.y);
		Assert.Equal(Character.State.FLOATING, Character.Instance.CharacterState);
		Assert.Equal(100f, EnergyManager.Instance.Energy);
		Play.Up(640f, 360f);

		// With energy gone and a crash, he falls below 0.575 and ends DEAD. The ground clamp holds
		// only a live dive, not a fall.
		EnergyManager.Instance.DecrementEnergy(100f);
		Hanger.Instance.Crash(false);
		Play.Wait(2f);
		Assert.Equal(Character.State.DEAD, Character.Instance.CharacterState);
		Assert.True(boy.position.y < 0.575f);
	}
}
