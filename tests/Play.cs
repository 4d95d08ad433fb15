// Builds what the host puts in a scene and gives clicks through the stand-in's frame loop.
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>
    /// A cleared scene with the level: an object named GridManager with Grid_Create, after its
    /// first frame.
    /// </summary>
    public static Grid_Create Level() {
        Host.Clear();
        GameObject gridManager = new GameObject();
        gridManager.name = "GridManager";
        gridManager.AddComponent(typeof(Grid_Create));
        Host.Frame();
        return gridManager.GetComponent<Grid_Create>();
    }

    /// <summary>
    /// Points at the object and presses and releases the button, a frame each.
    /// </summary>
    public static void Click(GameObject at, int button) {
        Host.pointer = new Vector2(at.transform.position.x, at.transform.position.y);
        Host.PressButton(button);
        Host.Frame();
        Host.ReleaseButton(button);
        Host.Frame();
    }

    /// <summary>
    /// What the mouse hits over the tile: the tile, or what stands in front of it.
    /// </summary>
    public static GameObject Front(GameObject tile) {
        return Host.HitAt(new Vector2(tile.transform.position.x, tile.transform.position.y));
    }
}
