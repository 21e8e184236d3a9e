/*
 * Drives the built host as a separate dotnet process: each test writes a script of commands to its
 * standard input and checks the timed lines it prints. Time is the frame count over 60, and each
 * press or release runs one frame. "wait s" runs round(s × 60) frames, and a line printed during
 * frame f carries f/60 to two places, so every expected time can be traced from the commands. Each
 * Play starts a new process, so the clock, the seeded random numbers and all static state begin
 * afresh.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Each job runs through the start as a player would: commands typed into the program, and the
/// lines it prints read back.
/// </summary>
public class JobTests
{
	/// <summary>
	/// After these 126 frames the next frame is frame 126, printed 2.10; the splash's scene change
	/// has already printed at 2.00.
	/// </summary>
	const string Menu = "wait 2.1\n";
	/// <summary>
	/// Down and Return take frames 126 to 129, so the button fires on the release at 2.15, and the
	/// wait leaves the clock at frame 190, 3.17.
	/// </summary>
	const string TwoPlayers = Menu + "press DownArrow\nrelease DownArrow\npress Return\nrelease Return\nwait 1\n";

	static string OnePlayer(int level)
	{
		// Each down is followed by 0.6 s so that it clears the half-second gap between moves; the
		// logged level is one more than the number of downs, as the theory's data shows.
		return Menu + "press Return\nrelease Return\nwait 1\n" + string.Concat(Enumerable.Repeat("press DownArrow\nrelease DownArrow\nwait 0.6\n", level)) + "press Return\nrelease Return\n";
	}

	static string Play(string commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
		using (Process host = Process.Start(start))
		{
			host.StandardInput.Write(commands);
			// Closing input makes the host's ReadLine return null, which ends its loop and the
			// process, so ReadToEnd can finish.
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return output;
		}
	}

	static int Count(string output, string line)
	{
		// Matches the text anywhere in a line, so the time prefix does not matter.
		return output.Split('\n').Count(l => l.Contains(line));
	}

	[Fact]
	public void SplashLeadsToTheMenuWhoseCursorsBringInThenTurn()
	{
		// Nothing prints before 2.00: frame 120 loads the menu and frame 121, 2.02, runs the
		// cursor's Start. The shows fall at frames 126, 156 and 216; the 1 s bring-in clip from
		// 2.02 still plays at 2.60, and only at 3.60 is the cursor turned.
		string output = Play("wait 1.9\nshow Cursor 0\nwait 0.2\nshow Cursor 0\nwait 0.5\nshow Cursor 0\nwait 1\nshow Cursor 0\n");
		Assert.StartsWith("show Cursor 0: no such object\n2.00 scene MainMenu\n2.02 anim Cursor 0 themeLogoBringIn", output);
		Assert.Contains("show Cursor 0 at (0.00, 0.00) angle 0.0\nshow Cursor 0 at (0.00, 0.00) angle 0.0\nshow Cursor 0 at (0.00, 0.00) angle 2.9", output);
	}

	[Fact]
	public void ArrowsMoveTheHighlightAndTheCursor()
	{
		string output = Play(Menu + "press DownArrow\nshow Button 0\nshow Button 1\nshow Cursor 0\nwait 0.6\npress UpArrow\nshow Button 0\nshow Button 1\nshow Cursor 0\n");
		// The DownArrow press runs frame 126, 2.10; after 36 more frames the UpArrow press runs
		// frame 163, 163/60 = 2.717, printed 2.72. The hovered button shows its hover texture, and
		// the cursor sits on its row at y = -row.
		Assert.Contains("2.10 sound buttonOver\nshow Button 0 at (0.00, 0.00) angle 0.0 texture mainTex\nshow Button 1 at (0.00, -1.00) angle 0.0 texture hover\nshow Cursor 0 at (0.00, -1.00)", output);
		Assert.Contains("2.72 sound buttonOver\nshow Button 0 at (0.00, 0.00) angle 0.0 texture hover\nshow Button 1 at (0.00, -1.00) angle 0.0 texture mainTex\nshow Cursor 0 at (0.00, 0.00)", output);
	}

	[Fact]
	public void TheHighlightStopsAtEitherEndWhileAClipPlaysAndWithinHalfASecond()
	{
		// The highlight starts on row 0, so UpArrow there makes no sound.
		Assert.Equal(0, Count(Play(Menu + "press UpArrow\n"), "buttonOver"));
		// Held down for 3 s over five buttons: a move each 0.5 s, and none past the last.
		Assert.Equal(4, Count(Play(Menu + "axis Vertical 1\nwait 3\n"), "buttonOver"));
		// Panel 1 takes input 0.5 s after it is brought in, but its clip plays for 1 s.
		string output = Play(Menu + "press Return\nrelease Return\nwait 0.7\npress DownArrow\nrelease DownArrow\nwait 0.5\npress DownArrow\n");
		// Return fires at 2.12, and panel 1's 1 s clip runs until 3.12. The first DownArrow, at
		// frame 170 or 2.83, is ignored; the second, at frame 202 or 3.37, moves the highlight.
		Assert.Equal(1, Count(output, "buttonOver"));
		Assert.Contains("3.37 sound buttonOver", output);
	}

	[Fact]
	public void ButtonsBringPanelsInAndBack()
	{
		string output = Play(Menu + "press Return\nrelease Return\npress Return\nrelease Return\nwait 0.6\nshow Panel 0\n"
			+ "axis Vertical 1\nwait 1.6\naxis Vertical 0\nwait 1\npress Return\nrelease Return\nwait 1\nshow Panel 1\n"
			+ "press DownArrow\npress DownArrow\nrelease DownArrow\nwait 0.6\npress DownArrow\nrelease Return\nwait 1\nrelease Return\nwait 1\n"
			+ "press DownArrow\nrelease DownArrow\nrelease Return\nwait 1\nrelease Return\nwait 1\n");
		// Panel 0, dismissed at 2.12, is not found 0.6 s later, because Find sees only objects
		// that are active in the hierarchy.
		Assert.Contains("2.12 sound buttonFire\n2.12 anim Panel 0 dismissForward\n2.12 anim Panel 1 bringInForward\nshow Panel 0: no such object", output);
		Assert.Equal(6, Count(output, "sound buttonFire"));
		Assert.Contains("anim Panel 1 dismissBack\n5.38 anim Panel 0 bringInBack\nshow Panel 1: no such object", output);
		Assert.Contains("sound buttonFire\n7.07 anim Panel 0 dismissForward\n7.07 anim Panel 2 bringInForward\n8.08 sound buttonFire\n8.08 anim Panel 2 dismissBack\n8.08 anim Panel 0 bringInBack", output);
		Assert.Contains("anim Panel 3 bringInForward\n", output);
		Assert.Contains("anim Panel 3 dismissBack\n", output);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 2)]
	[InlineData(2, 3)]
	public void OnePlayerStartsAGameAgainstTheComputerAtItsLevel(int downs, int level)
	{
		string output = Play(OnePlayer(downs) + "wait 0.1\n");
		Assert.Matches("sound buttonFire\n.* anim Panel 1 dismissForward\n.* scene ouroboros\n.* log " + level + "\n", output);
		Assert.Contains("label Player 1: 0", output);
		Assert.Contains("label Computer: 0", output);
	}

	[Fact]
	public void TwoPlayersStartsAGameThreeQuartersOfASecondLater()
	{
		string output = Play(TwoPlayers);
		// The game scene loads 45 frames after the fire, at frame 174 or 2.90. The labels first
		// print in frame 175, 2.92, when the new scripts start and OnGUI runs.
		Assert.Contains("2.15 sound buttonFire\n2.15 anim Panel 0 dismissForward\n2.90 scene ouroboros", output);
		Assert.Contains("label Player 1: 0\n2.92 label Player 2: 0", output);
	}

	[Fact]
	public void ExitQuitsOneAndAHalfSecondsLater()
	{
		string output = Play(Menu + "axis Vertical 1\nwait 2.2\naxis Vertical 0\npress Return\nrelease Return\nwait 3\nshow Panel 1\n");
		// Return is released at frame 259, 4.32, and quit follows 90 frames later. Engine.quit
		// stops both the wait and the read loop, so the final show never runs and the output ends
		// on quit.
		Assert.EndsWith("4.32 sound buttonFire\n4.32 anim Panel 0 dismissBack\n5.82 quit\n", output);
	}

	[Fact]
	public void PlayerOneRunsJumpsAndSwitchesSideAsTheHuman()
	{
		string output = Play(TwoPlayers + "axis Player1 Horizontal 1\nwait 1\nshow Human\naxis Player1 Horizontal 0.5\nwait 1\naxis Player1 Horizontal 0\nwait 0.1\nshow Human\n"
			+ "axis Player1 Vertical 1\nwait 1\naxis Player1 Vertical 0\nwait 0.1\naxis Player1 Vertical -1\nwait 1\nshow Human Animation\naxis Player1 Vertical 0\nwait 0.1\naxis Player1 Vertical -1\nwait 0.1\nshow Human Animation\n");
		// The human starts turned -120, which reads back as 240. A second at full axis brings him
		// to 200 and a second at half axis to 180, so his turn scales with the axis.
		Assert.Contains("anim Human Animation Run\nshow Human at (0.00, 0.00) angle 200.0\n", output);
		Assert.Contains("anim Human Animation Idle\nshow Human at (0.00, 0.00) angle 180.0\n", output);
		Assert.Equal(1, Count(output, "sound humanJump"));
		// The jump begins on the first frame of Vertical 1, frame 316, printed 5.27; holding the
		// axis for the whole second still sounds it only once.
		Assert.Contains("anim Human Animation Jump\n5.27 anim Human jump\n", output);
		// Turned to 180, the sprite's local offset points down, so -0.46 is the outer side and
		// -0.25 the inner. The first -1 reaches the inner side and the second leaves it, giving
		// two switchSides.
		Assert.Matches(@"show Human Animation at \(-?0.00, -0.25\)", output);
		Assert.Matches(@"show Human Animation at \(-?0.00, -0.46\)", output);
		Assert.Equal(2, Count(output, "sound switchSides"));
	}

	[Fact]
	public void PlayerTwoAttacksAndBitesAsTheSnake()
	{
		string output = Play(TwoPlayers + "axis Player2 Vertical 1\nwait 1\naxis Player2 Vertical -1\nwait 1\naxis Player2 Vertical 0\nwait 0.1\naxis Player2 Vertical -1\nwait 0.1\naxis Player2 Vertical 0\n"
			+ "axis Player2 Horizontal 1\nwait 0.1\naxis Player2 Horizontal 0\nshow SnakeParent\nwait 1\naxis Player2 Horizontal -1\nwait 0.1\naxis Player2 Horizontal 0\nshow SnakeParent\nshow Shockwave\n");
		// The warning lasts two passes of 0.4 s, so the spikes come 0.8 s after 3.17, at 3.97.
		// Holding -1 from 4.17 raises no second warning; the inner warning waits for the fresh -1
		// at 5.27.
		Assert.Contains("3.17 anim Outer Attack Warning warning\n3.97 anim Outer Attack spikes\n3.97 sound spikeSound\n", output);
		Assert.Equal(2, Count(output, "Attack Warning warning"));
		Assert.Contains("5.27 anim Inner Attack Warning warning\n", output);
		// A short Horizontal 1 gives a big bite that leaves the snake at 330. A short -1 then
		// sounds the shockwave, leaves the snake at 320 and puts a wave in the scene.
		Assert.Contains("sound bigBiteSound\nshow SnakeParent at (0.00, 0.00) angle 330.0\n", output);
		Assert.Contains("sound shockwaveSound\nshow SnakeParent at (0.00, 0.00) angle 320.0\nshow Shockwave at (0.00, 0.00) angle", output);
	}

	[Fact]
	public void SpikesKnockDownTheHumanOnTheirSideAndLockHisControls()
	{
		string output = Play(TwoPlayers + "axis Player2 Vertical 1\nwait 0.1\naxis Player2 Vertical 0\nwait 1\naxis Player1 Horizontal 1\nwait 1\nshow Human\nwait 1\nshow Human\n");
		// The spikes at 3.97 knock the outer human down one frame later. His Horizontal 1 from
		// frame 256 moves nothing until Run at 6.02, frame 361; the 15 frames to 375 at 40 degrees
		// a second give the 10 degrees from 240 to 230.
		Assert.Contains("3.97 sound spikeSound\n3.98 anim Human Fall Animation fall\n5.00 anim Human Fall Animation lie\nshow Human at (0.00, 0.00) angle 240.0\n", output);
		Assert.Contains("6.02 anim Human Animation Run\nshow Human at (0.00, 0.00) angle 230.0\n", output);
		output = Play(TwoPlayers + "axis Player1 Vertical -1\nwait 0.1\naxis Player1 Vertical 0\naxis Player2 Vertical 1\nwait 0.1\naxis Player2 Vertical 0\nwait 3\n");
		// He is on the inner side when the warning starts at frame 196, 3.27, so the outer spikes
		// 0.8 s later miss him.
		Assert.Contains("4.07 anim Outer Attack spikes", output);
		Assert.DoesNotContain("Fall", output);
	}

	[Fact]
	public void AShockwaveTurnsFadesAndSlowsAStandingHumanOnTheOuterSide()
	{
		string output = Play(TwoPlayers + "axis Player2 Horizontal -1\nwait 0.1\naxis Player2 Horizontal 0\nwait 1.1\nshow Shockwave Animation\nwait 2\n"
			+ "axis Player1 Horizontal 1\nwait 1\nshow Human\nwait 1\nshow Human\nwait 1\nshow Human\nwait 1\nshow Shockwave\n");
		// The hit is logged at 6.28 while the human stands. A later second at full axis moves him
		// 38.2 degrees, from 218.8 to 180.6, then another 40.3, and the wave is gone by the last
		// show.
		Assert.Contains("show Shockwave Animation at (-0.33, 0.32) angle 45.3 shown alpha 0.74\n6.28 log hit shockwave\n", output);
		Assert.Contains("angle 218.8\nshow Human at (0.00, 0.00) angle 180.6\nshow Human at (0.00, 0.00) angle 140.3\nshow Shockwave: no such object", output);
		// Two shockwaves at once: each fades its own sprite.
		output = Play(TwoPlayers + "axis Player2 Horizontal -1\nwait 0.1\naxis Player2 Horizontal 0\nwait 1\naxis Player2 Horizontal -1\nwait 0.1\naxis Player2 Horizontal 0\nwait 3.5\nshow Shockwave Animation\n");
		Assert.Contains("show Shockwave Animation at (0.18, -0.42) angle 203.3 shown alpha 0.20\n", output);
	}

	[Fact]
	public void AShockwaveMissesAJumpingHumanAndOneOnTheInnerSide()
	{
		string output = Play(TwoPlayers + "axis Player2 Horizontal -1\nwait 0.1\naxis Player2 Horizontal 0\nwait 2.7\naxis Player1 Vertical 1\nwait 2\n");
		// The jump starts at frame 358, 5.97, and no hit is logged.
		Assert.Contains("5.97 anim Human jump", output);
		Assert.DoesNotContain("hit shockwave", output);
		output = Play(TwoPlayers + "axis Player1 Vertical -1\naxis Player2 Horizontal -1\nwait 0.1\naxis Player2 Horizontal 0\nwait 5\n");
		Assert.Contains("sound switchSides", output);
		Assert.DoesNotContain("hit shockwave", output);
	}

	[Fact]
	public void TheHumanReachingTheSnakesBackWinsAndTheRolesSwap()
	{
		string output = Play(TwoPlayers + "axis Player1 Horizontal 1\nwait 6\naxis Player1 Horizontal 0\nwait 3\nshow Human\nshow Main Camera\n"
			+ "axis Player1 Horizontal 1\nwait 5\n");
		// The stab starts with the human's win at 8.47 and the kill sounds 1 s later. Player 1's
		// score label changes only when the 1.5 s snake die clip ends, at 10.97.
		Assert.Contains("8.47 log Human Wins\n8.47 anim Human Stab Animation stab\n9.47 sound killSound\n9.47 sound snakeDeath\n9.47 anim SnakeParent snake die\n"
			+ "10.97 anim SnakeParent snake default\n10.97 label Player 1: 1\n", output);
		// After the swap the human is back at 240 and the camera is unturned. Player 1's
		// Horizontal 1 at frame 730, 12.17, now gives the snake's big bite.
		Assert.Contains("show Human at (0.00, 0.00) angle 240.0\nshow Main Camera at (0.00, 0.00) angle 0.0\n12.17 anim SnakeParent snake big bite\n", output);
		Assert.Contains("log Snake Wins", output);
		Assert.Contains("label Player 1: 2", output);
	}

	[Fact]
	public void TheSnakeBitingTheHumanWinsAndTheRolesSwap()
	{
		string output = Play(TwoPlayers + "axis Player2 Horizontal 1\nwait 2.4\naxis Player2 Horizontal 0\nwait 3\naxis Player2 Horizontal 1\nwait 0.1\n");
		Assert.Contains("4.73 log Snake Wins\n4.73 anim Human Fall Animation fall\n4.73 sound killSound\n", output);
		Assert.Contains("label Player 2: 1\n", output);
		// After the swap Player 2 plays the human, so his last Horizontal 1 ends the output on
		// Run.
		Assert.EndsWith("anim Human Animation Run\n", output);
		Assert.Equal(3, Count(output, "snake big bite"));
	}

	[Fact]
	public void TheComputerPlaysTheRolePlayerOneDoesNot()
	{
		string output = Play(OnePlayer(0) + "wait 9\nshow Human\nwait 1\nshow Human\naxis Player1 Vertical 1\nwait 0.1\naxis Player1 Vertical 0\nwait 1\n"
			+ "axis Player1 Horizontal -1\nwait 0.1\naxis Player1 Horizontal 0\nwait 2.5\n");
		// Before any input, the computer's snake bites at 4.68 and warns 0.5 s later.
		Assert.Contains("4.68 anim SnakeParent snake big bite\n4.68 sound bigBiteSound\n5.18 anim Outer Attack Warning warning\n", output);
		Assert.Contains("label Computer: 1\n", output);
		// Once the computer wins, Player 1 becomes the snake: his Vertical 1 at frame 790, 13.17,
		// raises an outer warning. The computer's human switches side on the next frame and later
		// jumps on the inner side at 15.20, so no Fall follows.
		Assert.Contains("angle 201.3\nshow Human at (0.00, 0.00) angle 185.3\n13.17 anim Outer Attack Warning warning\n13.18 sound switchSides\n", output);
		Assert.Contains("15.20 anim Human jump inner\n", output);
		Assert.DoesNotContain("Fall", output.Substring(output.IndexOf("13.18 sound switchSides")));
	}

	[Fact]
	public void EscapeLeavesTheGameForTheMenu()
	{
		Assert.EndsWith("3.17 scene MainMenu\n", Play(TwoPlayers + "press Escape\n"));
		// Leaving on the inner side during a warning, then while knocked down, carries neither into the next game.
		string again = "press Escape\nrelease Escape\n" + TwoPlayers;
		string output = Play(TwoPlayers + "axis Player1 Vertical -1\nwait 0.1\naxis Player1 Vertical 0\naxis Player2 Vertical 1\nwait 0.1\naxis Player2 Vertical 0\nwait 0.2\n"
			+ again + "axis Player2 Vertical 1\nwait 0.1\naxis Player2 Vertical 0\nwait 1.5\n" + again + "axis Player1 Horizontal 1\nwait 0.5\n");
		// The clock keeps running across scenes, which makes the third game's times late. Its
		// outer warning at 6.77, spikes 0.8 s later and a fall one frame after that show the human
		// outside and standing again.
		Assert.Contains("6.77 anim Outer Attack Warning warning\n7.58 anim Outer Attack spikes\n7.58 sound spikeSound\n7.60 anim Human Fall Animation fall\n", output);
		Assert.EndsWith("anim Human Animation Run\n", output);
	}
}
