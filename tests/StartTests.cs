/*
 * Tests the game's start by running its entry point on scripted console input and checking the
 * printed lines. Play restores the console output and deletes the prefs file even if the run
 * throws.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : Game
{
    // Plays the start on lines of input, as a player would type them, and returns what it printed.
    static string[] Play(string input)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        try
        {
            // Invokes the entry point with an empty argument array, so the game reads its commands
            // from the redirected input.
            typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            Console.SetOut(console);
            // Keeps prefs saved by one run from reaching the next.
            File.Delete("PlayerPrefs.txt");
        }
        // One element per printed line, so Contains needs exact line matches.
        return output.ToString().Split(Environment.NewLine);
    }

    [Fact]
    public void StartPrintsWhatTheScriptsChangeOnScreen()
    {
        string[] lines = Play("LoadSurvival\nwait 3\nGraphicsManager 2\non AttackStyleManager\nanim A\nCameraShake\nSpecialAttack1\nwait 2\n");
        Assert.Contains("TutorialAnimator Animator on", lines);
        Assert.Contains("scene 1 MainTown loaded", lines);
        Assert.Contains("bloomCam PostProcessingBehaviour on", lines);
        Assert.Contains("Player controller AnimSword", lines);
        Assert.Contains("Swords[0] trail on", lines);
        Assert.Contains("CamTemp shakes", lines);
        Assert.Contains("Player SpecialNumb 1", lines);
        int slow = Array.IndexOf(lines, "time scale 0.3");
        // The search starts at slow, so normal speed must come back after the slowdown.
        Assert.True(slow > 0 && Array.IndexOf(lines, "time scale 1", slow) > slow);
    }
}
