/*
 * Colours its TextMesh label red while the pointer is over its collider and white otherwise.
 */
using UnityEngine;

public class MouseHover : MonoBehaviour
{
// Use this for initialization
    void Start () {
        this.GetComponent<TextMesh>().color = Color.white;

    }

    void OnMouseEnter() { 
        this.GetComponent<TextMesh>().color = Color.red;
    }
    void OnMouseExit() { 
        this.GetComponent<TextMesh>().color = Color.white;

    }

}
