/*
 * Runs grid A* search for the agent. PathNode holds one tile's world position, grid indices and
 * costs. Pathfinding keeps a row by col array of PathNodes and rebuilds it from Grid_Create's
 * tiles in initGrid on every FindPath call, so walls placed since the last search are seen.
 * FindPath expands the lowest-fCost open node and colours each expanded tile red. On reaching the
 * end it follows cameFrom links back to return the route, which the Vector3 overload turns into
 * waypoints. The last constructed instance is exposed through Instance, which AI_Behavior calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathNode{

    public float x, y;
    public int gridx, gridy;
    public int gCost, hCost, fCost;
    public bool isWalkable;
    public PathNode cameFrom;
    public PathNode(float x, float y){
        this.x = x;
        this.y = y;
        this.isWalkable = true;

    }

    public void CalculateFCost(){
        fCost = gCost + hCost;
    }

    public override string ToString() {
        return x + "," + y;
    }

}

public class Pathfinding
{
    /// <summary>
    /// A diagonal step costs 20, the same as one straight step across plus one straight step up.
    /// </summary>
    private const int MOVE_STRAIGHT = 10;
    private const int MOVE_DIAGONAL = 20;

    /// <summary>
    /// Found once when the instance is built, so an object named GridManager carrying Grid_Create
    /// must already exist.
    /// </summary>
    public GameObject gridManager = GameObject.Find("GridManager");
    private List<PathNode> openList, closedList;
    public PathNode[,] nodeGrid;

    
    public static Pathfinding Instance { get; private set; }

    public int row, col;

    public Pathfinding(int row, int col){
        Instance = this;
        this.row = row;
        this.col = col;
        nodeGrid = new PathNode[row,col];

    }

    public List<Vector3> FindPath (Vector3 startWorldPosition, Vector3 endWorldPosition) {
        List<PathNode> path = FindPath(startWorldPosition.x, startWorldPosition.y, endWorldPosition.x, endWorldPosition.y);
        if (path == null) {
            return null;
        } else {
            List<Vector3> vectorPath = new List<Vector3>();
            foreach (PathNode pathNode in path) {
                // The nodes hold the tiles' world positions, so a waypoint is the node's own
                // position, in front of the tiles.
                Vector3 vector = new Vector3(pathNode.x, pathNode.y, -1);
                vectorPath.Add(vector);
            }
            return vectorPath;
        }
    }

    public List<PathNode> FindPath(float startX, float startY, float endX, float endY) {
        PathNode startNode = new PathNode(startX, startY);
        PathNode endNode = new PathNode(endX, endY);
        Debug.Log("Target: " + endNode);

        // Rebuilding clears gCost and cameFrom from the previous search and rereads walls; the
        // fresh end node is used only for its coordinates.
        initGrid(row,col,startNode,endNode);
        // The search starts from the grid's own node at the start position.
        foreach (PathNode node in nodeGrid) if (node.x == startX && node.y == startY) startNode = node;

        openList = new List<PathNode> { startNode };
        closedList = new List<PathNode>();
        startNode.gCost = 0;
        startNode.hCost = CalculateHCost(startNode, endNode);
        startNode.CalculateFCost();

        while (openList.Count > 0) {
            PathNode currentNode = GetLowestFCost(openList);
            gridManager.GetComponent<Grid_Create>().gridArray[currentNode.gridx,currentNode.gridy].GetComponent<Renderer>().material.color = Color.red;
            // The end is matched by exact x,y, which holds because AI_Behavior's targets copy tile
            // positions.
            if (currentNode.x == endNode.x  && currentNode.y == endNode.y) {
                // Reached final node
                return CalculatePath(currentNode);
            }

            openList.Remove(currentNode);
            closedList.Add(currentNode);

            foreach (PathNode neighbourNode in GetNeighbourList(currentNode)) {
                // Closed nodes are not reopened, and walls are closed on first sight so they are
                // skipped quickly afterwards.
                if (closedList.Contains(neighbourNode)) continue;
                if (!(neighbourNode.isWalkable)){
                    closedList.Add(neighbourNode);
                    continue;
                }

                // The step cost reuses the distance measure between the two nodes; since initGrid
                // set every gCost to int.MaxValue, the first route found to a node beats that
                // value.
                int tentativeGCost = currentNode.gCost + CalculateHCost(currentNode, neighbourNode);
                if (tentativeGCost < neighbourNode.gCost) {
                    neighbourNode.cameFrom = currentNode;
                    neighbourNode.gCost = tentativeGCost;
                    // This replaces initGrid's distance from the start with the distance to the
                    // end, so fCost orders the open list by A* cost.
                    neighbourNode.hCost = CalculateHCost(neighbourNode, endNode);
                    neighbourNode.CalculateFCost();
                    if (!openList.Contains(neighbourNode)) {
                        openList.Add(neighbourNode);
                    }
                }
            }
        }
        Debug.Log("Pathfinding DOne");
        // Out of nodes on the openList
        return null;
    }

    public void initGrid(int row,int col, PathNode startNode, PathNode endNode)
    {
        for (int i = 0; i < row; i++){
            for (int j = 0; j < col; j++){
                PathNode node = new PathNode(gridManager.GetComponent<Grid_Create>().gridArray[i,j].transform.position.x,gridManager.GetComponent<Grid_Create>().gridArray[i,j].transform.position.y);
                node.gridx = i;
                node.gridy = j;
                // Wall tiles become unwalkable except at the start or end position, so a search
                // from or to a wall tile can still run.
                if(gridManager.GetComponent<Grid_Create>().gridArray[i,j].GetComponent<Cube_Interact>().value == 1){
                    if ((node.x != startNode.x || node.y != startNode.y) && (node.x != endNode.x || node.y != endNode.y)){
                        node.isWalkable = false;}
                }
                node.gCost = int.MaxValue;
                // hCost here is the distance from the start tile.
                node.hCost = CalculateHCost(startNode, node);
                node.CalculateFCost();
                node.cameFrom = null;
                nodeGrid[i,j] = node;
            }
        }

    }

    private List<PathNode> GetNeighbourList(PathNode currentNode) {

        List<PathNode> neighbourList = new List<PathNode>();

        // Adds up to eight neighbours within bounds; gridx is the row index, limited by row, and
        // gridy is the column index, limited by col. Diagonals are added whether or not the tiles
        // beside them are walls.
        if (currentNode.gridx - 1 >= 0) {
            // Left
            neighbourList.Add(GetNode(currentNode.gridx - 1,currentNode.gridy));
            // Left Down
            if (currentNode.gridy - 1 >= 0) neighbourList.Add(GetNode(currentNode.gridx - 1,currentNode.gridy - 1));
            // Left Up
            if (currentNode.gridy + 1 < col) neighbourList.Add(GetNode(currentNode.gridx - 1,currentNode.gridy + 1));
        }
        if (currentNode.gridx + 1 < row) {
           // Right
            neighbourList.Add(GetNode(currentNode.gridx + 1,currentNode.gridy));
            // Right Down
            if (currentNode.gridy - 1 >= 0) neighbourList.Add(GetNode(currentNode.gridx +1 ,currentNode.gridy -1));
            // Right Up
            if (currentNode.gridy + 1 < col) neighbourList.Add(GetNode(currentNode.gridx + 1,currentNode.gridy + 1));
        }
        // Down
        if (currentNode.gridy - 1 >= 0) neighbourList.Add(GetNode(currentNode.gridx,currentNode.gridy - 1));
        // Up
        if (currentNode.gridy + 1 < col) neighbourList.Add(GetNode(currentNode.gridx,currentNode.gridy + 1));

        return neighbourList;
    }
    private PathNode GetNode(int x, int y) {
        return nodeGrid[x,y];
    }
    
    private List<PathNode> CalculatePath(PathNode endNode) {
        List<PathNode> path = new List<PathNode>();
        path.Add(endNode);
        PathNode currentNode = endNode;
        // Walks cameFrom back to the start node, whose link initGrid left null, then reverses the
        // list so the route runs from start to end.
        while (currentNode.cameFrom != null) {
            path.Add(currentNode.cameFrom);
            currentNode = currentNode.cameFrom;
        }
        path.Reverse();
        return path;
    }

    private int CalculateHCost(PathNode a, PathNode b) {
        // World coordinates are truncated to int, so distance is measured in whole world units,
        // not tiles. For example, from (0,0) to (3,1) gives xDistance 3, yDistance 1 and remaining
        // 2, so the cost is 20*1+10*2 = 40.
        int xDistance = Mathf.Abs((int)a.x - (int)b.x);
        int yDistance = Mathf.Abs((int)a.y - (int)b.y);
        int remaining = Mathf.Abs(xDistance - yDistance);
        return MOVE_DIAGONAL * Mathf.Min(xDistance, yDistance) + MOVE_STRAIGHT * remaining;
    }

    private PathNode GetLowestFCost(List<PathNode> nodeList) {
        // A linear scan; on equal fCost the node earlier in the list wins.
        PathNode lowestFCostNode = nodeList[0];
        for (int i = 1; i < nodeList.Count; i++) {
            if (nodeList[i].fCost < lowestFCostNode.fCost) {
                lowestFCostNode = nodeList[i];
            }
        }
        return lowestFCostNode;
    }
}
