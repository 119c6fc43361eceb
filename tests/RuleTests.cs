/*
 * Tests the game's rules by starting a run, setting fields on the bar, squirrel and tree, then
 * stepping with Do or calling private handlers by name with Call, and asserting on the resulting
 * state. Cases inside one method run in order, so each step relies on state left by the one
 * before.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests : GameTest {
    [Theory]
    [InlineData(new[] { 50, 30, 10 }, 40, new[] { 50, 40, 30 })]
    [InlineData(new[] { 50, 30, 10 }, 60, new[] { 60, 50, 30 })]
    [InlineData(new[] { 50, 30, 10 }, 30, new[] { 50, 30, 30 })]
    [InlineData(new[] { 50, 30, 10 }, 5, new[] { 50, 30, 10 })]
    [InlineData(new[] { 0, 0, 0 }, 5, new[] { 5, 0, 0 })]
    public void AnEndedRunsScoreGoesIntoTheTopThreeTable(int[] table, int score, int[] expected) {
        SetRecords(table);
        StartRun();
        Bar.Score = score;
        // Negative progress is what this test relies on to end the run during the next frame. A
        // score of 5, below 50, 30 and 10, leaves the table as it was.
        Bar.Progress = -1;
        Do("frames 1");
        Assert.Equal(expected, GetRecords());
    }

    [Fact]
    public void TheDrainFollowsTheScoreUntilItsCapThenOnlyCreeps() {
        StartRun();
        var bar = Bar;
        bar.Score = 60;
        bar.Progress = 50;
        Do("frames 1");
        // At score 60, one frame drains 0.02 * 60 / 60 = 0.02, leaving 49.98.
        Assert.Equal(50 - 0.02f * 60 / 60, bar.Progress, 4);
        bar.Score = 150;
        Do("frames 1");
        float progress = bar.Progress;
        bar.Score = 0;
        Do("frames 1");
        // The frame at score 0 is still expected to drain at the score-150 rate of 0.05, plus a
        // creep of 0.0003 / 60.
        Assert.Equal(progress - 0.02f * 150 / 60 - 0.0003f / 60, bar.Progress, 4);
    }

    [Fact]
    public void NoJumpStartsWhileStunnedFlyingOrArmoured() {
        StartRun();
        var squirrel = Squirrel;
        squirrel.BumpTime = 3;
        Do("key D");
        Assert.Equal(0, Bar.Score);
        squirrel.BumpTime = 0;
        squirrel.IsSuperman = true;
        Do("key D");
        Assert.Equal(25, Bar.Score);
        squirrel.IsSuperman = false;
        squirrel.TankTime = 5;
        Do("key D");
        Assert.False(squirrel.IsJump);
        squirrel.IsSuperman = true;
        // Turning flight on is expected to clear the armour time.
        Assert.Equal(0, squirrel.TankTime);
    }

    [Fact]
    public void EachBranchStunsOnceAndNeverUnderArmour() {
        StartRun();
        var squirrel = Squirrel;
        var tree = Find<TreeScript>("Tree");
        Collider2D branch = tree.BranchFirst.GetComponent<Collider2D>(), other = tree.BranchSecond.GetComponent<Collider2D>();
        squirrel.TankTime = 5;
        Call(squirrel, "OnTriggerEnter2D", tree.Cone.GetComponent<Collider2D>());
        // A cone hit under armour is expected to raise TankTime from 5 to 10.
        Assert.Equal(10, squirrel.TankTime);
        Assert.Equal("sound IronBoom", Capture(() => Call(squirrel, "OnTriggerEnter2D", branch)).Trim());
        Assert.Equal(0, squirrel.BumpTime);
        squirrel.TankTime = 0;
        Call(squirrel, "OnTriggerEnter2D", branch);
        Assert.Equal(3, squirrel.BumpTime);
        squirrel.BumpTime = 0;
        Call(squirrel, "OnTriggerEnter2D", branch);
        // A branch that has already stunned once does not stun again, while the other branch still
        // does.
        Assert.Equal(0, squirrel.BumpTime);
        Call(squirrel, "OnTriggerEnter2D", other);
        Assert.Equal(3, squirrel.BumpTime);
    }

    /// <summary>
    /// Sixths of new stumps that bring a branch, by score band, over 600 stumps.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(50, 1)]
    [InlineData(51, 2)]
    [InlineData(101, 3)]
    [InlineData(201, 4)]
    [InlineData(301, 5)]
    [InlineData(401, 6)]
    public void TheBranchChanceRisesWithTheScoreBand(int score, int sixths) {
        StartRun();
        var tree = Find<TreeScript>("Tree");
        Bar.Score = score;
        int before = Clones("Branch").Count();
        for (int i = 0; i < 600; i++) {
            Call(tree, "generateStump", 0);
        }
        // Zero or six sixths must be exact. Other bands get a tolerance of 40, so a score of 101
        // expects 300 ± 40 branches.
        int slack = sixths % 6 == 0 ? 0 : 40;
        Assert.InRange(Clones("Branch").Count() - before, sixths * 100 - slack, sixths * 100 + slack);
    }
}
