/*
 * Plays level 0 through Play and Host and checks the player from the status line: position,
 * facing, grounded flag, animation, camera position and TV list, with console lines for logs and
 * reloads.
 */
using Xunit;

public class PlatformerTests
{
	[Fact]
	public void RunsTurnsAndJumpsOnceFromTheGround()
	{
		Play.Start("0", "v1");
		// One empty step runs the first frame, where the behaviours get Start, before any input.
		Play.Step("");
		// 30 frames right move 3 units along z, 0.1 a frame.
		Assert.Contains("pos (0.00, 1.00, 3.00) facing 0 grounded True", Play.Step("right 30"));
		Assert.Contains("facing 180", Play.Step("left"));
		Assert.True(Play.Vector(Play.Step("jump 10"), "pos")[1] > 2);
		Play.Step("10");
		Play.Step("jump");
		// a jump pressed in the air would keep it up for another 0.8 s
		Assert.Contains("pos (0.00, 1.00, 2.90) facing 180 grounded True", Play.Step("30"));
	}

	[Fact]
	public void DoubleJumpsAtMostAndPlaysItsAnimations()
	{
		Play.Start("0");
		Assert.Contains("anim run", Play.Step("right 10"));
		Assert.Contains("anim idle", Play.Step("5"));
		Assert.Contains("anim jump", Play.Step("jump"));
		float falling = Play.Vector(Play.Step("30"), "pos")[1];
		Assert.True(Play.Vector(Play.Step("jump"), "pos")[1] > falling);
		falling = Play.Vector(Play.Step("40"), "pos")[1];
		Assert.True(Play.Vector(Play.Step("jump"), "pos")[1] < falling);
	}

	[Fact]
	public void WallJumpTurnsRoundAndLeavesTheWall()
	{
		Play.Start("0");
		// 70 frames left from z 0 bring the player against the wall, whose face is at z -6, so the
		// centre stops at -5.5.
		Play.Step("left 70");
		Play.Step("jump");
		float[] against = Play.Vector(Play.Step("5"), "pos");
		string status = Play.Step("jump");
		Assert.Contains("jump vers le right", Play.Output);
		Assert.Contains("facing 0 grounded False", status);
		Assert.True(Play.Vector(Play.Step("10"), "pos")[2] > against[2] + 1);
	}

	[Fact]
	public void CameraStaysBehindThePlayer()
	{
		Play.Start("0");
		foreach (string step in new[] { "right 20", "jump 5", "left 30" })
		{
			string status = Play.Step(step);
			float[] player = Play.Vector(status, "pos"), camera = Play.Vector(status, "camera");
			// The camera keeps the player's x and y and stays 9 behind on z.
			Assert.Equal(new[] { player[0], player[1], player[2] - 9 }, camera);
		}
	}

	[Fact]
	public void TriggersFillTheListLogAndReloadFromTheVoid()
	{
		Play.Start("0");
		// Ending at z 7, the player has passed the TVs at z 3 and 6 but not the one at 9.
		Assert.EndsWith("tv [Tv1, Tv2]", Play.Step("right 70"));
		Play.Start("0");
		Play.Step("left 30");
		Play.Step("jump 30");
		Assert.Contains("coinBox", Play.Output);
		Play.Step("right 300");
		string status = Play.Step("60");
		// Falling through the gap between z 20 and 24 reaches the trigger under the level, whose
		// log line comes just before the reload.
		Assert.Contains("vide\nLoadLevel 0", Play.Output);
		Assert.Contains("pos (0.00, 1.00, 0.00)", status);
		Assert.EndsWith("tv []", status);
	}

	[Fact]
	public void EndOfLevelLogsFinAndReloads()
	{
		Play.Start("0");
		Play.Step("right 100");
		string before = Play.Output;
		// through the untagged trigger at z 12
		Assert.EndsWith("tv [Tv1, Tv2, Tv3]", Play.Step("right 40"));
		// The untagged trigger adds no output.
		Assert.Equal(before, Play.Output);
		Play.Step("right 50");
		Play.Step("right jump 30");
		Play.Step("right 260");
		Assert.EndsWith("fin\nLoadLevel 0\n", Play.Output);
	}
}
