/*
 * Drives the monoliths in the game level by sending them MoveDown, MoveUp, Scale and Descale
 * messages through the session, then reads their transforms and colliders. The tests check where a
 * monolith stops, when its collider becomes a trigger, and how its width changes over counted
 * frames.
 */
using System;
using UnityEngine;
using Xunit;

public class MonolithTests : Play
{
	/// <summary>
	/// Distance moved by one MoveDown or MoveUp message: 0.02 × 5.3879247 / 1.5 ≈ 0.0718.
	/// </summary>
	const float step = 0.02f * 5.3879247f / 1.5f;

	/// <summary>
	/// Any axis other than "x" or "y" reads z.
	/// </summary>
	static float Along(string axis, Vector3 v) { return axis == "x" ? v.x : axis == "y" ? v.y : v.z; }

	[Theory]
	[InlineData("MonolithScript", "y", 0, -7.923117f)]
	[InlineData("MonolithScriptCeiling", "y", 0, 7.923117f)]
	[InlineData("MonolithScriptMuseum", "y", -2.776432f, -10.699549f)]
	[InlineData("MonolithXScriptLeftWall", "x", 0, 7.923117f)]
	[InlineData("MonolithXScriptRightWall", "x", 0, -7.923117f)]
	[InlineData("MonolithZScriptNorthWall", "z", 0, -7.923117f)]
	[InlineData("MonolithZScriptSouthWall", "z", 0, 7.923117f)]
	public void A_monolith_steps_between_its_bounds(string name, string axis, float up, float down)
	{
		Start("game");
		var t = Get<Transform>(name);
		Run("send " + name + " MoveDown");
		// One MoveDown moves one step from the upper bound toward the lower bound. For
		// MonolithScriptMuseum: -2.776432 + (-1) × 0.0718 ≈ -2.8483. The comparison uses 4 decimal
		// places.
		Assert.Equal(up + Math.Sign(down - up) * step, Along(axis, t.position), 4);
		// 150 steps cover about 10.8 units, more than the 7.92-unit span, so the monolith must
		// have stopped at its bound.
		for (int i = 0; i < 150; i++) Run("send " + name + " MoveDown");
		Assert.InRange(Math.Abs(Along(axis, t.position) - down), 0, step);
		for (int i = 0; i < 150; i++) Run("send " + name + " MoveUp");
		Assert.InRange(Math.Abs(Along(axis, t.position) - up), 0, step);
	}

	[Fact]
	public void A_monolith_at_the_bottom_lets_the_player_through()
	{
		Start("game");
		var collider = Get<Collider>("MonolithScript");
		Assert.False(collider.isTrigger);
		for (int i = 0; i < 150; i++) Run("send MonolithScript MoveDown");
		Assert.True(collider.isTrigger);
		Run("send MonolithScript MoveUp");
		Assert.False(collider.isTrigger);
	}

	[Fact]
	public void The_scaling_monolith_widens_and_narrows_over_a_second_and_a_half()
	{
		Start("game");
		var t = Get<Transform>("MonolithScale");
		Assert.Equal(3.676177f, t.localScale.x);
		Run("send MonolithScale Scale", "wait 40");
		Assert.InRange(t.localScale.x, 3.7f, 12.9f);
		Run("wait 40");
		Assert.Equal(12.91702f, t.localScale.x);
		// Descale runs for 10 frames before Scale is sent again, and 80 more frames must end at
		// the starting width.
		Run("send MonolithScale Descale", "wait 10", "send MonolithScale Scale", "wait 80");
		Assert.Equal(3.676177f, t.localScale.x);
	}
}
