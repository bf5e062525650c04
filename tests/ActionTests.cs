/*
 * These tests drive the player through Demo.Step, one 0.1 s frame per call, and check throwing,
 * melee, wall placement, damage and lives, and pickups. Each test builds its own Demo, which
 * resets the shared engine state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ActionTests
{
	[Fact]
	public void ThrowSpendsABrickAndWaitsForFireRate()
	{
		var demo = new Demo();
		demo.Step("Fire1_P1"); // no bricks: nothing thrown
		Assert.Empty(Engine.All<BrickMover>());
		// Two Brick pickups give two bricks, since one throw later leaves one.
		demo.Step("pickup Brick pickup Brick");
		demo.Step("Vertical_P1=1 Fire1_P1");
		var brick = Assert.Single(Engine.All<BrickMover>());
		Assert.Equal(new Vector2(0, 10), brick.GetComponent<Rigidbody2D>().velocity);
		// The player is at y 0, the brick spawns at 0.5, and one frame at 10 units/s adds 1.
		Assert.Equal(1.5f, brick.transform.position.y, 3); // 0.5 north of the player, then one frame of flight
		Assert.Equal(1, demo.pc.bricks);
		// The throw came at t=0.2. These frames run from t=0.3 to 0.7, and the next throw comes at
		// t=0.8. Fire1_P1 stays held across them, so that throw happens while held, not on a fresh
		// press.
		for (int i = 0; i < 5; i++) demo.Step("Fire1_P1"); // 0.5 s later: not yet
		Assert.Single(Engine.All<BrickMover>());
		demo.Step("Fire1_P1");
		Assert.Equal(2, Engine.All<BrickMover>().Count);
		Assert.Equal(0, demo.pc.bricks);
	}

	[Fact]
	public void MeleeEnablesTheFacingColliderFor03Seconds()
	{
		var demo = new Demo();
		// Horizontal 1 faces east, so only the right collider turns on.
		demo.Step("Horizontal_P1=1 Fire2_P1");
		Assert.True(demo.pc.meleeright.GetComponent<Collider2D>().enabled);
		Assert.False(demo.pc.meleeup.GetComponent<Collider2D>().enabled);
		Assert.Equal(["Attack1"], demo.player.GetComponent<Animator>().triggers);
		// The collider is on at t=0.1, 0.2 and 0.3, and off at 0.4.
		demo.Step("");
		demo.Step("");
		Assert.True(demo.pc.meleeright.GetComponent<Collider2D>().enabled);
		demo.Step("");
		Assert.False(demo.pc.meleeright.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void WallIsPlacedOncePerPressWhenBricksAreEnough()
	{
		var demo = new Demo();
		// One brick is below the wall cost of 3.
		demo.Step("pickup Brick Fire3_P1"); // too few bricks
		Assert.Empty(Engine.All<WallHP>());
		// The BrickPack lifts the total to 6 bricks, and the axis faces the player east.
		demo.Step("pickup BrickPack Horizontal_P1=1");
		demo.Step("Fire3_P1");
		demo.Step("Fire3_P1"); // held: no second wall
		var wall = Assert.Single(Engine.All<WallHP>());
		// A wall facing east is placed 0.3 east of the player and turned 90 degrees.
		Assert.Equal(demo.player.transform.position.x + 0.3f, wall.transform.position.x, 3);
		Assert.Equal(90, wall.transform.rotation.eulerAngles.z);
		Assert.Equal(3, demo.pc.bricks);
	}

	[Fact]
	public void LethalHitWithLivesLeftSpendsALifeAndFlashesInvulnerable()
	{
		var demo = new Demo();
		var sprite = demo.player.GetComponent<SpriteRenderer>();
		demo.Step("hit 40");
		Assert.Equal(60, demo.pc.getHealth());
		// 60 - 150 is lethal, so a life is spent (3 to 2) and health returns to 100.
		demo.Step("hit 150");
		Assert.Equal((2, 100), (demo.pc.lives, demo.pc.getHealth()));
		demo.Step("hit 30"); // ignored
		Assert.Equal(100, demo.pc.getHealth());
		Assert.False(sprite.enabled);
		// 25 frames, 2.5 s later, the flashing has ended and the sprite is on.
		for (int i = 0; i < 25; i++) demo.Step("");
		Assert.True(sprite.enabled);
		demo.Step("hit 30");
		Assert.Equal(70, demo.pc.getHealth());
		demo.Step("hit 100");
		for (int i = 0; i < 22; i++) demo.Step("");
		demo.Step("hit 100"); // a life lost as the last one's flashing stops still ends 2.2 s later
		for (int i = 0; i < 22; i++) demo.Step("");
		demo.Step("hit 30");
		Assert.Equal((0, 70), (demo.pc.lives, demo.pc.getHealth()));
	}

	[Fact]
	public void LethalHitWithNoLivesLeftKillsThePlayer()
	{
		var demo = new Demo();
		demo.pc.lives = 0;
		demo.Step("hit 100");
		Assert.Contains("Death", demo.player.GetComponent<Animator>().triggers);
		Assert.False(demo.pc.alive);
		demo.Step("Horizontal_P1=1");
		// A dead player does not move on input.
		Assert.Equal(0f, demo.player.transform.position.x);
	}

	[Fact]
	public void PickupsGiveTheirItemAndDestroyIt()
	{
		var demo = new Demo();
		// Health 50 is restored to 100 by the HealthPack, lives go from 3 to 4, and bricks are 1 +
		// 5. Only the Junk object stays in the scene.
		demo.Step("hit 50 pickup Brick pickup BrickPack pickup HealthPack pickup LifePack pickup Junk");
		Assert.Equal((6, 100, 4), (demo.pc.bricks, demo.pc.getHealth(), demo.pc.lives));
		Assert.Equal(["Junk"], Engine.scene.Select(g => g.tag).Except(["Untagged", "Player", "enemy"]));
	}
}
