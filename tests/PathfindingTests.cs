/*
 * Checks the agent's walk and Pathfinding.FindPath on the level from Play.Level. Run presses
 * Space, copies the agent's private waypoint list by reflection and runs frames until a scene is
 * asked for; the tests check the route, the goal reached and the scene number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PathfindingTests
{
    // Tile [row,col]'s position in front of the tiles, where the agent and the waypoints are.
    static Vector3 At(Grid_Create grid, int row, int col) {
        Vector3 tile = grid.gridArray[row, col].transform.position;
        return new Vector3(tile.x, tile.y, -1);
    }

    // Presses Space and runs frames until a scene is asked for; returns the agent's waypoints.
    static List<Vector3> Run(AI_Behavior agent) {
        Time.deltaTime = 0.1f;
        Host.PressKey("space");
        Host.Frame();
        // Copied at once, so the route checked is the one planned on the Space frame.
        List<Vector3> waypoints = new List<Vector3>((List<Vector3>)typeof(AI_Behavior)
            .GetField("pathVectorList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(agent));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Stops at the first scene request, within 1000 frames, 100 seconds at 0.1 s each.
        for (int frame = 0; frame < 1000 && Application.levelAsked == null; frame++) Host.Frame();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        return waypoints;
    }

    [Fact]
    public void AgentWalksToTheCheapestGoalOverFreeTiles() {
        Grid_Create grid = Play.Level();
        AI_Behavior agent = Object.FindObjectsOfType<AI_Behavior>().Single();
        List<Vector3> waypoints = Run(agent);
        Vector3 before = At(grid, 1, 1);
        foreach (Vector3 waypoint in waypoints) {
            GameObject tile = grid.gridArray.Cast<GameObject>().Single(t => t.transform.position.x == waypoint.x && t.transform.position.y == waypoint.y);
            Assert.NotEqual(1, tile.GetComponent<Cube_Interact>().value);
            // Each step goes to a neighbouring tile.
            Assert.True(Vector3.Distance(before, waypoint) < 1.5f);
            before = waypoint;
        }
        // The walk ends at the red goal on [6,0], and scene 5 is asked for.
        Assert.Equal(At(grid, 6, 0), waypoints.Last());
        Assert.Equal(5, Application.levelAsked);
        Assert.True(Vector3.Distance(agent.transform.position, At(grid, 6, 0)) <= 1);
    }

    [Fact]
    public void AgentDropsAnUnreachableGoalForTheRealOne() {
        Grid_Create grid = Play.Level();
        AI_Behavior agent = Object.FindObjectsOfType<AI_Behavior>().Single();
        // These three walls spend every block; the agent then ends at [7,7], scene 4 is asked for,
        // and the [6,0] goal leaves possibleGoals.
        Play.Click(grid.gridArray[8, 2], 0);
        Play.Click(grid.gridArray[9, 2], 0);
        Play.Click(grid.gridArray[1, 6], 0);
        Run(agent);
        Assert.Equal(4, Application.levelAsked);
        Assert.DoesNotContain(Play.Front(grid.gridArray[6, 0]), agent.possibleGoals);
        Assert.True(Vector3.Distance(agent.transform.position, At(grid, 7, 7)) <= 1);
    }

    [Fact]
    public void FindPathGoesRoundAWallAndIsNullWhenTheEndIsWalledIn() {
        Grid_Create grid = Play.Level();
        Play.Click(grid.gridArray[2, 5], 0);
        List<Vector3> route = Pathfinding.Instance.FindPath(At(grid, 1, 5), At(grid, 3, 5));
        // Round the wall on [2,5] the route steps diagonally through [2,4].
        Assert.Equal(new[] { At(grid, 1, 5), At(grid, 2, 4), At(grid, 3, 5) }, route);

        // Walls on [8,2] and [9,2] close the way to [6,0], so FindPath gives null.
        Play.Click(grid.gridArray[8, 2], 0);
        Play.Click(grid.gridArray[9, 2], 0);
        Assert.Null(Pathfinding.Instance.FindPath(At(grid, 1, 5), At(grid, 6, 0)));
    }
}
