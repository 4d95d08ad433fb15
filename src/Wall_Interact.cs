using UnityEngine;

/// <summary>
/// Player-placed wall; clicking it refunds one block.
/// </summary>
public class Wall_Interact : MonoBehaviour
{
    GameObject gridManager;
    public GameObject tile;
    // Start is called before the first frame update
    void Start()
    {
        gridManager = GameObject.Find("GridManager");
    }
    
    void OnMouseDown(){
        // Removal is only allowed before the agent starts; the cursor is locked once it has.
        if(Cursor.lockState != CursorLockMode.Locked){
            // Resetting the tile to 0 lets a wall be placed on it again.
            tile.GetComponent<Cube_Interact>().value = 0;
            gridManager.GetComponent<Grid_Create>().blockAmt++;
            Destroy(gameObject);
        }
    }
    
}
