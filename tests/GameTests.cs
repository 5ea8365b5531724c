/*
 * Runs games through Scenes.Play on text and checks the printed lines, where line k is the state
 * after input line k, counting from 0. Engine state is static, so tests can read Engine.objects
 * after a run. There, index 2 is the Player, built third after Menu and Ground.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static string[] Run(string input)
    {
        var output = new StringWriter();
        Scenes.Play(new StringReader(input), output);
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    static string Times(int frames, string keys) => string.Concat(Enumerable.Repeat(keys + "\n", frames));

    [Fact]
    public void PlayLoadsScene1AndRetryReloadsItsOwnRoom()
    {
        var lines = Run("play\n" + Times(38, "right") + "retry\n");
        Assert.StartsWith("scene1: Player 0.00,0.00", lines[0]);
        Assert.Contains("lavamanos 3.00,0.00 still", lines[38]);
        Assert.StartsWith("scene2: Player 0.00,0.00", lines[39]);
        Assert.Contains("lavamanos 3.00,0.00 moving", lines[39]);
    }

    [Fact]
    public void WalkingMovesTurnsAndPlaysTheWalkClip()
    {
        var lines = Run("play\nleft\n\nright\n");
        Assert.Contains("Player -0.20,0.00 left moving walk", lines[1]);
        Assert.Contains("Player -0.20,0.00 left moving walk", lines[2]);
        Assert.Contains("Player 0.00,0.00 moving walk", lines[3]);
        // 0.04 s is two 0.02 s frames, so the walk clip last started on the left frame and turning
        // right did not restart it.
        Assert.Equal(0.04, Engine.objects[2].GetComponent<AudioSource>().time, 3);
    }

    [Fact]
    public void JumpingNeedsTheGround()
    {
        var lines = Run("play\n\njump\njump\n" + Times(60, "") + "jump\n");
        // An impulse of 5, less one frame of gravity, gives 4.8038 and so y 0.096; one more frame
        // reaches 0.19, showing that the second jump added nothing.
        Assert.Contains("Player 0.00,0.10 moving jump", lines[2]);
        Assert.Contains("Player 0.00,0.19", lines[3]);
        Assert.Contains("Player 0.00,0.00", lines[63]);
        Assert.Contains("Player 0.00,0.10", lines[64]);
        Run("play\n\n");
        // A jump held on a frame without a physics step must still lift the player on the next
        // stepped frame.
        Engine.Frame(new[] { "jump" }, false);
        Engine.Frame(new string[0]);
        Assert.True(Engine.objects[2].transform.position.y > 0);
    }

    [Fact]
    public void EachSettledPairLoadsTheNextRoom()
    {
        var lines = Run("play\n" + Times(81, "right"));
        Assert.Contains("bed 3.00,0.00 still, lampara 6.00,0.00 moving", lines[24]);
        Assert.StartsWith("scene1:", lines[26]);
        Assert.StartsWith("scene2:", lines[27]);
        Assert.StartsWith("scene3:", lines[54]);
        Assert.Equal("MENU: ", lines[81]);
    }

    [Fact]
    public void ShiftLoadsMenuAndEscapeQuits()
    {
        Assert.Equal("MENU: ", Run("play\nshift\n")[1]);
        Assert.Equal(2, Run("play\nescape\n\n\n").Length);
    }

    [Fact]
    public void TheBabyPatrolsAndUndoesASettledPiece()
    {
        var lines = Run("play\n" + Times(11, "right") + Times(200, ""));
        Assert.EndsWith("baby 13.10,0.00", lines[50]);
        // The baby has no SpriteRenderer, so its left comes from a negative scale x.
        Assert.EndsWith("baby 13.30,0.00 left", lines[51]);
        Assert.Contains("bed 3.00,0.00 still", lines[187]);
        Assert.Contains("bed 3.00,0.00 moving", lines[188]);
        Assert.False(Engine.objects.Select(o => o.GetComponent<Player>()).First(p => p != null).cunita);
    }
}
