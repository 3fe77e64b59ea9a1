/*
 * Runs the scene inside the test process through Player, stepping frames by hand, to check the
 * HUD's floating texts: an up text disappears, and a lasting text follows its object, takes new
 * text and colour, and is removed with it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The HUD's floating texts, in the test's own process.
public class HudTests
{
    [Fact]
    public void UpTextsVanishAtTheirClipsEndLastingOnesFollowTheirObjectAndGoWithIt()
    {
        System.Environment.SetEnvironmentVariable("GAME_DATA", Directory.CreateTempSubdirectory("gears").FullName);
        Player.Load(Scene.Build);
        Player.Step();
        HUD.instance.gameObject.SetActive(true);
        var sale = new GameObject("Sale").transform;
        var follow = new GameObject("Follow").transform;
        HUD.instance.ChangeHUD(sale, "3", TextKind.up);
        HUD.instance.ChangeHUD(follow, "a", TextKind.lasting);
        Player.Step();
        var texts = Player.objects.Where(g => g.name == "HUDText(Clone)").Select(g => g.GetComponent<Text>()).ToList();
        // The two calls made one text each, in call order.
        Assert.Equal(new[] { "3", "a" }, texts.Select(t => t.text));

        follow.position = new Vector3(1, 1);
        HUD.instance.ChangeHUD(follow, "b", TextKind.lasting);
        HUD.instance.SetColor(follow, new Color(1, 0, 0));
        for (int i = 0; i < 60; i++) Player.Step();
        // A destroyed Unity object compares as false.
        Assert.False(texts[0]);
        Assert.Equal("b", texts[1].text);
        Assert.Equal(1, texts[1].color.r);
        // The lasting text sits at x 640 for its object at x 1.
        Assert.Equal(640, texts[1].transform.position.x);

        Input.keys.Add(KeyCode.X);
        Player.Step();
        Assert.Equal(0, texts[1].transform.position.x);

        Object.Destroy(follow.gameObject);
        Player.Step();
        // Two steps pass before the text is gone.
        Player.Step();
        Assert.False(texts[1]);
    }
}
