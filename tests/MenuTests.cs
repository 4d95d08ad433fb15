/*
 * Checks the menu items: a click asks for a scene or quits and leaves the text blue, and hovering
 * turns it red, then white when the pointer leaves.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// One item in a cleared scene at the origin with scale 1, so its box spans half a unit each
    /// way; the flag is set by reflection on the MainMenu field of that name.
    /// </summary>
    static GameObject Item(string flag) {
        Host.Clear();
        GameObject item = new GameObject();
        item.AddComponent(typeof(TextMesh));
        item.AddComponent(typeof(BoxCollider));
        item.AddComponent(typeof(MouseHover));
        typeof(MainMenu).GetField(flag).SetValue(item.AddComponent(typeof(MainMenu)), true);
        return item;
    }

    [Theory]
    [InlineData("isStart", 1)]
    [InlineData("isInstruct", 2)]
    [InlineData("isCredit", 3)]
    [InlineData("isBack", 0)]
    [InlineData("isQuit", null)]
    public void ClickingAnItemLoadsItsSceneOrQuits(string flag, int? scene) {
        GameObject item = Item(flag);
        Play.Click(item, 0);
        Assert.Equal(scene, Application.levelAsked);
        Assert.Equal(scene == null, Application.quitAsked);
        Assert.Equal(Color.blue, item.GetComponent<TextMesh>().color);
    }

    [Fact]
    public void HoveringTurnsTheTextRedAndLeavingWhite() {
        GameObject item = Item("isStart");
        Host.pointer = new Vector2(0, 0);
        Host.Frame();
        Assert.Equal(Color.red, item.GetComponent<TextMesh>().color);
        Host.pointer = new Vector2(3, 0);
        Host.Frame();
        Assert.Equal(Color.white, item.GetComponent<TextMesh>().color);
        Assert.Null(Application.levelAsked);
    }
}
