// The host's part for the game in src/, which Unity does from its scenes: builds the scenes that the
// scripts expect, runs frames through the stand-in for the Unity engine, and turns typed commands
// into mouse and key presses, printing what the screen shows after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Time.deltaTime = 0.1f;
int scene = 0;
GameObject gridManager = null;
Text status = null;
Load(0);
Show();

string line;
while ((line = Console.ReadLine()) != null) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out int frames)) {
        Run(frames);
    } else if (words[0] == "space" && words.Length == 1) {
        Host.PressKey("space");
        Run(1);
    } else if (words[0] == "hover" && Point(words)) {
        Run(1);
    } else if ((words[0] == "click" || words[0] == "rclick") && Point(words)) {
        int button = words[0] == "click" ? 0 : 1;
        Host.PressButton(button);
        Run(1);
        Host.ReleaseButton(button);
        Run(1);
    } else {
        Console.WriteLine("commands: hover NAME, hover ROW COL, click NAME, click ROW COL, rclick ROW COL, space, wait N");
        continue;
    }
    Show();
}

// Runs frames, loading the scene or ending when a script asks for it.
void Run(int frames) {
    for (int i = 0; i < frames; i++) {
        Host.Frame();
        if (Application.quitAsked) {
            Console.WriteLine("quit");
            Environment.Exit(0);
        }
        if (Application.levelAsked is int next) Load(next);
    }
}

// Clears the scene and builds scene n, then runs its first frame.
void Load(int n) {
    Host.Clear();
    scene = n;
    if (n == 0) {
        Item("Start", -1).isStart = true;
        Item("Instructions", -2).isInstruct = true;
        Item("Credits", -3).isCredit = true;
        Item("Quit", -4).isQuit = true;
    } else if (n == 1) {
        gridManager = new GameObject();
        gridManager.name = "GridManager";
        gridManager.AddComponent(typeof(Grid_Create));
        GameObject statusLine = new GameObject();
        statusLine.name = "Status";
        status = (Text)statusLine.AddComponent(typeof(Text));
        ((UI_Text)statusLine.AddComponent(typeof(UI_Text))).UI = status;
    } else {
        Item("Back", -5).isBack = true;
    }
    Host.Frame();
}

// A menu item: its name as text that the mouse can hit, highlighted on hover. Items lie below the
// grid and off the pointer's first place, the origin.
MainMenu Item(string name, float y) {
    GameObject item = new GameObject();
    item.name = name;
    item.transform.position = new Vector2(0, y);
    ((TextMesh)item.AddComponent(typeof(TextMesh))).text = name;
    item.AddComponent(typeof(BoxCollider));
    item.AddComponent(typeof(MouseHover));
    return (MainMenu)item.AddComponent(typeof(MainMenu));
}

// Moves the pointer over the named item, or over tile [ROW,COL].
bool Point(string[] words) {
    GameObject target = null;
    if (words.Length == 2) {
        target = GameObject.Find(words[1]);
    } else if (words.Length == 3 && scene == 1 && int.TryParse(words[1], out int row) && int.TryParse(words[2], out int col)
    && row >= 0 && row < 10 && col >= 0 && col < 10) {
        target = gridManager.GetComponent<Grid_Create>().gridArray[row, col];
    }
    if (target == null) return false;
    Host.pointer = new Vector2(target.transform.position.x, target.transform.position.y);
    return true;
}

void Show() {
    Console.WriteLine("scene " + scene);
    if (scene == 1) {
        Grid_Create grid = gridManager.GetComponent<Grid_Create>();
        Console.WriteLine(status.text);
        // Rows of tiles lie along x and columns along y, so each printed line is a grid column.
        for (int col = grid.cols - 1; col >= 0; col--) {
            string marks = "";
            for (int row = 0; row < grid.rows; row++) marks += Mark(grid.gridArray[row, col]).PadLeft(4);
            Console.WriteLine(marks);
        }
        Console.WriteLine("agent at " + Object.FindObjectsOfType<AI_Behavior>()[0].transform.position);
    } else {
        foreach (TextMesh item in Object.FindObjectsOfType<TextMesh>()) Console.WriteLine(item.text + " (" + Name(item.color) + ")");
    }
}

// What is in front of the tile: . tile, + red-tinted tile, # wall, R red goal, G green goal, A agent,
// or the revealed number.
string Mark(GameObject tile) {
    GameObject front = Host.HitAt(new Vector2(tile.transform.position.x, tile.transform.position.y));
    string colour = Name(front.GetComponent<Renderer>().material.color);
    if (front != tile) return colour == "black" ? "#" : colour == "red" ? "R" : colour == "green" ? "G" : "A";
    TextMesh number = Object.FindObjectsOfType<TextMesh>().FirstOrDefault(t => t.transform.parent == tile.transform);
    return number != null ? number.text : colour == "red" ? "+" : ".";
}

string Name(Color color) {
    return color.Equals(Color.red) ? "red" : color.Equals(Color.green) ? "green" : color.Equals(Color.blue) ? "blue"
        : color.Equals(Color.black) ? "black" : "white";
}
