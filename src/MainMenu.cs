/*
 * Menu button that, when a click is released over its collider, loads the scene its flag names by
 * build index (isStart 1, isInstruct 2, isCredit 3, isBack 0) or quits for isQuit, then turns its
 * label blue.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public bool isStart, isInstruct, isCredit, isQuit, isBack;

    void OnMouseUp(){
        if(isStart){
            Application.LoadLevel(1);
            this.GetComponent<TextMesh>().color = Color.blue;
        }
        if(isInstruct){
            Application.LoadLevel(2);
            this.GetComponent<TextMesh>().color = Color.blue;
        }
        if(isCredit){
            Application.LoadLevel(3);
            this.GetComponent<TextMesh>().color = Color.blue;
        }
        if(isQuit){
            Application.Quit();
            this.GetComponent<TextMesh>().color = Color.blue;
        }
        if(isBack){
            Application.LoadLevel(0);
            this.GetComponent<TextMesh>().color = Color.blue;
        }


    }
}
