/*
 * Plays level 1 through Play and Host and checks the bubble game from what the GUI stub recorded:
 * the status line's labels, the rects of drawn bubble textures, and console lines for sounds and
 * logs. Most clicks are on the default 960 by 640 screen.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BubbleTests
{
	/// <summary>
	/// Cuts off the frame number so statuses from different frames can be compared by score and
	/// timer alone.
	/// </summary>
	static string Labels(string status) { return status.Substring(status.IndexOf("labels")); }

	/// <summary>
	/// Any drawn texture whose name starts with bubble, the exploded one included.
	/// </summary>
	static Rect[] Bubbles() { return GUI.drawn.Where(d => d.content.StartsWith("bubble")).Select(d => d.rect).ToArray(); }

	// the centre of a bubble away from the screen's edges, the banner and the pause menu's buttons
	static string ClickOnABubble()
	{
		// Looks for up to 600 frames, running one more frame after each miss, so the game may be
		// left that many frames further on.
		for (int i = 0; i < 600; i++, Play.Step(""))
			foreach (Rect b in Bubbles())
			{
				float x = b.xMin + b.width / 2, y = b.yMin + b.height / 2;
				// Keeps 100 px from the sides, below y 130 and above y 520, and out of the box
				// from x 320 to 650 and y 180 to 410.
				if (x > 100 && x < 860 && y > 130 && y < 520 && (x < 320 || x > 650 || y < 180 || y > 410))
					return "click " + x + " " + y;
			}
		throw new Exception("no bubble to click");
	}

	static void Go()
	{
		Play.Start("1");
		// (700, 500) is the press that starts the timer, as the first test shows.
		Play.Step("click 700 500");
	}

	[Fact]
	public void StartScreenMakesBubblesAndGoStartsTheTimer()
	{
		Play.Start("1");
		Assert.Contains("create i / 4", Play.Output);
		Assert.EndsWith("labels []", Play.Step("30"));
		Assert.Contains(GUI.drawn, d => d.content == "background");
		Assert.EndsWith("labels [0, 0:00]", Play.Step("click 700 500"));
		// 61 more frames at 1/60 s each push the timer to one second.
		Assert.EndsWith("labels [0, 0:01]", Play.Step("61"));
	}

	[Fact]
	public void BubblesMoveAndAreReplacedWhenTheyLeave()
	{
		Go();
		Rect[] before = Bubbles();
		Play.Step("");
		Assert.All(Bubbles().Zip(before), b => Assert.NotEqual(b.First, b.Second));
		Play.Step("600");
		Assert.Contains("Bubbledestroyed", Play.Output);
		Assert.Equal(5, Bubbles().Length);
	}

	[Fact]
	public void ClickOnABubblePopsIt()
	{
		Go();
		Assert.Contains("labels [1,", Play.Step(ClickOnABubble()));
		Assert.Contains("PlayOneShot bubbleSound", Play.Output);
		Play.Step("");
		Assert.Contains(GUI.drawn, d => d.content == "bubbleExploded");
		Play.Step("6");
		Assert.DoesNotContain(GUI.drawn, d => d.content == "bubbleExploded");
		Assert.Contains("Bubbledestroyed", Play.Output);
		Assert.Equal(5, Bubbles().Length);
		Go();
		// Takes the first of these points that lies at least 20 px outside every bubble, so the
		// click hits none.
		Vector2 empty = new[] { new Vector2(100, 300), new Vector2(860, 300), new Vector2(480, 300), new Vector2(200, 450), new Vector2(750, 180) }
			.First(p => !Bubbles().Any(b => new Rect(b.xMin - 20, b.yMin - 20, b.width + 40, b.height + 40).Contains(p)));
		Assert.Contains("labels [0,", Play.Step("click " + empty.x + " " + empty.y));
	}

	[Fact]
	public void HudStyleAndRectsFollowTheScreen()
	{
		Play.Start("1", "640x480");
		Play.Step("click 500 400");
		Assert.EndsWith("labels [0, 0:03]", Play.Step("181 show"));
		// These rects are for 640 by 480; Go restarts at 960 by 640, where the timer label has
		// another rect and style.
		Assert.Contains("label (166.67, 7.5, 100, 37.5) 0 scoreGuiStyleBig", Play.Output);
		Assert.Contains("label (493.33, 7.5, 100, 37.5) 0:03 timerGuiStyleBig", Play.Output);
		Go();
		Play.Step("show");
		Assert.Contains("label (740, 10, 150, 50) 0:00 timerGuiStyleGiga", Play.Output);
	}

	[Fact]
	public void PauseStopsTimeBubblesAndClicksUntilResume()
	{
		Go();
		string click = ClickOnABubble();
		// (480, 50) pauses and (480, 246) resumes, as the asserts that follow show.
		string paused = Play.Step("click 480 50");
		Rect[] bubbles = Bubbles();
		Assert.Equal(Labels(paused), Labels(Play.Step("60")));
		Assert.Equal(bubbles, Bubbles());
		Assert.Contains("labels [0,", Play.Step(click));
		Assert.DoesNotContain("PlayOneShot", Play.Output);
		Play.Step("click 480 246");
		Assert.NotEqual(Labels(paused), Labels(Play.Step("60")));
		Assert.NotEqual(bubbles, Bubbles());
	}

	[Fact]
	public void RestartConfirmResetsAndCancelKeeps()
	{
		Go();
		Play.Step(ClickOnABubble());
		Play.Step("click 480 50");
		// (480, 340) opens the restart choice; (575, 440) keeps the game going and (390, 440)
		// restarts it at 0 and 0:00.
		Play.Step("click 480 340");
		Play.Step("click 575 440");
		string kept = Labels(Play.Step(""));
		Assert.StartsWith("labels [1, ", kept);
		Assert.NotEqual(kept, Labels(Play.Step("60")));
		Play.Step("click 480 50");
		Play.Step("click 480 340");
		Rect[] bubbles = Bubbles();
		Play.Step("click 390 440");
		Assert.EndsWith("labels [0, 0:00]", Play.Step(""));
		Assert.NotEqual(bubbles, Bubbles());
		Assert.EndsWith("labels [0, 0:01]", Play.Step("60"));
	}
}
