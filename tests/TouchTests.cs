// TouchHandler's reading of a finger (tap, hold, drag, swipe) and CharacterInput leaving the GUI's touches alone.
using UnityEngine;
using Xunit;

public class TouchTests
{
	/// <summary>
	/// Each assertion reads the handler at index 0, the same touch index that Lift ends, so both
	/// helpers refer to one finger.
	/// </summary>
	static TouchHandler Finger() {
		return TouchManager.Instance.TouchHandlers[0];
	}

	/// <summary>
	/// Runs one frame after the Ended phase is set, so the handler has read the release before the
	/// next assertion checks Released.
	/// </summary>
	static void Lift(float x, float y) {
		Input.SetTouch(0, TouchPhase.Ended, new Vector2(x, y));
		EngineLoop.Frame();
	}

	[Fact]
	public void TapReleasesStationaryAndHoldStartsAfterTheHoldTime() {
		Play.Load("Stage1Scene");
		Play.Down(640f, 360f);
		Assert.True(Finger().Pressed && Finger().PreHoldPressing);
		Lift(640f, 360f);
		Assert.True(Finger().Released && Finger().StationaryReleased);

		Play.Down(640f, 360f);
		// Still at 0.15 s the finger is no hold, but at 0.25 s it is, so the hold time lies
		// between the two; once holding, the finger stops counting as pre-hold or drag.
		Play.Wait(0.15f);
		Assert.False(Finger().Holding);
		Play.Wait(0.1f);
		Assert.True(Finger().Holding);
		Assert.False(Finger().PreHoldPressing || Finger().Dragging);
	}

	[Fact]
	public void DragIsNoTapAndSwipesOncePerSwipeDistance() {
		Play.Load("Stage1Scene");
		Play.Down(400f, 360f);
		int swipes = 0;
		// Sixteen moves of 20 px carry the finger 320 px to the right, and Swiped is set on
		// exactly three of those frames.
		for (float x = 420f; x <= 720f; x += 20f) {
			Play.Move(x, 360f);
			if (Finger().Swiped) swipes++;
		}
		Assert.Equal(3, swipes);
		Assert.True(Finger().Dragging && !Finger().Holding);
		Assert.Equal(1, Finger().DirectionX);
		// After 0.2 s without moving, DirectionX falls back to 0 even though the finger is still
		// down.
		Play.Wait(0.2f);
		Assert.Equal(0, Finger().DirectionX);
		// back near where it pressed: still a drag, so no tap
		Play.Move(405f, 360f);
		Assert.Equal(-1, Finger().DirectionX);
		Assert.True(Finger().Dragging);
		Lift(405f, 360f);
		Assert.True(Finger().Released);
		Assert.False(Finger().StationaryReleased);
	}

	[Fact]
	public void CharacterInputIgnoresTouchesOnTheGui() {
		Play.Load("Stage1Scene");
		CharacterInput input = Play.Find<CharacterInput>("Character");
		// held on the pause button
		Play.Down(1200f, 660f);
		// A hold that starts on the pause button makes the handler report Holding, yet
		// CharacterInput does not turn it into a dive.
		Play.Wait(0.3f);
		Assert.True(Finger().Holding);
		Assert.False(input.Diving());
		// A 60 px drag gives the finger a direction of -1, but CharacterInput still reports no
		// movement; at 1000, 200 px from the press, it follows the leftward drag.
		Play.Move(1140f, 660f);
		Assert.Equal(-1, Finger().DirectionX);
		Assert.Equal(0, input.MovementInputX());
		Play.Move(1000f, 660f);
		Assert.Equal(-1, input.MovementInputX());
		Lift(1000f, 660f);

		// The same 0.3 s hold in the middle of the screen does count as a dive.
		Play.Down(640f, 360f);
		Play.Wait(0.3f);
		Assert.True(input.Diving());
	}
}
