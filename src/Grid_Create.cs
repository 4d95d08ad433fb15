/*
 * Builds the playfield on start: a rows by cols grid of clickable tiles, a Pathfinding over them,
 * the agent sphere and a fixed layout of walls and goals. The order matters: tiles come first,
 * then the pathfinding grid whose start distances become each tile's pathCost, then the agent,
 * then the level, which stores RealGoal on the agent, and last the goal list that is handed over.
 * Other scripts find this component on the object named GridManager and share its blockAmt and
 * pathCheck counters.
 */
using System.Collections.Generic;
using UnityEngine;

public class Grid_Create : MonoBehaviour
{
    public GameObject[,] gridArray;
    public int rows = 10;
    public int cols = 10;
    public float tileSpace = 1.05f;
    /// <summary>
    /// Walls left to place; Cube_Interact spends it and Wall_Interact refunds it.
    /// </summary>
    public int blockAmt = 3;
    public int pathCheck = 3;
    int increment;
    GameObject AI;
    Pathfinding pathfinding;
    public List<GameObject> possibleGoals;
    void Start()
    {
        pathfinding = new Pathfinding(rows, cols);

        increment = 0;
        gridArray = new GameObject[rows,cols];
        GameObject baseCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        baseCube.AddComponent(typeof(Cube_Interact));
        for (int row = 0; row < rows; row++){
            for (int col = 0; col < cols; col++){
                GameObject cube = Instantiate(baseCube, transform);   //Instantiate cube
                // Row maps to x and column to y, so tile [2,3] starts at (2.1, 3.15).
                float posx = (row * tileSpace);
                float posy = (col * tileSpace);
                cube.transform.position = new Vector2 (posx,posy);
                cube.transform.localScale = new Vector3(1, 1, 0.2f);
                // This running number is overwritten below with the distance from the start tile.
                cube.GetComponent<Cube_Interact>().pathCost = increment++;
                gridArray[row,col] = cube;
            }
        }
        Destroy(baseCube);
        float totalWidth = cols * tileSpace;
        float totalHeight = rows * tileSpace;
        // Moving the parent shifts all tiles together; for 10 by 10 at 1.05 spacing the new
        // position is (-5.25+1.05, 5.25-1.05) = (-4.2, 4.2).
        transform.position = new Vector2((-totalWidth / 2) + tileSpace,(totalHeight / 2) - tileSpace);

        // Pathfinding
        PathNode startNode = new PathNode(gridArray[1,1].transform.position.x,gridArray[1,1].transform.position.y);
        // The fixed indices need at least 10 rows and columns; no walls exist yet, so this call
        // only fills hCost with each tile's distance from [1,1], the agent's tile.
        PathNode endNode = new PathNode(gridArray[9,9].transform.position.x,gridArray[9,9].transform.position.y);
        pathfinding.initGrid(rows,cols,startNode,endNode);
        for (int row = 0; row < rows; row++){
            for (int col = 0; col < cols; col++){
                gridArray[row,col].GetComponent<Cube_Interact>().pathCost = pathfinding.nodeGrid[row,col].hCost;
            }
        }

        // createAI must come first, since createLevel writes RealGoal into the agent's
        // AI_Behavior.
        createAI();
        createLevel();

        // The agent gets this same list object, so goals it drops leave this list too.
        AI.GetComponent<AI_Behavior>().possibleGoals = possibleGoals;
    }
    void createAI(){
        AI = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        AI.transform.position = new Vector3(gridArray[1,1].transform.position.x, gridArray[1,1].transform.position.y, -1);
        AI.GetComponent<Renderer> ().material.color = Color.blue;
        AI.AddComponent(typeof(AI_Behavior));
        AI.GetComponent<AI_Behavior>().pathfinding = pathfinding;
        gridArray[1,1].GetComponent<Cube_Interact>().value = 2;
    }

    void createLevel(){
        int[,] grid = new int[rows, cols];
        grid[2,6] = 1;grid[3,6] = 1;grid[4,0] = 1;
        grid[4,1] = 1;grid[4,2] = 1;grid[4,6] = 1;grid[4,7] = 1;grid[4,8] = 1;grid[4,9] = 1;
        grid[5,2] = 1;grid[6,2] = 1;grid[6,5] = 1;grid[7,2] = 1;grid[7,5] = 1;grid[7,8] = 1;grid[7,9] = 1;grid[8,5] = 1;grid[9,5] = 1;
        grid[7,7] = 3;grid[6,0] = 2;grid[3,8] = 2;
        for (int row = 0; row < rows; row++){
            for (int col = 0; col < cols; col++){
                if(grid[row,col] == 1){
                    gridArray[row,col].GetComponent<Cube_Interact>().value = 1;
                    // These walls get no Wall_Interact, so unlike player walls they cannot be
                    // clicked away.
                    GameObject wallPlacement = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    wallPlacement.transform.position = new Vector3(gridArray[row,col].transform.position.x, gridArray[row,col].transform.position.y, -1);
                    wallPlacement.GetComponent<Renderer>().material.color = Color.black;
                }
                if(grid[row,col] == 2){
                    gridArray[row,col].GetComponent<Cube_Interact>().value = 2;
                    GameObject goal = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    goal.transform.position = new Vector3(gridArray[row,col].transform.position.x,gridArray[row,col].transform.position.y, -1);
                    goal.GetComponent<Renderer>().material.color = Color.red;
                    possibleGoals.Add(goal);
                }
                if(grid[row,col] == 3){
                    gridArray[row,col].GetComponent<Cube_Interact>().value = 2;
                    GameObject realGoal = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    realGoal.transform.position = new Vector3(gridArray[row,col].transform.position.x,gridArray[row,col].transform.position.y, -1);
                    realGoal.GetComponent<Renderer>().material.color = Color.green;
                    AI.GetComponent<AI_Behavior>().RealGoal = realGoal;
                    possibleGoals.Add(realGoal);
                }
            }
        }
    }
}
