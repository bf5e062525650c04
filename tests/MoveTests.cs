/*
 * These tests check how axes and buttons turn into velocity, position, facing and the animator's
 * Direction, one 0.1 s frame per Step. Facing numbers run 0 north, 1 east, 2 south.
 */
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MoveTests
{
	[Fact]
	public void AxesSetVelocityFacingAndDirection()
	{
		var demo = new Demo();
		demo.Step("Horizontal_P1=1");
		// Axis 1 gives speed 5, so one frame moves 0.5.
		Assert.Equal(new Vector2(5, 0), demo.player.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(0.5f, demo.player.transform.position.x, 3);
		demo.Step("Vertical_P1=-1");
		Assert.Equal(2, demo.pc.getFacing());
		Assert.Equal(2, demo.player.GetComponent<Animator>().GetInteger("Direction"));
	}

	[Theory]
	[InlineData("0.6", 1)]
	[InlineData("0.4", 0)]
	public void OffsetFavoursHorizontalFacing(string x, int facing)
	{
		var demo = new Demo();
		// A horizontal 0.6 beats a vertical 1 for facing, while 0.4 does not.
		demo.Step($"Horizontal_P1={x} Vertical_P1=1");
		Assert.Equal(facing, demo.pc.getFacing());
	}

	[Fact]
	public void HoldFacingKeepsFacingWhileMoving()
	{
		var demo = new Demo();
		demo.Step("Horizontal_P1=1");
		demo.Step("HoldFacing_P1 Vertical_P1=1");
		Assert.Equal(1, demo.pc.getFacing());
		Assert.Equal(new Vector2(0, 5), demo.player.GetComponent<Rigidbody2D>().velocity);
	}

	[Fact]
	public void WithoutRigidbodyMovementTheTransformIsTranslated()
	{
		var demo = new Demo();
		// With moveType off, the transform moves directly and velocity stays zero.
		demo.pc.moveType = false;
		demo.Step("Horizontal_P1=-1");
		Assert.Equal(-0.5f, demo.player.transform.position.x, 3);
		Assert.Equal(new Vector2(0, 0), demo.player.GetComponent<Rigidbody2D>().velocity);
	}
}
