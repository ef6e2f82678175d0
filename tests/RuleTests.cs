/*
 * Drives the player through Run: each test writes starting preferences, types a script of commands
 * separated by semicolons, then checks the text printed by each show, in order from index zero,
 * and the preferences saved when the player exits. Run.Continue leads most scripts, and every test
 * but the language one starts from the Saved prefix. A test may call Type again on the same Run,
 * and that script then starts from whatever the first one saved.
 */
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// The trailing space lets a test append more key=value pairs directly, since Run turns every
    /// space into a new line of the preferences file.
    /// </summary>
    private const string Saved = "isNewGame=false language=en ";

    [Fact]
    public void StoryFalseBranchUnknownNodeAndHintTyping()
    {
        var run = new Run(Saved + "curActId=0_3 door=shut").Type(Run.Continue +
            "wait 2;press Escape;press Space;wait 0.1;show;wait 6;press Space;wait 2;show;press Space;wait 0.5;show;" +
            "press Space;wait 2;show");
        Assert.Contains("Night falls.▼", run.Screens[0]);
        Assert.Contains("The knocking stops.▼", run.Screens[1]);
        // The knocking line must still be on screen after Space and half a second more.
        Assert.Contains("The knocking stops.▼", run.Screens[2]);
        Assert.Contains("Memories close in.", run.Screens[3]);
    }

    [Fact]
    public void QuitInMatchedIfBranchStillSkipsElse()
    {
        var run = new Run(Saved + "curActId=0_3 door=open")
            .Type(Run.Continue + "wait 2;press Space;wait 2;hold Escape 2.1");
        // The first script ends with Escape held for 2.1 seconds, and _logic must read Pass in
        // what was saved then.
        Assert.Equal("Pass", run.Saved["_logic"]);

        // Type reuses this Run's folder, so this script starts from the preferences the first
        // script saved, and Type returns the same object with new Screens.
        var next = run.Type(Run.Continue + "wait 2;show;press Space;wait 0.5;press Space;wait 2;show");
        Assert.Contains("The cold comes in.▼", next.Screens[0]);
        Assert.Contains("Memories close in.", next.Screens[1]);
    }

    [Fact]
    public void PointerPastTheActRestartsItAndQuitKeepsItsOpeningSound()
    {
        var run = new Run(Saved + "curActId=0_0 sortPointer=9").Type(Run.Continue + "wait 3;show;quit");
        Assert.Contains("Rain taps on the glass.▼", run.Screens[0]);
        Assert.Contains("playing Rain", run.Screens[0]);
        // A sortPointer of 9 at the start must be saved back as 0.
        Assert.Equal("0", run.Saved["sortPointer"]);
    }

    [Fact]
    public void ResetKeepsTheLanguage()
    {
        var run = new Run("isNewGame=false language=cn curActId=1_0 door=open").Type("wait 1.2;press R;wait 1;show");
        Assert.Contains("HintText text \"进度已清除\"", run.Screens[0]);
        // Assert.Single fails unless exactly one preference is left after R, and its value must
        // still be cn.
        Assert.Equal("cn", Assert.Single(run.Saved).Value);
    }

    [Fact]
    public void DialogsPinsMirrorAndCover()
    {
        var run = new Run(Saved + "curActId=1_0 sortPointer=2").Type(Run.Continue + "wait 2;press Space;wait 2;" +
            Run.Repeat("click ErrorDialog(Clone)", 10) + "show;click ErrorDialog(Clone);show;" +
            Run.Repeat("click ErrorDialog(Clone)", 14) + "click Pin0;click Pin0;click Pin0;drag Mirror 5 5;show;" +
            Run.Pins + "drag Mirror 3 5;show;wait 0.3;show;click Light;click Light;click Light;wait 0.1;" +
            "drag Cover 2 1;show;wait 0.3;show");
        // Count escapes the text, so the parentheses in the clone name match literally; after ten
        // clicks the screen lists 15 dialogs, and one more click leaves 14.
        Assert.Equal(15, Run.Count(run.Screens[0], "ErrorDialog(Clone)"));
        Assert.Equal(14, Run.Count(run.Screens[1], "ErrorDialog(Clone)"));
        Assert.Contains("Pin0 image PinCracked", run.Screens[2]);
        Assert.Contains("Mirror image", run.Screens[2]);
        Assert.Contains("Mirror at (2.", run.Screens[3]);
        Assert.Contains("Mirror image", run.Screens[4]);
        Assert.Contains("Cover at (1.", run.Screens[5]);
        Assert.Contains("Cover image", run.Screens[6]);
    }

    [Fact]
    public void FaceWidensTwoBattlesLostSpeedResetAndFacesDealtAfterClowns()
    {
        var run = new Run(Saved + "curActId=0_3 sortPointer=7 puzzle_0=true puzzle_1=true").Type(Run.Continue +
            "wait 2.5;press Space;wait 0.1;trigger Heart Gun;wait 2;trigger Heart Gun(Clone);wait 25;show;" +
            Run.Repeat("press Space;wait 1", 4) + "wait 0.1;send HappyClown ReSetMemory;trigger Heart HappyClown;" +
            "wait 0.1;show;" + Run.Repeat("send SadClown ReSetMemory;trigger Heart SadClown;wait 2", 5) + "wait 20;show;" +
            "press Space;wait 1;send FaceRow0 ReSetMemory;show");
        Assert.Contains("They caught you.", run.Screens[0]);
        // The first show must mention being caught and must name nothing called Walls.
        Assert.DoesNotContain("Walls", run.Screens[0]);
        Assert.Contains("image Walls (0.39,1,0.35,1)", run.Screens[1]);
        Assert.Contains("HappyClown sprite HappyClown (1,1,1,1) collider off", run.Screens[1]);
        Assert.Contains("The clowns laugh.", run.Screens[2]);
        // Lost within two seconds of a hit, the next battle still closes at the normal speed.
        Assert.Contains("Walls size (683.", run.Screens[3]);
        // The face row's screen must show one of two sprites, either FaceSprite or EscapeSprite.
        Assert.Matches("sprite (Face|Escape)Sprite", run.Screens[3]);
    }
}
