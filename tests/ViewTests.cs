/*
 * Checks stand-alone view and effect scripts on objects built here without the main scene: the
 * model viewer buttons, the debug HUD, camera culling, the flare and UV scripts, props woken by
 * touch, UI vertex effects, and the item, spell and talent databases. The constructor resets the
 * engine before each test. Each test drives time with Engine.Frame and input with Engine.Click or
 * SendMessage, then reads transforms, texts, mesh vertices and component states.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The model viewer, the debug HUD, the camera and render scripts, the physics props, the UI
// effects and the data lists, on the engine stand-in alone.
public class ViewTests
{
    public ViewTests()
    {
        Engine.Reset();
    }

    static GameObject Make(string name, Transform parent = null, params System.Type[] components) => MainScene.Make(name, parent, components);

    static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(deltaTime);
    }

    /// <summary>
    /// Ten prefabs are registered under Models/&lt;name&gt;, and the first frame draws 11 items.
    /// Clicking at y 75 and then at y 105 leaves exactly one object tagged Finish: a Model 3 clone
    /// at the origin with one Rotate, which has turned after 10 frames.
    /// </summary>
    [Fact]
    public void ModelViewer_ButtonNReplacesTheModelWithASpinningCopyOfPrefabN()
    {
        GUIController viewer = Make("Viewer", null, typeof(GUIController)).GetComponent<GUIController>();
        viewer.ListaPrefInst = Enumerable.Range(1, 10).Select(i => Make("Model " + i)).ToArray();
        foreach (GameObject prefab in viewer.ListaPrefInst)
            Engine.AddAsset("Models/" + prefab.name, prefab);
        Engine.Frame(0.1f);
        Assert.Equal(11, Engine.Drawn.Count);

        Engine.Click(new Vector2(30, 75));
        Engine.Frame(0.1f);
        Engine.Click(new Vector2(30, 105));
        Engine.Frame(0.1f);

        // Single fails if more than one object has the tag, so this also checks that the second
        // click replaced the first model.
        GameObject model = GameObject.FindGameObjectsWithTag("Finish").Single();
        Assert.Equal("Model 3(Clone)", model.name);
        Assert.Equal(Vector3.zero, model.transform.position);
        Assert.Single(model.GetComponentsInChildren<Rotate>());
        Frames(10);
        Assert.NotEqual(Vector3.forward, model.transform.forward);
    }

    /// <summary>
    /// Builds a HUD with AI as its only filter category and runs one frame so the HUD has started
    /// before anything is logged.
    /// </summary>
    static Text StartHud(bool silent, bool filter)
    {
        GameObject hud = Make("HUD", null, typeof(Text), typeof(DebugHUD));
        DebugHUD debug = hud.GetComponent<DebugHUD>();
        debug.silent = silent;
        debug.filter = filter;
        debug.filterCategories = new[] { "AI" };
        Engine.Frame(0.1f);
        return hud.GetComponent<Text>();
    }

    /// <summary>
    /// A message logged without a category appears under "general". After 6 frames of 0.1 s, the
    /// rate line reads "FPS: 10.0", which is one over the frame time with one decimal.
    /// </summary>
    [Fact]
    public void DebugHud_ShowsLoggedCategoriesAndTheFrameRate()
    {
        Text output = StartHud(false, false);
        DebugHUD.Log("AI", "idle");
        DebugHUD.Log("general text");
        Frames(6);

        string[] lines = output.text.Split('\n');
        Assert.Contains("AI: idle", lines);
        Assert.Contains("general: general text", lines);
        Assert.Contains("FPS: 10.0", lines);
    }

    /// <summary>
    /// With filtering on, only the AI line of the two logs is kept, and each line ends in a
    /// newline. A silent HUD's Text object is gone by the time a message is logged, which the bool
    /// conversion detects.
    /// </summary>
    [Fact]
    public void DebugHud_FilterKeepsListedCategoriesAndSilentDropsThem()
    {
        Text output = StartHud(false, true);
        DebugHUD.Log("AI", "idle");
        DebugHUD.Log("Net", "lag");
        Engine.Frame(0.1f);
        Assert.Equal("AI: idle\n", output.text);

        // Reset drops the first HUD so the silent one is built on its own.
        Engine.Reset();
        output = StartHud(true, false);
        DebugHUD.Log("AI", "idle");
        Assert.False(output);
    }

    /// <summary>
    /// By default, layers 20 to 23 get cull distances of 10, 20, 30 and 40. With updateEachFrame
    /// on, a farDistance changed to 300 reaches layer 22 on the next frame.
    /// </summary>
    [Fact]
    public void CameraCulling_SetsTheFarLayersCullDistances()
    {
        Camera camera = Make("Camera", null, typeof(Camera)).GetComponent<Camera>();
        CameraCulling culling = camera.gameObject.AddComponent<CameraCulling>();
        Engine.Frame(0.1f);
        Assert.Equal(new[] { 10f, 20f, 30f, 40f }, camera.layerCullDistances.Skip(20).Take(4));

        culling.updateEachFrame = true;
        culling.farDistance = 300;
        Engine.Frame(0.1f);
        Assert.Equal(300f, camera.layerCullDistances[22]);
    }

    /// <summary>
    /// OnBecameInvisible deactivates the child flare object, and OnBecameVisible reactivates it.
    /// </summary>
    [Fact]
    public void FlareDisabler_ShowsTheFlareOnlyWhileSeen()
    {
        GameObject lamp = Make("Lamp", null, typeof(Renderer), typeof(FlareDisabler));
        GameObject flare = Make("Flare", lamp.transform, typeof(LensFlare));
        Engine.Frame(0.1f);

        lamp.SendMessage("OnBecameInvisible");
        Assert.False(flare.activeSelf);
        lamp.SendMessage("OnBecameVisible");
        Assert.True(flare.activeSelf);
    }

    /// <summary>
    /// Four 0.25 s frames at rate (1, 0.5) move the offset to (1, 0.5). While the renderer is off,
    /// the offset holds but time keeps counting. One 0.5 s frame after re-enabling adds 1.5 s
    /// worth: (1, 0.5) + 1.5 × (1, 0.5) = (2.5, 1.25).
    /// </summary>
    [Fact]
    public void ScrollingUVs_MoveTheTextureOffsetAtTheRate()
    {
        GameObject water = Make("Water", null, typeof(Renderer), typeof(ScrollingUVs_Layers));
        Material material = water.GetComponent<Renderer>().sharedMaterial = new Material();
        water.GetComponent<ScrollingUVs_Layers>().uvAnimationRate = new Vector2(1f, 0.5f);

        Frames(4, 0.25f);
        Assert.Equal(new Vector2(1f, 0.5f), material.GetTextureOffset("_MainTex"));

        water.GetComponent<Renderer>().enabled = false;
        Frames(4, 0.25f);
        Assert.Equal(new Vector2(1f, 0.5f), material.GetTextureOffset("_MainTex"));
        water.GetComponent<Renderer>().enabled = true;
        Engine.Frame(0.5f);
        Assert.Equal(new Vector2(2.5f, 1.25f), material.GetTextureOffset("_MainTex"));
    }

    /// <summary>
    /// Builds a kinematic crate that does not activate children and runs one frame so its start-up
    /// runs with the given resetPlacement.
    /// </summary>
    static Rigidbody StartProp(bool resetPlacement)
    {
        GameObject crate = Make("Crate", null, typeof(Rigidbody), typeof(WakeOnTouch));
        crate.GetComponent<WakeOnTouch>().activateChildren = false;
        crate.GetComponent<WakeOnTouch>().resetPlacement = resetPlacement;
        crate.GetComponent<Rigidbody>().isKinematic = true;
        Engine.Frame(0.1f);
        return crate.GetComponent<Rigidbody>();
    }

    /// <summary>
    /// A hit with relative velocity 4 leaves the crate kinematic and asleep, while a hit of 5 makes
    /// it dynamic with gravity.
    /// </summary>
    [Fact]
    public void WakeOnTouch_AHardHitWakesTheBodyAndASoftOneDoesNot()
    {
        Rigidbody body = StartProp(false);
        GameObject rock = Make("Rock");

        body.gameObject.SendMessage("OnCollisionEnter", new Collision(rock, new Vector3(0, 0, 4)));
        Assert.True(body.isKinematic && body.IsSleeping());
        body.gameObject.SendMessage("OnCollisionEnter", new Collision(rock, new Vector3(0, 0, 5)));
        Assert.False(body.isKinematic);
        Assert.True(body.useGravity);
    }

    /// <summary>
    /// A touch from the player at z -1 wakes the crate and pushes it forward and up. Moved to z 3,
    /// it stays there through 160 frames while the camera stays where it was made. Within 11 frames
    /// of the camera moving 40 units away, the crate is back at its start position, asleep and
    /// without gravity.
    /// </summary>
    [Fact]
    public void WakeOnTouch_ThePlayerPushesItAndItGoesBackOnceTheCameraIsFar()
    {
        Rigidbody body = StartProp(true);
        GameObject player = Make("Player");
        player.tag = "Player";
        player.transform.position = new Vector3(0, 0, -1);
        GameObject camera = Make("Camera", null, typeof(Camera));
        camera.tag = "MainCamera";

        body.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.False(body.IsSleeping());
        Assert.True(body.velocity.z > 0 && body.velocity.y > 0);
        body.transform.position = new Vector3(0, 0, 3);
        Frames(160);
        Assert.Equal(new Vector3(0, 0, 3), body.transform.position);

        camera.transform.position = new Vector3(0, 0, -40);
        Frames(11);
        Assert.Equal(Vector3.zero, body.transform.position);
        Assert.True(body.IsSleeping());
        Assert.False(body.useGravity);

        // A root with no body of its own, whose child bodies are woken, is put back too.
        GameObject pile = Make("Pile", null, typeof(WakeOnTouch));
        pile.GetComponent<WakeOnTouch>().resetPlacement = true;
        Make("Box", pile.transform, typeof(Rigidbody));
        Engine.Frame(0.1f);
        pile.SendMessage("OnCollisionEnter", new Collision(player));
        pile.transform.position = new Vector3(0, 0, 3);
        Frames(160);
        Assert.Equal(Vector3.zero, pile.transform.position);
    }

    /// <summary>
    /// The text's six vertices come out with red 255 above y 0 and red 0 at or below it, so the
    /// colour follows vertex height.
    /// </summary>
    [Fact]
    public void Gradient_TintsTheVerticesFromBottomToTop()
    {
        Text text = Make("Title", null, typeof(Text), typeof(Gradient)).GetComponent<Text>();
        Engine.Frame(0.1f);

        text.SetVerticesDirty();

        Assert.Equal(6, text.mesh.Count);
        Assert.All(text.mesh, v => Assert.Equal(v.position.y > 0 ? 255 : 0, v.color.r));
    }

    /// <summary>
    /// The 54 vertices are eight shifted 6-vertex copies followed by the 6 original ones. The
    /// copies are black at alpha 64, half the text's alpha of 128, while the text stays white. Each
    /// copy has its own nonzero shift of at most 1 on each axis.
    /// </summary>
    [Fact]
    public void NicerOutline_AddsEightShiftedCopiesInTheEffectColour()
    {
        Text text = Make("Title", null, typeof(Text), typeof(NicerOutline)).GetComponent<Text>();
        text.color = new Color(1, 1, 1, 0.5f);
        Engine.Frame(0.1f);

        text.SetVerticesDirty();

        Assert.Equal(54, text.mesh.Count);
        Assert.All(text.mesh.Take(48), v => Assert.Equal(new Color32(0, 0, 0, 64), v.color));
        Assert.All(text.mesh.Skip(48), v => Assert.Equal(new Color32(255, 255, 255, 128), v.color));
        var shifts = Enumerable.Range(0, 8).Select(i => text.mesh[i * 6].position - text.mesh[48].position).ToList();
        Assert.Equal(8, shifts.Distinct().Count());
        Assert.All(shifts, s => Assert.True(s.x * s.x <= 1 && s.y * s.y <= 1 && s.sqrMagnitude > 0));

        // Under best fit the shift scales with the font size used.
        text.resizeTextForBestFit = true;
        text.resizeTextMaxSize = 21;
        text.cachedTextGenerator.fontSizeUsedForBestFit = 10;
        text.SetVerticesDirty();
        Assert.Equal(new Vector3(0.5f, -0.5f, 0), text.mesh[0].position - text.mesh[48].position);
    }

    /// <summary>
    /// Get indexes the array by position, so Get(1) returns the second entry: ID 7 for items and ID
    /// 2 for talents. GetByID searches by ID and returns null when nothing matches, such as 6 among
    /// items 5 and 7.
    /// </summary>
    [Fact]
    public void UIDatabases_GetByPositionAndByID()
    {
        UIItemDatabase items = ScriptableObject.CreateInstance<UIItemDatabase>();
        items.items = new[] { new UIItemInfo { ID = 5 }, new UIItemInfo { ID = 7 } };
        UISpellDatabase spells = ScriptableObject.CreateInstance<UISpellDatabase>();
        spells.spells = new[] { new UISpellInfo { ID = 3 } };
        UITalentDatabase talents = ScriptableObject.CreateInstance<UITalentDatabase>();
        talents.talents = new[] { new UITalentInfo { ID = 1 }, new UITalentInfo { ID = 2 } };

        Assert.Equal(7, items.Get(1).ID);
        Assert.Same(items.items[0], items.GetByID(5));
        Assert.Null(items.GetByID(6));
        Assert.Same(spells.spells[0], spells.GetByID(3));
        Assert.Null(spells.GetByID(1));
        Assert.Equal(2, talents.Get(1).ID);
        Assert.Same(talents.talents[0], talents.GetByID(1));
        Assert.Null(talents.GetByID(3));
    }
}
