/*
 * Handles clicks on one grid tile: a left click places a removable wall while the agent is idle,
 * and a right click shows the tile's pathCost as text once. Both spend counters held on
 * Grid_Create, and the local copies are refreshed every frame in Update.
 */
using UnityEngine;

public class Cube_Interact : MonoBehaviour
{
    
    /// <summary>
    /// 0 is free, 1 is a wall and 2 is under the agent or a goal; Grid_Create and Wall_Interact
    /// also write it.
    /// </summary>
    public int value;
    GameObject gridManager;
    int blockAmt;
    int pathCheck;
    bool pathRevealed;
    public int pathCost;
    GameObject pathNum;
    // Start is called before the first frame update
    void Start()
    {
        gridManager = GameObject.Find("GridManager");
        blockAmt = gridManager.GetComponent<Grid_Create>().blockAmt;
        pathCheck = gridManager.GetComponent<Grid_Create>().pathCheck;
    }

    void OnMouseOver() {

        // Needs a block left, a tile that is neither wall nor agent or goal, and an unlocked
        // cursor, which AI_Behavior locks while the agent walks.
        if(Input.GetMouseButtonDown(0) && blockAmt > 0 && value != 1 && value != 2 && Cursor.lockState != CursorLockMode.Locked){
            value = 1;
            GameObject wallPlacement = GameObject.CreatePrimitive(PrimitiveType.Cube);
            wallPlacement.AddComponent(typeof(Wall_Interact));
            // The back link lets Wall_Interact free the tile and refund the block when the wall is
            // clicked.
            wallPlacement.GetComponent<Wall_Interact>().tile = this.gameObject;
            wallPlacement.transform.position = new Vector3(transform.position.x,transform.position.y, -1);
            wallPlacement.GetComponent<Renderer>().material.color = Color.black;
            gridManager.GetComponent<Grid_Create>().blockAmt -=1;
            Debug.Log(blockAmt);
        }
        if(Input.GetMouseButtonDown(1) && pathCheck > 0 && pathRevealed == false){
            pathNum = new GameObject();
            pathNum.transform.parent = gameObject.transform;
            pathNum.transform.localPosition = new Vector3 (0,0,-1);
            pathNum.AddComponent(typeof(TextMesh));
            TextMesh tm = pathNum.GetComponent<TextMesh>();
            tm.text = pathCost.ToString();
            tm.anchor = TextAnchor.MiddleCenter;
            tm.color = Color.white;
            tm.fontSize = 7;
            pathRevealed = true;

            
            Debug.Log(pathCost);
            gridManager.GetComponent<Grid_Create>().pathCheck -=1;
            Debug.Log(pathCheck);
        }
    }
    // Update is called once per frame
    void Update()
    {
        blockAmt = gridManager.GetComponent<Grid_Create>().blockAmt;
        pathCheck = gridManager.GetComponent<Grid_Create>().pathCheck;
    }
}
