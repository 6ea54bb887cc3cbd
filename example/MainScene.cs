// The host's part for the game's main scene: it builds in code what the scene file would hold, and
// registers the build's scenes and story 1's quest prefabs.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static handles to the parts that Build creates, so the host and Touch can reach them; they are
/// null until Build has run, and each later call points them at the newest set.
/// </summary>
public static class MainScene
{
    public static GameController gameController;
    public static Player player;
    public static QuestScheduler questScheduler;
    public static QuestController questController;
    public static StoryController storyController;

    /// <summary>
    /// Adds Game, CutSceneDirector and CutScene in that order, so their build indices are 0, 1 and
    /// 2. Only Game gets a builder, so loading either of the other two destroys the root objects
    /// and builds nothing. It then registers story 1's quest prefabs.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Game", Build);
        Engine.AddScene("CutSceneDirector");
        Engine.AddScene("CutScene");
        // Each call registers under Stories/1/Quest_n; for example, AddQuest(1, 2, ...) gives an
        // object named Quest_2 at Stories/1/Quest_2.
        AddQuest(1, 1, "Meet your family, young CharacterName", "Find your mother by the old oak.");
        AddQuest(1, 2, "Drink at the river", "Follow the path down to the river.");
        AddQuest(1, 3, "Find the Wizard", "The Wizard waits at the stone circle.");
    }

    /// <summary>
    /// Builds a quest on a trigger box and hands it to Engine.AddAsset, which takes its object out
    /// of the scene so it gets no messages and serves only through Resources. The returned
    /// component is that asset, not a live quest.
    /// </summary>
    public static RunTimeQuest AddQuest(int story, int number, string title, string description)
    {
        RunTimeQuest quest = Make("Quest_" + number, null, typeof(BoxCollider), typeof(RunTimeQuest)).GetComponent<RunTimeQuest>();
        // A trigger, so a player contact arrives as OnTriggerEnter, which is the message Touch
        // sends.
        quest.GetComponent<BoxCollider>().isTrigger = true;
        quest.questTitle = title;
        quest.questDescription = description;
        // An empty array rather than null: the quest has no parts.
        quest.miniQuests = new MiniQuest[0];
        Engine.AddAsset("Stories/" + story + "/Quest_" + number, quest);
        return quest;
    }

    /// <summary>The player walks into the target, as the physics engine would report it.</summary>
    public static void Touch(Component target)
    {
        // Passes the player's collider to the target object's OnTriggerEnter; player is null until
        // Build runs, so calling Touch before Build throws.
        target.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<BoxCollider>());
    }

    /// <summary>
    /// A null parent leaves the new object at the root.
    /// </summary>
    public static GameObject Make(string name, Transform parent, params System.Type[] components)
    {
        var made = new GameObject(name, components);
        made.transform.SetParent(parent);
        return made;
    }

    /// <summary>
    /// An inactive label starts hidden until UIController.ShowText sets its text and turns it on.
    /// </summary>
    static Text Label(string name, Transform parent, bool active = true)
    {
        GameObject label = Make(name, parent, typeof(RectTransform), typeof(Text));
        label.SetActive(active);
        return label.GetComponent<Text>();
    }

    /// <summary>
    /// Builds the Game scene in code; Engine.LoadScene calls it when Game loads, and a host may
    /// also call it directly.
    /// </summary>
    public static void Build()
    {
        // The Rigidbody serves StopJoystickMovement, the BoxCollider is what Touch passes, and the
        // AudioSource plays Howl.
        GameObject playerObject = Make("Player", null, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(Player));
        // MiniQuest completes only on contacts from an object with this tag.
        playerObject.tag = "Player";
        player = playerObject.GetComponent<Player>();
        player.howlSource = playerObject.GetComponent<AudioSource>();
        player.howlClip = new AudioClip { name = "Howl" };
        // Home is an empty root object; MovePlayerToHomePosition copies its position and rotation.
        player.homePosition = Make("Home", null).transform;

        GameObject cameraObject = Make("Main Camera", null, typeof(Camera), typeof(KTCamera), typeof(SWS.splineMove), typeof(CameraLookAt));
        // Camera.main finds only an enabled camera with this tag.
        cameraObject.tag = "MainCamera";
        cameraObject.GetComponent<KTCamera>().target = playerObject.transform;
        SWS.PathManager path = Make("Camera Path", null, typeof(SWS.PathManager)).GetComponent<SWS.PathManager>();
        path.waypoints = new[] { Make("Waypoint 1", path.transform).transform, Make("Waypoint 2", path.transform).transform };
        path.waypoints[1].position = new Vector3(0, 20, -40);
        path.enabled = false;
        cameraObject.GetComponent<SWS.splineMove>().pathContainer = path;
        CameraLookAt lookAt = cameraObject.GetComponent<CameraLookAt>();
        lookAt.target = playerObject.transform;
        // Disabled, so KTCamera places the camera but nothing turns it toward the player until
        // this is enabled.
        lookAt.enabled = false;

        Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
        GameObject gameUI = Make("Game UI", canvas, typeof(RectTransform));
        // One hub object carries the controller and its helpers, and its single AudioSource
        // becomes SoundManager's.
        GameObject hub = Make("GameController", null, typeof(AudioSource), typeof(GameController), typeof(SoundManager), typeof(UIController),
            typeof(FadeInFadeOut), typeof(FamilyController), typeof(AmbushController), typeof(TutorialController));
        gameController = hub.GetComponent<GameController>();

        UIController ui = gameController.uiController = hub.GetComponent<UIController>();
        ui.gameUI = gameUI;
        ui.questTitleText = Label("Quest Title", gameUI.transform);
        ui.instructionsText = Label("Instructions", gameUI.transform);
        ui.instructionsText.text = "Walk into the glowing marker to complete a quest.";
        ui.scoreText = Label("Score", gameUI.transform);
        // These three hang under the canvas, not gameUI, so they can still show after
        // DisableGameUI hides gameUI.
        ui.notificationText = Label("Notification", canvas, false);
        ui.tipText = Label("Tip", canvas, false);
        ui.taskText = Label("Task Text", canvas, false);

        SoundManager sound = gameController.soundManager = hub.GetComponent<SoundManager>();
        sound.audioSource = hub.GetComponent<AudioSource>();
        sound.buttonClickClip = new AudioClip { name = "Click" };
        sound.questClip = new AudioClip { name = "Quest" };
        sound.newQuestClip = new AudioClip { name = "New Quest" };
        sound.storyPartCompleteClip = new AudioClip { name = "Part Complete" };

        gameController.player = player;
        FadeInFadeOut fade = gameController.fadeInfadeOut = hub.GetComponent<FadeInFadeOut>();
        fade.fadeImage = Make("Fade", canvas, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        // Fully transparent black; FadeIn raises only the alpha, toward 1.
        fade.fadeImage.color = new Color(0, 0, 0, 0);
        fade.fadeImage.gameObject.SetActive(false);
        gameController.familyController = hub.GetComponent<FamilyController>();
        gameController.familyController.cub = Make("Cub", null);
        // Hidden until FamilyController.CubBorned shows it.
        gameController.familyController.cub.SetActive(false);
        gameController.amubshController = hub.GetComponent<AmbushController>();
        gameController.amubshController.enemies = new[] { Make("Ambusher", null) };
        // Hidden until AmbushController's delayed StartAmbush shows it.
        gameController.amubshController.enemies[0].SetActive(false);
        gameController.tutorialController = hub.GetComponent<TutorialController>();
        // TutorialController.CheckForTutorial finds a panel by its object name, so this name is
        // the tutorial's key.
        GameObject tutorial = Make("Quest Log", canvas, typeof(RectTransform));
        tutorial.SetActive(false);
        gameController.tutorialController.tutorialPanels = new[] { tutorial };

        GameObject storyPanel = Make("Story", canvas, typeof(RectTransform));
        storyController = storyPanel.AddComponent<StoryController>();
        storyController.titleText = Label("Part", storyPanel.transform);
        storyController.lowerTitleText = Label("Story Title", storyPanel.transform);
        storyController.bodyText = Label("Story Body", storyPanel.transform);

        QuestSlot slot = Make("Quest Slot", null, typeof(RectTransform), typeof(Button), typeof(QuestSlot)).GetComponent<QuestSlot>();
        slot.questTitle = Label("Slot Title", slot.transform);
        slot.questToggle = Make("Slot Done", slot.transform, typeof(Toggle)).GetComponent<Toggle>();
        // Once registered, the slot leaves the scene and is reached at UI/QuestSlot or through
        // slotPrefab.
        Engine.AddAsset("UI/QuestSlot", slot);

        // The quest log opens on the player's request; its tutorial is named after it.
        GameObject questLog = Make("Quest Log", canvas, typeof(RectTransform), typeof(TutorialCheck));
        questLog.SetActive(false);
        questLog.GetComponent<TutorialCheck>().shouldPauseGame = true;
        questController = questLog.AddComponent<QuestController>();
        questController.storyController = storyController;
        questController.headerText = Label("Log Header", questLog.transform);
        questController.questTitleText = Label("Log Quest Title", questLog.transform);
        questController.questDetailText = Label("Log Quest Details", questLog.transform);
        questController.slotsParent = (RectTransform)Make("Slots", questLog.transform, typeof(RectTransform)).transform;
        questController.slotPrefab = slot;
        questController.ambushEnableStoryNumber = 3;
        questController.ambushEnableQuestIndex = 1;

        questScheduler = Make("QuestScheduler", null, typeof(QuestScheduler)).GetComponent<QuestScheduler>();
        questScheduler.questController = questController;
        // No scene quests are placed.
        questScheduler.sceneQuests = new SceneQuest[0];
    }
}
