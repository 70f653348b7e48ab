/*
 * Xunit tests that drive the game only through Example.Build and Example.Frame, checking the
 * starting grid, click toggling, a blinker step, the speed keys, the P key's log and the neighbour
 * count. Play feeds each line as one frame and keeps only the last frame's text, so later
 * assertions see the state after every line has run. CellAt uses the same x * Resolution + y child
 * order as Example.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    static Cell CellAt(GameManager manager, int x, int y)
    {
        return manager.CellParent.GetChild(x * manager.Resolution + y).GetComponent<Cell>();
    }

    /// <summary>
    /// With no lines this returns an empty string.
    /// </summary>
    static string Play(GameManager manager, params string[] lines)
    {
        string output = "";
        foreach (string line in lines)
        {
            output = Example.Frame(manager, line);
        }
        return output;
    }

    [Fact]
    public void StartLaysOutDeadWhiteGrid()
    {
        GameManager manager = Example.Build(20);
        for (int i = 0; i < 400; i++)
        {
            Cell cell = CellAt(manager, i / 20, i % 20);
            Assert.True(cell.isDead);
            Assert.Equal(Color.white, cell.GetComponent<SpriteRenderer>().color);
        }
        Transform oneTwo = CellAt(manager, 1, 2).transform;
        // This pins cell (1, 2) of a 20-wide grid to (-4.5, 4) with scale 0.5, so any change to
        // the layout must keep these numbers.
        Assert.Equal(new Vector2(-4.5f, 4), oneTwo.position);
        Assert.Equal(new Vector2(0.5f, 0.5f), oneTwo.localScale);
    }

    [Fact]
    public void ClickTogglesOnlyWhileNotPlaying()
    {
        GameManager manager = Example.Build(5);
        Cell cell = CellAt(manager, 1, 1);
        Play(manager, "click 1 1");
        Assert.False(cell.isDead);
        Assert.Equal(Color.black, cell.GetComponent<SpriteRenderer>().color);
        Play(manager, "click 1 1");
        Assert.True(cell.isDead);
        Assert.Equal(Color.white, cell.GetComponent<SpriteRenderer>().color);
        // Space starts play in its own frame, so the click in the next frame leaves the cell dead.
        Play(manager, "Space", "click 1 1");
        Assert.True(cell.isDead);
    }

    [Fact]
    public void SpaceStepsBlinkerAndTogglesPlaying()
    {
        GameManager manager = Example.Build(5);
        // The clicks lay x 1 to 3 at y 2, which is a horizontal row in text row 2. After Space the
        // frame shows it vertical in column 2 with Playing True, and the next Space shows it
        // horizontal again with Playing False.
        Assert.Equal(".....\n..#..\n..#..\n..#..\n.....\nPlaying: True, frameSpeed: 3\n", Play(manager, "click 1 2", "click 2 2", "click 3 2", "Space"));
        Assert.Equal(".....\n.....\n.###.\n.....\n.....\nPlaying: False, frameSpeed: 3\n", Play(manager, "Space"));
    }

    [Fact]
    public void KeysMoveSpeedWithinBoundsAndPLogs()
    {
        GameManager manager = Example.Build(3);
        Play(manager, "Minus");
        // From the starting speed of 3, one Minus gives 3.5. Four more stop at 5, and nine Equals
        // stop at 1, so both bounds hold.
        Assert.Equal(3.5f, manager.frameSpeed);
        Play(manager, "Minus", "Minus", "Minus", "Minus");
        Assert.Equal(5f, manager.frameSpeed);
        Play(manager, "Equals", "Equals", "Equals", "Equals", "Equals", "Equals", "Equals", "Equals", "Equals");
        Assert.Equal(1f, manager.frameSpeed);

        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Play(manager, "P");
        Console.SetOut(console);
        // P makes the game write "test" through Debug.Log, which the stub sends to Console, so
        // swapping Console.Out captures it.
        Assert.Equal("test\n", output.ToString());
    }

    [Fact]
    public void RulesDoNotWrapAndKeepStateOnOtherWords()
    {
        GameManager manager = Example.Build(3);
        Play(manager, "click 0 0", "click 1 1", "click 2 0", "click 0 2", "click 2 2");
        Cell[,] cells = new Cell[3, 3];
        for (int i = 0; i < 9; i++)
        {
            cells[i / 3, i % 3] = CellAt(manager, i / 3, i % 3);
        }
        // Corner (0, 0) has only (1, 1) alive among its in-grid neighbours. Wrapping would also
        // count (2, 0), (0, 2) and (2, 2), so a sum of 1 shows edges do not wrap.
        Assert.Equal(1, manager.CalculateSum(cells, 0, 0));

        // A word the rules do not match leaves isDead as it was: (0, 0) stays alive and (1, 0)
        // stays dead.
        cells[0, 0].SetState("other");
        cells[1, 0].SetState("other");
        Assert.False(cells[0, 0].isDead);
        Assert.True(cells[1, 0].isDead);
    }
}
