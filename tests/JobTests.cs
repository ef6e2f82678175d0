/*
 * Drives the game through a Run player, which starts from saved preferences given as
 * space-separated key=value pairs and is then fed a typed script of steps separated by semicolons,
 * such as wait, press, hold, click, drag, mouse and show. Each show adds one text screen to
 * Screens, numbered from 0 in typing order. The asserts look in a screen for an object's line,
 * which carries its name, image, text, colour, font and animator state. Saved holds the
 * preferences after the run, so the tests also check what the game stored. Run.Continue, Run.Pins
 * and Run.Repeat build script parts that several tests share.
 */
using Xunit;

/// <summary>
/// One test for each job of the game, through the player.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Preferences of a player who has played before. The trailing space lets a test append more
    /// pairs, so Saved + "curActId=0_0" gives "isNewGame=false language=en curActId=0_0".
    /// </summary>
    private const string Saved = "isNewGame=false language=en ";
    /// <summary>
    /// A colour in the form the stub Color prints, with at most two decimals; the screens show it
    /// on a highlighted entry.
    /// </summary>
    private const string Highlight = "(0.37,0.8,0.89,1)";

    [Fact]
    public void Launch()
    {
        // With no preferences at all, the language chooser is created. With Saved it is skipped,
        // and the start text reads Continue rather than Start.
        var fresh = new Run().Type("wait 1;show").Screens[0];
        Assert.Contains("playing MainTitle 0.1", fresh);
        Assert.Contains("Dark image Dark (0,0,0,1)", fresh);
        Assert.Contains("LangSetting(Clone)", fresh);

        var saved = new Run(Saved).Type("wait 0.1;show").Screens[0];
        Assert.DoesNotContain("LangSetting", saved);
        Assert.Contains("StartText text \"Continue\"", saved);
    }

    [Fact]
    public void ChooseLanguage()
    {
        // Screen 0 is the opening with English highlighted. Screen 1 follows DownArrow, which
        // moves the highlight and background to Chinese and switches the lines to CnFont. Screen 2
        // follows Return, which closes the chooser and stores language=cn.
        var run = new Run().Type("wait 0.1;show;press DownArrow;show;press Return;wait 0.1;show");
        Assert.Contains("EnglishBg", run.Screens[0]);
        Assert.Contains("English text \"English\" " + Highlight, run.Screens[0]);
        Assert.DoesNotContain("EnglishBg", run.Screens[1]);
        Assert.Contains("ChineseBg", run.Screens[1]);
        Assert.Contains("Chinese text \"中文\" " + Highlight, run.Screens[1]);
        Assert.Contains("LinesText text \"\" (1,1,1,1) CnFont 30", run.Screens[1]);
        Assert.DoesNotContain("LangSetting", run.Screens[2]);
        Assert.Contains("Mirror image", run.Screens[2]);
        Assert.Contains("StartText text \"开始\" (1,1,1,1) CnFont 30", run.Screens[2]);
        Assert.Equal("cn", run.Saved["language"]);
    }

    [Fact]
    public void StartMenu()
    {
        // A new game started with door=open in the preferences has to drop that choice from the
        // saved keys and set isNewGame to false, while keeping the language.
        var run = new Run("isNewGame=true language=en door=open")
            .Type("wait 0.1;press Return;wait 0.5;press Space;wait 0.2;show;wait 0.5;press Space;wait 1.5;show");
        Assert.Contains("StartText text \"Start\" (1,1,1,1) EnFont0 32", run.Screens[0]);
        Assert.DoesNotContain("StartText", run.Screens[1]);
        Assert.Contains("LinesText text \"Rain", run.Screens[1]);
        Assert.False(run.Saved.ContainsKey("door"));
        Assert.Equal("false", run.Saved["isNewGame"]);
        Assert.Equal("en", run.Saved["language"]);
    }

    [Fact]
    public void ReadStory()
    {
        // While the line is still appearing it has no ▼ marker. After the wait it ends with ▼, and
        // the next Space moves on to a line that brings the Flash effect and the Knock sound and
        // shows only its first letter, S.
        var run = new Run(Saved + "curActId=0_0")
            .Type(Run.Continue + "wait 1.2;show;press Space;wait 0.8;show;press Space;wait 0.2;show");
        Assert.Contains("Lines playing Type", run.Screens[0]);
        Assert.DoesNotContain("▼", run.Screens[0]);
        Assert.Contains("LinesText text \"Rain taps on the glass.▼\"", run.Screens[1]);
        Assert.Contains("Sound0 playing Rain", run.Screens[1]);
        Assert.Contains("SEffect animator on Flash", run.Screens[2]);
        Assert.Contains("Sound1 playing Knock", run.Screens[2]);
        Assert.Contains("LinesText text \"S\"", run.Screens[2]);
    }

    [Fact]
    public void Choose()
    {
        // Screen 0 shows both choices white with no background. After S, Choice0 is highlighted
        // with its background. Space then picks it, which leads to the door-opens line, its
        // follow-up, and door=open in the preferences.
        var run = new Run(Saved + "curActId=0_0 sortPointer=4").Type(Run.Continue +
            "wait 4;press Space;wait 0.1;press Space;show;press S;show;press Space;wait 1.5;show;" +
            "press Space;wait 1.5;press Space;wait 1.5;show");
        Assert.Contains("Choice0 text \"Open the door\" (1,1,1,1)", run.Screens[0]);
        Assert.Contains("Choice1 text \"Keep it shut\" (1,1,1,1)", run.Screens[0]);
        Assert.DoesNotContain("Bg", run.Screens[0]);
        Assert.Contains("Choice0 text \"Open the door\" " + Highlight, run.Screens[1]);
        Assert.Contains("Choice0Bg", run.Screens[1]);
        Assert.Contains("The door opens.▼", run.Screens[2]);
        Assert.Contains("The cold comes in.", run.Screens[3]);
        Assert.Equal("open", run.Saved["door"]);
    }

    [Fact]
    public void SaveAndContinue()
    {
        // Escape brings up the hold hint. Holding Escape for 2.1 seconds leaves sortPointer=2 and
        // _logic=Progress in the preferences, although the run began at sortPointer=4.
        var run = new Run(Saved + "curActId=0_0 sortPointer=4")
            .Type(Run.Continue + "wait 4;press Escape;wait 0.2;show;hold Escape 2.1");
        Assert.Contains("HintText text \"Hold", run.Screens[0]);
        Assert.Equal("2", run.Saved["sortPointer"]);
        Assert.Equal("Progress", run.Saved["_logic"]);

        // Typing more into the same run carries on from the state it left. The title offers
        // Continue, and continuing replays the Flash effect and the Knock sound with the line
        // starting at S.
        var next = run.Type("wait 0.1;show;wait 1.1;press Space;wait 1.1;show");
        Assert.Contains("StartText text \"Continue\"", next.Screens[0]);
        Assert.Contains("SEffect animator on Flash", next.Screens[1]);
        Assert.Contains("playing Knock", next.Screens[1]);
        Assert.Contains("LinesText text \"S\"", next.Screens[1]);
    }

    [Fact]
    public void Battle()
    {
        // Holding D for one second moves Heart to (5,0,0). Triggering Heart with Gun then tints
        // Walls red, plays Escape and turns the gun's collider off. After 31 more seconds the
        // walls and gun are gone and the escape line shows.
        var run = new Run(Saved + "curActId=0_3 sortPointer=7").Type(Run.Continue +
            "wait 2.5;press Space;wait 0.1;show;hold D 1;trigger Heart Gun;wait 0.1;show;wait 31;show");
        Assert.Contains("Walls size (698", run.Screens[0]);
        Assert.Contains("Heart image", run.Screens[0]);
        Assert.Contains("Gun animator on  Speed=1 sprite Gun (1,1,1,1) collider on", run.Screens[0]);
        Assert.Contains("Heart at (5,0,0)", run.Screens[1]);
        Assert.Contains("image Walls (1,0.35,0.35,1)", run.Screens[1]);
        Assert.Contains("SEffect animator on Escape", run.Screens[1]);
        Assert.Contains("sprite Gun (1,1,1,1) collider off", run.Screens[1]);
        Assert.DoesNotContain("Walls", run.Screens[2]);
        Assert.DoesNotContain("Gun", run.Screens[2]);
        Assert.Contains("You got away.", run.Screens[2]);
    }

    [Fact]
    public void Pond()
    {
        // Run.Repeat types the click 25 times. Screen 0 counts the opening state of 15 error
        // dialogs, 56 fish and 28 bold CnFont 14 texts, and after the clicks screen 1 shows no
        // dialog at all.
        var run = new Run(Saved + "curActId=1_0").Type(Run.Continue + "wait 2;press Space;wait 2;show;" +
            Run.Repeat("click ErrorDialog(Clone)", 25) + "show;" + Run.Pins +
            "drag Mirror 5 5;mouse 0 1 1;show;mouse 1 2 2;show;click HomeCell;wait 20;mouse 1 2 2;click HomeCell;show;" +
            "click EndCell;click Sure0;show");
        Assert.Contains("SEffect animator on Error", run.Screens[0]);
        Assert.Equal(15, Run.Count(run.Screens[0], "ErrorDialog(Clone)"));
        Assert.Equal(56, Run.Count(run.Screens[0], "Fish(Clone)"));
        Assert.Equal(28, Run.Count(run.Screens[0], "CnFont 14 bold"));
        Assert.DoesNotContain("ErrorDialog", run.Screens[1]);
        Assert.Contains("Pin0 image Pin0 (1,1,1,1) button on", run.Screens[1]);
        // Once Mirror is dragged away, each mouse press at a point leaves a ripple there, first at
        // (1,1) and then at (2,2), and moves HomeCell to the second point.
        Assert.DoesNotContain("Mirror image", run.Screens[2]);
        Assert.Contains("Ripple(Clone) at (1,1,0) animator on RippleBloom", run.Screens[2]);
        Assert.Contains("playing Drip", run.Screens[2]);
        Assert.Contains("Ripple(Clone) at (2,2,0)", run.Screens[3]);
        Assert.Contains("HomeCell at (2,2,0) image HomeCell (1,1,1,1)", run.Screens[3]);
        // Screen 4 follows the 20-second wait, the second press and the HomeCell click; the fish
        // are gone and HomeCell is greyed.
        Assert.DoesNotContain("Fish(Clone)", run.Screens[4]);
        Assert.Contains("HomeCell at (2,2,0) image HomeCell (0.5,0.5,0.5,1)", run.Screens[4]);
        // Six shows are typed, so this checks that each of them gave a screen, including the last
        // one after EndCell and Sure0 are clicked, which also stores puzzle_0=true.
        Assert.Equal(1, run.Screens.Length - 5);
        Assert.Equal("true", run.Saved["puzzle_0"]);
    }

    [Fact]
    public void DistributionBox()
    {
        // The cover is dragged twice with a Light click between. Screen 0 comes after the first
        // drag, when Cover is still there with its drag off. Screen 1 comes after the second drag
        // and the Switch click.
        var run = new Run(Saved + "curActId=1_0 sortPointer=2").Type(Run.Continue + "wait 2;press Space;wait 2;" +
            Run.Repeat("click ErrorDialog(Clone)", 25) + Run.Pins +
            "drag Mirror 5 5;click Light;click Light;drag Cover 2 2;show;click Light;wait 0.1;drag Cover 2 2;" +
            "click Switch;show;wait 2.1;show;wait 5;show;wait 6;show;press Space;wait 1.5;show");
        Assert.Contains("Cover image Cover (1,1,1,1) CoverDrag off", run.Screens[0]);
        Assert.DoesNotContain("Cover", run.Screens[1]);
        Assert.Contains("Light image Light (1,1,1,1) animator on LightBroken", run.Screens[1]);
        Assert.Contains("Switch image SwitchOff", run.Screens[1]);
        Assert.Contains("ECG animator on  ifStop=True", run.Screens[1]);
        Assert.Contains("DistributionBox(Clone) animator on  ifStop=True", run.Screens[1]);
        // Screens 2 to 4 follow the waits of 2.1, 5 and 6 seconds: first a red hint, then the
        // CloseHeart effect, then the box gone and the mirror back. Space then gives the light-out
        // line.
        Assert.Contains("HintText text \"--", run.Screens[2]);
        Assert.Contains("HintImage image HintImage (1,0.35,0.35,1)", run.Screens[2]);
        Assert.Contains("SEffect animator on CloseHeart", run.Screens[3]);
        Assert.Contains("playing CloseHeart", run.Screens[3]);
        Assert.DoesNotContain("DistributionBox", run.Screens[4]);
        Assert.Contains("Mirror image", run.Screens[4]);
        Assert.Contains("The light is out.", run.Screens[5]);
    }

    [Fact]
    public void Beams()
    {
        // With isPuzzleEnd=true and no curActId the beam puzzle opens. Holding W shows its hint.
        // After the collide step with MainCamera, holding A moves the camera to negative x.
        var run = new Run(Saved + "isPuzzleEnd=true").Type(Run.Continue + "wait 1.5;" + Run.Pins +
            "drag Mirror 5 5;hold W 1;show;wait 10;show;collide MainCamera;hold A 1;show;wait 16.1;show;wait 10;show");
        Assert.Contains("MainCamera at (0,0,", run.Screens[0]);
        Assert.Contains("HintText text \"Hold W", run.Screens[1]);
        Assert.Contains("MainCamera at (-", run.Screens[2]);
        // After 16.1 more seconds Beam1 is gone, Beam2 remains and Extinguish0 plays. Ten seconds
        // later the puzzle's end image shows, and the flags are saved as isNewGame=true and
        // isPuzzleEnd=false.
        Assert.DoesNotContain("Beam1 ", run.Screens[3]);
        Assert.Contains("Beam2 ", run.Screens[3]);
        Assert.Contains("playing Extinguish0", run.Screens[3]);
        Assert.Contains("Puzzle2End image", run.Screens[4]);
        Assert.Equal("true", run.Saved["isNewGame"]);
        Assert.Equal("false", run.Saved["isPuzzleEnd"]);
    }

    [Fact]
    public void Ending()
    {
        // Both runs share this script; the second one types more after it to continue from the
        // title.
        const string end = Run.Continue + "wait 2;press Space;wait 0.1;show;wait 2;show;send End BackToMenu;wait 0.1;show";
        var run = new Run(Saved + "curActId=2_0").Type(end);
        Assert.Contains("Dark image Dark (0,0,0,1)", run.Screens[0]);
        Assert.Contains("End animator off", run.Screens[0]);
        Assert.Contains("End animator on", run.Screens[1]);
        Assert.Contains("Music1 playing MainTitle", run.Screens[1]);
        Assert.Contains("StartText text \"Start\"", run.Screens[2]);
        Assert.Equal("true", run.Saved["isNewGame"]);

        // Starting from act 2_1, the ending stores isPuzzleEnd=true. The title then offers
        // Continue, and continuing shows the pins.
        var puzzleEnd = new Run(Saved + "curActId=2_1").Type(end + ";wait 1.1;press Space;wait 1.2;show");
        Assert.Contains("StartText text \"Continue\"", puzzleEnd.Screens[2]);
        Assert.Contains("Pin0 image Pin0 (1,1,1,1) button on", puzzleEnd.Screens[3]);
        Assert.Equal("true", puzzleEnd.Saved["isPuzzleEnd"]);
    }

    [Fact]
    public void FinishedPuzzleSkipped()
    {
        // With puzzle_0=true the act passes the pond puzzle and goes straight on to its later
        // line, with no error dialogs.
        var screen = new Run(Saved + "curActId=1_0 puzzle_0=true")
            .Type(Run.Continue + "wait 2;press Space;wait 1.5;show").Screens[0];
        Assert.Contains("The pond is still.▼", screen);
        Assert.DoesNotContain("ErrorDialog", screen);
    }
}
