/*
 * Moves the blue agent sphere: a space press picks a goal, routes to it through the shared
 * Pathfinding and walks the waypoints each frame, and reaching the final waypoint loads a result
 * scene. findGoal reads the node grid that Pathfinding rebuilds on each search. The cursor lock
 * set here is what Cube_Interact and Wall_Interact check before editing walls.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_Behavior : MonoBehaviour
{
    public GameObject Goal, RealGoal;
    public List<GameObject> possibleGoals;
    public Pathfinding pathfinding;
    GameObject gridManager;
    bool go;

    int currentPathIndex;
    List<Vector3> pathVectorList;

    public float speed = 1f;

    void Start() {
        Goal = RealGoal;
    }

    void Update(){
        if (Input.GetKeyDown("space") && !go){
            findGoal();

            setTargetPosition(Goal.transform.position);
            go = true;
            Cursor.lockState = CursorLockMode.Locked;
        }

        if (go){
            if(pathVectorList != null){                
                HandleMovement();

                return;
            }else{
                // A null route means the goal is unreachable, so it is dropped from the list
                // shared with Grid_Create and the next best goal is routed on this same frame.
                possibleGoals.Remove(Goal);
                findGoal();
                setTargetPosition(Goal.transform.position);
            }
        }
    }

    public void findGoal(){
        PathNode minPath = new PathNode(0,0);
        minPath.fCost = int.MaxValue;
        // Each goal is matched to the node at its exact x,y; a strictly smaller fCost wins, so
        // ties keep the earlier goal, and with no match Goal stays as it was.
        foreach (GameObject goal in possibleGoals){
            for (int row = 0; row < pathfinding.row; row++){
                for (int col = 0; col < pathfinding.col; col++){
                    if (pathfinding.nodeGrid[row,col].x == goal.transform.position.x 
                    && pathfinding.nodeGrid[row,col].y == goal.transform.position.y
                    && pathfinding.nodeGrid[row,col].fCost < minPath.fCost){
                        minPath = pathfinding.nodeGrid[row,col];
                        Debug.Log(minPath.fCost);
                        Goal = goal;
                    }
                }
            }
        }

    }

    public void setTargetPosition(Vector3 targetPosition){
        currentPathIndex = 0;
        pathVectorList = Pathfinding.Instance.FindPath(transform.position , targetPosition );
        if (pathVectorList != null && pathVectorList.Count > 1) {
            // The first waypoint is the agent's own tile, so dropping it sends the agent straight
            // on; a one-point route is kept intact.
            pathVectorList.RemoveAt(0);
        }
    }

    private void HandleMovement() {
        if (pathVectorList != null) {
            Vector3 targetPosition = pathVectorList[currentPathIndex];
            // A waypoint counts as reached within 1 unit, so the agent stops short of each tile
            // centre.
            if (Vector3.Distance(transform.position, targetPosition) > 1f) {
                Vector3 moveDir = (targetPosition - transform.position).normalized;

                transform.position = transform.position + moveDir * speed * Time.deltaTime;

            } else {
                currentPathIndex++;
                if (currentPathIndex >= pathVectorList.Count) {
                    pathVectorList = null;
                    go = false;
                    Cursor.lockState = CursorLockMode.None;
                    // Scene 4 follows reaching RealGoal, and scene 5 follows reaching a decoy.
                    if(Goal == RealGoal){
                        Application.LoadLevel(4);

                    }else{
                        Application.LoadLevel(5);

                    }
                }
            }
        }
    }
}
