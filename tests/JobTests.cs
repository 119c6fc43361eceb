using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, each played from the start as the player would play it.
/// </summary>
public class JobTests : GameTest {
    /// <summary>
    /// The index of each name is the digit it stands for, and Rows relies on this to turn a printed
    /// clone name into a character.
    /// </summary>
    private static readonly string[] DigitNames = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };
    /// <summary>
    /// The x values as Vector3 prints them with "0.##": the score's x of 2 plus half-unit steps.
    /// The index is the digit's place from the left.
    /// </summary>
    private static readonly string[] Places = { "2", "2.5", "3" };

    [Fact]
    public void ClickingTheNutStartsTheGameAboutASecondLater() {
        // LastScore starts at 12, so the -1 asserted after the click shows that the click reset
        // it.
        GameObj.LastScore = 12;
        Open();
        Assert.Equal("sound GreenNut", Do("click GreenNut").Trim());
        Assert.True(Find<Animator>("Owl").GetBool("IsStartGame"));
        Assert.Equal(-1, GameObj.LastScore);
        // No load in the 58 frames after the click, but one within 4 more, so the switch comes
        // about 60 frames, or one second at 1/60 s, after the click.
        Assert.DoesNotContain("loaded", Do("frames 58"));
        Assert.Contains("loaded Game", Do("frames 4"));
    }

    [Fact]
    public void TheMenuShowsTheRecordsAndTheLastScoreAsDigits() {
        // The records have three, two and one digits, so the length of each row is checked as well
        // as its digits.
        SetRecords(305, 42, 7);
        GameObj.LastScore = 0;
        Open();
        var menu = Do("show");
        // Rows come top first: FirstScore at y 3, SecondScore at 2, ThirdScore at 1 and YourScore
        // at -1, which shows 0 because LastScore is 0.
        Assert.Equal(new[] { "305", "42", "7", "0" }, Rows(menu));
        Assert.Contains("YourScoreBoard at", menu);
        Find<Score>("FirstScore").ScoreNumber = 8;
        // Expecting "8" rather than "805" checks that the old digit clones are removed before the
        // new number is drawn.
        Assert.Equal(new[] { "8", "42", "7", "0" }, Rows(Do("frames 1", "show")));
        // A LastScore of -1 hides both the YourScore row and its board.
        GameObj.LastScore = -1;
        Open();
        menu = Do("show");
        Assert.Equal(new[] { "305", "42", "7" }, Rows(menu));
        Assert.DoesNotContain("YourScoreBoard", menu);
    }

    /// <summary>
    /// Each row of digit sprites, top first, each digit written at its place, half a unit apart
    /// from the score's x of 2; a digit elsewhere fails.
    /// </summary>
    private static string[] Rows(string shown) {
        // Captures the clone's name without "(Clone)", its x and its y. The y may be negative, for
        // YourScore at -1, and it groups the digits into rows.
        return Regex.Matches(shown, @"(\w+)\(Clone\) at \(([\d.]+), (-?[\d.]+)\)")
            .GroupBy(m => float.Parse(m.Groups[3].Value))
            .OrderByDescending(row => row.Key)
            .Select(row => {
                var places = new char[Places.Length];
                foreach (var digit in row) {
                    // For example, "Four(Clone) at (2.5, 2)" puts '4' at index 1 of the row at y
                    // 2. An x not in Places gives index -1 and throws, and a name not in
                    // DigitNames gives '/', so either fails the test.
                    places[Array.IndexOf(Places, digit.Groups[2].Value)] = (char)('0' + Array.IndexOf(DigitNames, digit.Groups[1].Value));
                }
                // Only unfilled places at the end are trimmed, so "42" in places 2 and 2.5 reads
                // "42", while a gap in the middle stays as '\0' and fails the comparison.
                return new string(places).TrimEnd('\0');
            }).ToArray();
    }

    [Fact]
    public void FacebookOpensTheFeedDialogWithTheTopRecord() {
        SetRecords(305, 42, 7);
        Open();
        Assert.Equal("open http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID" +
                     "&link=http%3A%2F%2Fmynuts-game.example%2Fmy-nuts%2F" +
                     "&picture=http%3A%2F%2Fmynuts-game.example%2Fwp-content%2Fuploads%2F2014%2F04%2FIcon200200_1.png" +
                     "&name=My+Nuts&caption=My+record+is+305+points" +
                     "&description=My+nuts.+Recognized+as+the+best+arcade+game+in+2015!+Make+your+record!" +
                     "&redirect_uri=http%3A%2F%2Fwww.facebook.com%2Fdialog%2Ffeed", Do("click Facebook").Trim());
        // The records change after the menu has opened, and the caption follows them at click
        // time: with a top record of 0 it is empty.
        SetRecords(0, 0, 0);
        Assert.Contains("&caption=&", Do("click Facebook"));
    }

    [Fact]
    public void TwitterOpensTheTweetWithTheTopRecord() {
        SetRecords(305, 42, 7);
        Open();
        Assert.Equal("open http://twitter.com/intent/tweet" +
                     "?text=My+nuts.+Recognized+as+the+best+arcade+game+in+2015!+Make+your+record!My+record+is+305+points" +
                     "&url=http%3A%2F%2Fmynuts-game.example%2Fmy-nuts%2F" +
                     "&related=https%3A%2F%2Ftwitter.com%2FSampleDeveloper&lang=EN", Do("click Twitter").Trim());
    }

    [Fact]
    public void AKeyOrATapJumpsToItsSideAndTheViewFollows() {
        StartRun();
        var squirrel = Squirrel.transform;
        var camera = GameObject.Find("Main Camera");
        float y = squirrel.position.y, cameraY = camera.transform.position.y;
        // A key makes a sound whose clip name starts with Jump or BasicJump; after five frames the
        // jump has scored 1 and the view has zoomed in from 11.5.
        Assert.Matches("^sound (Basic)?Jump", Do("key A", "frames 5"));
        Assert.Equal(1, Bar.Score);
        Assert.Equal(21, Bar.Progress, 1);
        // A negative x scale is how facing left shows.
        Assert.True(squirrel.localScale.x < 0);
        Assert.True(camera.camera.orthographicSize < 11.5f);
        Do("frames 15");
        // Twenty frames after the key, the squirrel is at the left, mirroring its start at x 3.9,
        // and 5.5 to 6 units higher.
        Assert.InRange(squirrel.position.x, -3.9f, -3.5f);
        Assert.InRange(squirrel.position.y - y, 5.5f, 6f);
        Assert.True(camera.transform.position.y > cameraY + 4);
        Assert.True(Find<Renderer>("Background").material.mainTextureOffset.y > 0);
        // A tap at x 700, in the right half of the 800-pixel screen, jumps to the right.
        Do("tap 700 300", "frames 20");
        Assert.InRange(squirrel.position.x, 3.5f, 3.9f);
        Assert.True(squirrel.localScale.x > 0);
        Assert.Equal(2, Bar.Score);
    }

    [Fact]
    public void TheTreeGrowsAheadOfTheViewAndBringsBranchesAndCones() {
        StartRun();
        Do("frames 30");
        Assert.Empty(Clones("Branch"));
        // Climbs right, for at most 2000 frames, until the score reaches 110. While it is below
        // 70, no cone clone may exist yet.
        for (int frame = 0; frame < 2000 && Bar.Score < 110; frame++) {
            Do("key D");
            Assert.True(Bar.Score >= 70 || !Clones("Cone").Any());
        }
        Do("frames 60");
        Assert.NotEmpty(Clones("Branch"));
        Assert.NotEmpty(Clones("Cone"));
        var view = GameObject.Find("Main Camera");
        // The view's lower edge in world units is the camera's y minus orthographicSize, and its
        // upper edge is bottom plus twice the size. Stumps must reach from at most 6 below the
        // bottom to at least 24 above the top.
        float bottom = view.transform.position.y - view.camera.orthographicSize;
        var stumps = Clones("Stump").Select(o => o.position.y).ToList();
        Assert.True(stumps.Min() >= bottom - 6);
        Assert.True(stumps.Max() >= bottom + 2 * view.camera.orthographicSize + 24);
    }

    [Fact]
    public void ABranchStunsTheSquirrelShakesTheViewAndBreaks() {
        StartRun();
        var hit = ClimbTowards("Branch", printed => printed.Contains("Boom"));
        // Boom and one of Bump1, Bump2 or Bump3 print in the same frame as the hit.
        Assert.Matches("sound Boom\nsound Bump[123]\n", hit);
        Assert.Equal(10, Find<MainCameraScript>("Main Camera").BranchBumpSize);
        Assert.Equal(3, Squirrel.BumpTime);
        // The hit branch clone is hidden, and a BrokenBranch clone appears at the same position,
        // compared as printed, so to two decimals.
        var branch = Clones("Branch").Single(o => !o.renderer.enabled).position;
        Assert.Equal(branch.ToString(), Clones("BrokenBranch").Single().position.ToString());
        int score = Bar.Score;
        // A BumpTime of 3 s is 180 frames. The first "key A" is the 172nd frame after the hit and
        // scores nothing, while the second, at the 183rd, scores.
        Do("key D", "frames 170", "key A");
        Assert.Equal(score, Bar.Score);
        Do("frames 10", "key A");
        Assert.Equal(score + 1, Bar.Score);
    }

    [Fact]
    public void AConeGivesFiveSecondsOfArmourWithItsCountdown() {
        StartRun();
        ClimbTowards("Cone", printed => Squirrel.TankTime > 0);
        Assert.Equal(5, Squirrel.TankTime);
        // Exactly one cone clone is hidden: the one taken.
        Assert.Single(Clones("Cone"), o => !o.renderer.enabled);
        Assert.Contains("label <color=black><size=33>5</size></color>", Do("show"));
    }

    [Fact]
    public void AFullBarLaunchesTheFlightAndAnEmptyOneEndsTheRun() {
        SetRecords(0, 0, 0);
        StartRun();
        string printed = "";
        int score = 0;
        // Score holds the value from before the frame whose sound is Superman1, so the next assert
        // measures that frame's gain.
        for (int frame = 0; frame < 1000 && !printed.Contains("sound Superman1"); frame++) {
            score = Bar.Score;
            printed = Do("key D");
        }
        // The launching frame scores its jump plus 25, and it sets the bar's Progress to 65.
        Assert.Equal(score + 1 + 25, Bar.Score);
        Assert.Equal(65, Bar.Progress);
        float y = Squirrel.transform.position.y;
        Do("frames 600");
        // 600 frames are ten seconds of flight, rising more than 140 units.
        Assert.True(Squirrel.transform.position.y > y + 140);
        score = Bar.Score;
        // 2500 more frames, about 42 s, end the run. Its score becomes LastScore and, with the
        // records zeroed, the top record.
        Assert.Contains("loaded MainMenu", Do("frames 2500"));
        Assert.Equal(score, GameObj.LastScore);
        Assert.Equal(new[] { score, 0, 0 }, GetRecords());
    }

    [Fact]
    public void PauseStopsTheRunAndItsMenuResumesOrEndsIt() {
        StartRun();
        // A tap at x 770, y 20 from the top lands near the top right corner. The host turns it
        // into a mouse y of 580 from the bottom.
        Do("tap 770 20");
        Assert.True(GameObj.IsPauseGame);
        float progress = Bar.Progress;
        // While paused, a key neither scores nor changes progress, and the pause menu and the
        // score label are drawn.
        var paused = Do("key D", "frames 30", "show");
        Assert.Equal(1, Bar.Score);
        Assert.Equal(progress, Bar.Progress);
        Assert.Contains("texture intermediateMenu", paused);
        Assert.Contains("label <color=green><size=30>1</size></color>", paused);
        // A tap at x 400, y 50 resumes the run, so the next key scores again.
        Do("tap 400 50", "key D");
        Assert.False(GameObj.IsPauseGame);
        Assert.Equal(2, Bar.Score);
        Do("tap 770 20");
        // A tap at x 400, y 250 on the pause menu ends the run and loads the menu at once,
        // unpausing and storing the score.
        Assert.Contains("loaded MainMenu", Do("tap 400 250"));
        Assert.False(GameObj.IsPauseGame);
        Assert.Equal(3, GameObj.LastScore);
    }

    [Fact]
    public void TheHudDrawsTheScoreTheEnergyAndTheLogos() {
        StartRun();
        // Shows after one scoring jump and ten frames, so the HUD has drawn its score of 1 and the
        // bar.
        var hud = Do("key D", "frames 10", "show");
        Assert.Contains("label <color=green><size=26>1</size></color>", hud);
        foreach (var texture in new[] { "pauseLogo", "ScoreTexture", "progressBackground", "owlLogo", "supermanLogo" }) {
            Assert.Contains("texture " + texture + " at", hud);
        }
        // The head sits at the energy's percent of the 800-pixel bar, centred on its own 45 pixels.
        Assert.Contains($"texture pufikHead at ({Bar.Progress * 8 - 22.5f:0.##}, 555, 45, 45)", hud);
    }
}
