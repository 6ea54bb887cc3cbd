using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The settings panel's buttons, the spawn points and the level changer, on the engine stand-in alone.
public class SettingsTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Engine.Reset runs before every test.
    /// </summary>
    public SettingsTests()
    {
        Engine.Reset();
    }

    static GameObject Make(string name, Transform parent = null, params System.Type[] components) => MainScene.Make(name, parent, components);

    // A button with its label, and the switcher script on it, started by a frame.
    static T StartButton<T>(System.Action<T> setup = null) where T : MonoBehaviour
    {
        GameObject button = Make("Button", null, typeof(Button));
        Make("Label", button.transform, typeof(Text));
        T script = button.AddComponent<T>();
        setup?.Invoke(script);
        Engine.Frame(0.1f);
        return script;
    }

    /// <summary>
    /// Reads the label from the first Text under the button, which is the Label child made in
    /// StartButton.
    /// </summary>
    static string Click(Component button)
    {
        button.GetComponent<Button>().onClick.Invoke();
        return button.GetComponentInChildren<Text>().text;
    }

    [Fact]
    public void FogButton_TogglesFogWithItsLabel()
    {
        // Fog is turned on first, so finding it off after the frame shows that the script set fog
        // itself.
        RenderSettings.fog = true;
        FogSwitcher fog = StartButton<FogSwitcher>();
        Assert.False(RenderSettings.fog);
        Assert.Equal("Fog: OFF", fog.GetComponentInChildren<Text>().text);

        Assert.Equal("Fog: ON", Click(fog));
        Assert.True(RenderSettings.fog);
    }

    [Fact]
    public void DetailButton_StepsTheDensityAndZeroHidesTreesAndFoliage()
    {
        Terrain terrain = Make("Terrain", null, typeof(Terrain)).GetComponent<Terrain>();
        // Index 1 starts at 0.5 density with the "50%" label. One click steps to index 0, whose
        // density of 0 hides trees and foliage while detailObjectDensity stays at 0.5. A second
        // click goes back to index 1 and shows them again.
        DetailSwitcher details = StartButton<DetailSwitcher>(s =>
        {
            s.detailDensity = new[] { 0f, 0.5f };
            s.detailDesnityLabels = new[] { "Off", "50%" };
            s.index = 1;
        });
        Assert.Equal(0.5f, terrain.detailObjectDensity);
        Assert.Equal("Details: 50%", details.GetComponentInChildren<Text>().text);

        Assert.Equal("Details: Off", Click(details));
        Assert.False(terrain.drawTreesAndFoliage);
        Assert.Equal(0.5f, terrain.detailObjectDensity);
        Click(details);
        Assert.True(terrain.drawTreesAndFoliage);
    }

    [Fact]
    public void DistanceButton_StepsTheDetailDistanceAndWraps()
    {
        Terrain terrain = Make("Terrain", null, typeof(Terrain)).GetComponent<Terrain>();
        // Index 3 starts at 200 m, and one click gives 30 m, which the test name calls a wrap.
        DetailDistanceSwitcher distance = StartButton<DetailDistanceSwitcher>(s => s.index = 3);
        Assert.Equal(200f, terrain.detailObjectDistance);
        Assert.Equal("Dst: 200m", distance.GetComponentInChildren<Text>().text);

        Assert.Equal("Dst: 30m", Click(distance));
        Assert.Equal(30f, terrain.detailObjectDistance);
    }

    [Fact]
    public void QualityButton_StepsTheQualityLevelAndNamesIt()
    {
        // The index picks from qualityLevels: index 1 gives level 2, and the label is
        // QualitySettings.names at that level, not at the index.
        QualityChangeButton quality = StartButton<QualityChangeButton>(s =>
        {
            s.qualityLevels = new[] { 0, 2 };
            s.startingQualityIndex = 1;
        });
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(QualitySettings.names[2], quality.GetComponentInChildren<Text>().text);

        Assert.Equal(QualitySettings.names[0], Click(quality));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void TimeOfDayButton_StepsTheSkysHourAndWraps()
    {
        TOD_Sky sky = Make("Sky", null, typeof(TOD_Sky)).GetComponent<TOD_Sky>();
        // startingTime 3 gives hour 20 and "dusk". One click gives "night" at hour 0.
        TimeSwitcherButton time = StartButton<TimeSwitcherButton>(s =>
        {
            s.sky = sky;
            s.startingTime = 3;
        });
        Assert.Equal(20f, sky.Cycle.Hour);
        Assert.Equal("dusk", time.GetComponentInChildren<Text>().text);

        Assert.Equal("night", Click(time));
        Assert.Equal(0f, sky.Cycle.Hour);
    }

    [Fact]
    public void RespawnButton_MovesThePlayerAboveTheNextPointAndNamesIt()
    {
        GameObject player = Make("Player");
        // The player is given the Player tag but is never passed to the script.
        player.tag = "Player";
        Transform[] points = Enumerable.Range(0, 3).Select(i => Make("Point " + i).transform).ToArray();
        points[1].position = new Vector3(5, 0, 0);
        // Euler(0, 90, 0) turns +z onto +x, so the player placed one unit above (5, 0, 0) faces
        // (1, 0, 0).
        points[1].rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        RespawnButton respawn = StartButton<RespawnButton>(s => s.points = points);
        Assert.Equal(new Vector3(5, 1, 0), player.transform.position);
        Assert.Equal(new Vector3(1, 0, 0), player.transform.forward);
        Assert.Equal("Point 1", respawn.GetComponentInChildren<Text>().text);

        Assert.Equal("Point 2", Click(respawn));
        // Point 0 sits at the origin, so one unit above it is Vector3.up.
        Assert.Equal("Point 0", Click(respawn));
        Assert.Equal(Vector3.up, player.transform.position);
    }

    [Fact]
    public void SpawnPoints_EachCallUsesTheNextPointInTurn()
    {
        SpawnPoints spawn = Make("Spawn", null, typeof(SpawnPoints)).GetComponent<SpawnPoints>();
        spawn.player = Make("Player");
        spawn.points = new[] { Make("A").transform, Make("B").transform };
        spawn.points[1].position = new Vector3(0, 0, 9);

        // Select is lazy, so RespawnPlayer runs only when Assert.Equal enumerates visited, once
        // per element. The points go A, B, then A again, giving z values 0, 9, 0.
        var visited = Enumerable.Range(0, 3).Select(i =>
        {
            spawn.RespawnPlayer();
            return spawn.player.transform.position.z;
        });

        Assert.Equal(new[] { 0f, 9f, 0f }, visited);
    }

    [Fact]
    public void LevelChanger_LoadsTheSceneOfThatBuildIndex()
    {
        Engine.AddScene("Menu");
        Engine.AddScene("Forest", () => Make("Forest floor"));
        GameObject menuObject = Make("Menu object");
        LevelChanger changer = Make("Changer", null, typeof(LevelChanger)).GetComponent<LevelChanger>();
        Engine.Frame(0.1f);

        changer.OnLoadLevel(1);
        // The extra frame lets the requested load take place before the checks.
        Engine.Frame(0.1f);

        Assert.Equal("Forest", SceneManager.GetActiveScene().name);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // The implicit bool is false for a destroyed object, so this checks that the menu object
        // is gone.
        Assert.False(menuObject);
        // The floor is found through its Transform because the stub's FindObjectsOfType searches
        // components only.
        Assert.NotNull(Object.FindObjectsOfType<Transform>().SingleOrDefault(t => t.name == "Forest floor"));
    }
}
