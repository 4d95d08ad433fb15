/*
 * Each frame rewrites the UI label with the block and path-reveal counts read from Grid_Create on
 * the GridManager object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Text : MonoBehaviour
{
    public Text UI;
    public GameObject gridManager;
    void Start(){
        gridManager = GameObject.Find("GridManager");
    }
    void Update(){
        TextChange();
    }

    void TextChange(){
        UI.text = "Block Amount: " + gridManager.GetComponent<Grid_Create>().blockAmt.ToString() + "   Path Reveal: " + gridManager.GetComponent<Grid_Create>().pathCheck.ToString() + "                    Click 'Space' to Start AI";
    }
}
