/*
 * Checks the level that Grid_Create builds and how its tiles answer clicks, each test starting
 * from a fresh scene from Play.Level. The layout test reads positions, path costs, walls, goals
 * and the agent; the others follow the block count blockAmt and the reveal count pathCheck as
 * walls are placed, refused or taken back and costs are shown. A click goes to whatever is in
 * front of the tile's spot, so clicking a tile under a wall, goal or agent reaches that object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void GridCreateSetsUpTheLevel() {
        Grid_Create grid = Play.Level();
        // Fixed walls as row*10+col, so 26 is tile [2,6] and 41 is [4,1].
        int[] walls = { 26, 36, 40, 41, 42, 46, 47, 48, 49, 52, 62, 65, 72, 75, 78, 79, 85, 95 };
        AI_Behavior agent = Object.FindObjectsOfType<AI_Behavior>().Single();
        for (int row = 0; row < 10; row++) {
            for (int col = 0; col < 10; col++) {
                GameObject tile = grid.gridArray[row, col];
                // Tiles lie 1.05 apart from x -4.2 and y 4.2: tile [3,0] is at (-1.05, 4.2).
                Assert.Equal(row * 1.05 - 4.2, tile.transform.position.x, 4);
                Assert.Equal(col * 1.05 + 4.2, tile.transform.position.y, 4);
                int dx = System.Math.Abs(row - 1), dy = System.Math.Abs(col - 1);
                // Cost from the agent's tile [1,1]: for [2,3], dx 1 and dy 2 give 20*1 + 10*1 =
                // 30, the number the reveal test reads.
                Assert.Equal(20 * System.Math.Min(dx, dy) + 10 * System.Math.Abs(dx - dy), tile.GetComponent<Cube_Interact>().pathCost);
                if (walls.Contains(row * 10 + col)) {
                    Assert.Equal(1, tile.GetComponent<Cube_Interact>().value);
                    Assert.Equal(Color.black, Play.Front(tile).GetComponent<Renderer>().material.color);
                }
            }
        }
        // Eighteen listed walls and 18 tiles of value 1 mean no other tile is marked as a wall.
        Assert.Equal(18, grid.gridArray.Cast<GameObject>().Count(t => t.GetComponent<Cube_Interact>().value == 1));
        // Red goals stand on [6,0] and [3,8], the green RealGoal on [7,7] and the blue agent on
        // [1,1].
        Assert.Equal(Color.red, Play.Front(grid.gridArray[6, 0]).GetComponent<Renderer>().material.color);
        Assert.Equal(Color.red, Play.Front(grid.gridArray[3, 8]).GetComponent<Renderer>().material.color);
        Assert.Equal(Color.green, agent.RealGoal.GetComponent<Renderer>().material.color);
        Assert.Same(agent.RealGoal, Play.Front(grid.gridArray[7, 7]));
        Assert.Same(agent.gameObject, Play.Front(grid.gridArray[1, 1]));
        Assert.Equal(Color.blue, agent.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void LeftClickPlacesAWall() {
        Grid_Create grid = Play.Level();
        GameObject tile = grid.gridArray[2, 2];
        Play.Click(tile, 0);
        GameObject wall = Play.Front(tile);
        Assert.NotNull(wall.GetComponent<Wall_Interact>());
        Assert.Equal(Color.black, wall.GetComponent<Renderer>().material.color);
        Assert.Equal(1, tile.GetComponent<Cube_Interact>().value);
        // One placed wall takes the count from 3 to 2.
        Assert.Equal(2, grid.blockAmt);
    }

    [Fact]
    public void WallIsRefusedOnWallsGoalsAndStartWhenLockedAndWithNoBlocksLeft() {
        Grid_Create grid = Play.Level();
        // These clicks reach the fixed wall, the goal and the agent rather than the tiles, and
        // none spends a block.
        Play.Click(grid.gridArray[4, 1], 0);
        Play.Click(grid.gridArray[7, 7], 0);
        Play.Click(grid.gridArray[1, 1], 0);
        Assert.Equal(3, grid.blockAmt);
        // While the cursor is locked a click places nothing.
        Cursor.lockState = CursorLockMode.Locked;
        Play.Click(grid.gridArray[2, 2], 0);
        Assert.Equal(3, grid.blockAmt);
        Cursor.lockState = CursorLockMode.None;
        Play.Click(grid.gridArray[2, 2], 0);
        Play.Click(grid.gridArray[2, 3], 0);
        Play.Click(grid.gridArray[2, 4], 0);
        // Three walls use up the blocks, so this fourth click leaves [3,3] bare with value 0.
        Play.Click(grid.gridArray[3, 3], 0);
        Assert.Equal(0, grid.blockAmt);
        Assert.Same(grid.gridArray[3, 3], Play.Front(grid.gridArray[3, 3]));
        Assert.Equal(0, grid.gridArray[3, 3].GetComponent<Cube_Interact>().value);
    }

    [Fact]
    public void LeftClickTakesAPlacedWallBackButNotAFixedOne() {
        Grid_Create grid = Play.Level();
        GameObject tile = grid.gridArray[2, 2];
        Play.Click(tile, 0);
        // The second click hits the new wall in front and takes it back, refunding the block; the
        // third places it again.
        Play.Click(tile, 0);
        Assert.Same(tile, Play.Front(tile));
        Assert.Equal(0, tile.GetComponent<Cube_Interact>().value);
        Assert.Equal(3, grid.blockAmt);
        Play.Click(tile, 0);
        Assert.NotNull(Play.Front(tile).GetComponent<Wall_Interact>());

        GameObject fixedWall = Play.Front(grid.gridArray[4, 1]);
        // A wall from the layout stays, and the count stays at 2 from the placed wall.
        Play.Click(fixedWall, 0);
        Assert.Same(fixedWall, Play.Front(grid.gridArray[4, 1]));
        Assert.Equal(2, grid.blockAmt);
    }

    [Fact]
    public void RightClickRevealsTheCostOnceATileAndThreeInAll() {
        Grid_Create grid = Play.Level();
        Play.Click(grid.gridArray[2, 3], 1);
        // The repeat on the same tile shows no second number and costs nothing: one text, 30,
        // under the tile, and pathCheck down from 3 to 2.
        Play.Click(grid.gridArray[2, 3], 1);
        TextMesh shown = Object.FindObjectsOfType<TextMesh>().Single();
        Assert.Equal("30", shown.text);
        Assert.Same(grid.gridArray[2, 3].transform, shown.transform.parent);
        Assert.Equal(2, grid.pathCheck);
        Play.Click(grid.gridArray[5, 5], 1);
        Play.Click(grid.gridArray[6, 6], 1);
        // Only two of these three reveals go through, giving three numbers and pathCheck 0.
        Play.Click(grid.gridArray[8, 8], 1);
        Assert.Equal(3, Object.FindObjectsOfType<TextMesh>().Length);
        Assert.Equal(0, grid.pathCheck);
    }

    [Fact]
    public void StatusLineShowsTheCounts() {
        Grid_Create grid = Play.Level();
        // Built as the example's scene 1 builds it; its UI_Text starts in the next frame, the
        // click's first.
        GameObject status = new GameObject();
        Text text = (Text)status.AddComponent(typeof(Text));
        ((UI_Text)status.AddComponent(typeof(UI_Text))).UI = text;
        Play.Click(grid.gridArray[2, 2], 0);
        Play.Click(grid.gridArray[2, 3], 1);
        // After one wall and one reveal both counts read 2.
        Assert.StartsWith("Block Amount: 2   Path Reveal: 2 ", text.text);
    }
}
