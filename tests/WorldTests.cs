/*
 * These tests check the health bars, walls falling and dropping a brick bag, and the level exit.
 * Each builds a fresh Demo and feeds Step one frame at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void BarsShowPlayerHealthPer100AndEnemyHealthPer10()
	{
		var demo = new Demo();
		demo.bars[1].entity.GetComponent<EnemyMove>().health = 3;
		demo.Step("hit 25");
		// The values are 75/100 for the player, 3/10 for the enemy and 5/10 for the worker.
		Assert.Equal([0.75f, 0.3f, 0.5f], demo.bars.Select(b => b.GetComponent<Animator>().GetFloat("health")));
	}

	[Fact]
	public void WallFallsWhenItsHitpointsAreSpentAndDropsABag()
	{
		var demo = new Demo();
		demo.Step("pickup BrickPack");
		demo.Step("Fire3_P1");
		var wall = Assert.Single(Engine.All<WallHP>());
		demo.Step("wallhit 4");
		Assert.Equal(6, wall.wallhealth);
		demo.Step("wallhit 6"); // exactly what is left
		Assert.Empty(Engine.All<WallHP>());
		var bag = Assert.Single(Engine.scene, g => g.tag == "BrickPack");
		// The bag drops where the wall stood.
		Assert.Equal(wall.transform.position, bag.transform.position);
		demo.Step("pickup BrickPack");
		demo.Step("Fire3_P1");
		demo.Step("wallhit 50"); // more than is left
		Assert.Empty(Engine.All<WallHP>());
		// The first dropped bag was never picked up, so two bags remain.
		Assert.Equal(2, Engine.scene.Count(g => g.tag == "BrickPack"));
	}

	[Fact]
	public void ExitLoadsTheNextLevelForThePlayerUpToSix()
	{
		var demo = new Demo();
		// Only the Player tag triggers a level change.
		demo.Step("enter enemy");
		Assert.Equal(0, Application.loadedLevel);
		demo.Step("enter Player");
		Assert.Equal(1, Application.loadedLevel);
		Application.loadedLevel = 6;
		demo.Step("enter Player");
		Assert.Equal(6, Application.loadedLevel);
	}
}
