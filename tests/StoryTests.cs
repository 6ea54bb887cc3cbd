/*
 * Drives the main scene through its story flow frame by frame. It checks quest progress, chapter
 * endings, mini quests, the quest log, intro text, timed messages, the tutorial, tasks, the rescue
 * and page tabs. A test may first move the saved story number forward with StartAtStory, then
 * build the scene, then step frames with Engine.Frame so that start-up and timed behaviour can
 * run. Results are read back from the UI controller's texts, the sound manager's last clip,
 * PlayerPrefs and the progress saved through Controller. All tests share static engine state, so
 * parallel test runs are turned off for the whole assembly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The story, the quests, the tasks and the rescue, in the main scene as the example builds it.
public class StoryTests
{
    /// <summary>
    /// Read through the game controller on every access, so it always refers to the scene built in
    /// the current test.
    /// </summary>
    UIController ui => MainScene.gameController.uiController;
    /// <summary>
    /// The clip the audio source played last, which tests compare by reference with the sound
    /// manager's clips to tell which sound a step triggered.
    /// </summary>
    AudioClip lastSound => MainScene.gameController.soundManager.audioSource.lastPlayed;

    /// <summary>
    /// xUnit creates a new instance for each test, so this reset and registration run before every
    /// test and no scene, save or asset state carries over from the one before.
    /// </summary>
    public StoryTests()
    {
        Engine.Reset();
        MainScene.Register();
    }

    /// <summary>
    /// Steps the engine count times at deltaTime each, so Frames(25) at the default covers 2.5
    /// seconds of game time, enough to wait out delays and timed coroutines.
    /// </summary>
    static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(deltaTime);
    }

    /// <summary>
    /// Resets saved progress with Init, then calls UpdateStoryNumber storyNumber - 1 times, so
    /// StartAtStory(4) advances three times and StartAtStory(1) advances none.
    /// </summary>
    static void StartAtStory(int storyNumber)
    {
        Controller.Init();
        for (int i = 1; i < storyNumber; i++)
            Controller.UpdateStoryNumber();
    }

    static GameObject Make(string name, Transform parent = null, params System.Type[] components) => MainScene.Make(name, parent, components);

    /// <summary>
    /// On the default story 1, touching the first quest saves index 0 as complete, destroys the
    /// quest's object and spawns the next quest with the "Quest &lt;n&gt;: &lt;title&gt;" heading.
    /// The completion sound plays first, and 25 frames (2.5 s) later the new quest sound has played
    /// and the notification is hidden.
    /// </summary>
    [Fact]
    public void StoryRun_QuestTouchedIsSavedAndTheNextSetUpWithItsTitleAndSound()
    {
        MainScene.Build();
        Engine.Frame(0.1f);
        RunTimeQuest quest = Object.FindObjectOfType<RunTimeQuest>();
        Assert.Equal("Quest 1: Meet your family, young Horse", ui.questTitleText.text);

        // Touch stands for the player reaching the quest, and one more frame lets the completion
        // and the spawn of the next quest run.
        MainScene.Touch(quest);
        Engine.Frame(0.1f);

        // The quest index is zero-based, so quest 1 of story 1 is index 0.
        Assert.True(Controller.IsQuestComplete(1, 0));
        // A destroyed Unity object converts to false, so this asserts that the touched quest was
        // destroyed.
        Assert.False(quest);
        Assert.Equal("Drink at the river", Object.FindObjectOfType<RunTimeQuest>().questTitle);
        Assert.Equal("Quest 2: Drink at the river", ui.questTitleText.text);
        Assert.Equal("Quest Complete!", ui.notificationText.text);
        Assert.Same(MainScene.gameController.soundManager.questClip, lastSound);
        Frames(25);
        Assert.Same(MainScene.gameController.soundManager.newQuestClip, lastSound);
        Assert.False(ui.notificationText.gameObject.activeSelf);
    }

    /// <summary>
    /// In each row the last quest of the part is touched. The story number advances, the part
    /// complete tip shows, the game UI hides and the camera switches from KTCamera to CameraLookAt.
    /// After 15 frames (1.5 s) the named scene is active and the old camera is destroyed.
    /// RandomBosses is 1 only when story 10 ends, and the cut-scene story number is checked
    /// whenever the next scene is not Game.
    /// </summary>
    [Theory]
    [InlineData(1, "CutSceneDirector")]
    [InlineData(6, "Game")]
    [InlineData(10, "CutScene")]
    public void StoryRun_LastQuestEndsTheChapterAndLoadsItsScene(int storyNumber, string scene)
    {
        StartAtStory(storyNumber);
        // Story 1 uses its built-in quests, and completing indices 0 and 1 leaves only the last
        // one to spawn. Other stories get a single added quest, which is therefore the last.
        if (storyNumber == 1)
        {
            Controller.CompleteQuest(1, 0);
            Controller.CompleteQuest(1, 1);
        }
        else
            MainScene.AddQuest(storyNumber, 1, "Last quest", "");
        MainScene.Build();
        Engine.Frame(0.1f);
        // Captured before the touch so that this same camera can be checked after the scene load,
        // when it is expected to be gone.
        Camera camera = Camera.main;

        MainScene.Touch(Object.FindObjectOfType<RunTimeQuest>());
        Engine.Frame(0.1f);

        Assert.Equal(storyNumber + 1, Controller.GetStoryNumber());
        Assert.Equal("Part " + storyNumber + " Complete!", ui.tipText.text);
        Assert.False(ui.gameUI.activeSelf);
        Assert.False(camera.GetComponent<KTCamera>().enabled);
        Assert.True(camera.GetComponent<CameraLookAt>().enabled);
        Assert.True(camera.transform.position.y > 0);
        Assert.Same(MainScene.gameController.soundManager.storyPartCompleteClip, lastSound);
        // Holds both ways: the flag is 1 after story 10 and not 1 after any other story.
        Assert.Equal(storyNumber == 10, PlayerPrefs.GetInt("RandomBosses") == 1);
        Frames(15);
        Assert.False(camera);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        if (scene != "Game")
            Assert.Equal(storyNumber + 1, Controller.cutSceneStoryNumber);
    }

    /// <summary>
    /// Registers a quest object under Stories/&lt;story&gt;/Quest_&lt;number&gt; that carries only
    /// Quest and no RunTimeQuest, which is the prefab-less case the next test exercises.
    /// </summary>
    static Quest QuestData(int story, int number)
    {
        Quest data = Make("Quest_" + number, null, typeof(Quest)).GetComponent<Quest>();
        data.questTitle = "Quest " + number;
        data.questDescription = "";
        Engine.AddAsset("Stories/" + story + "/Quest_" + number, data);
        return data;
    }

    /// <summary>
    /// Story 2 has quests 1 to 3 as data only and quest 4 as a runtime quest. Quest 1 has no scene
    /// quest, so it is saved as done at start-up. Quest 2 is matched by the scene quest with
    /// externalQuestIndex 1, which is enabled and shown in the title. Touching that scene quest
    /// completes index 1 and also index 2, which has no scene quest either, so quest 4 comes up
    /// next.
    /// </summary>
    [Fact]
    public void StoryRun_QuestWithoutPrefabTakesItsSceneQuestOrCountsAsDone()
    {
        StartAtStory(2);
        QuestData(2, 1);
        QuestData(2, 2);
        QuestData(2, 3);
        MainScene.AddQuest(2, 4, "Fourth", "");
        MainScene.Build();
        // The empty arrays, marker and icon are filled in so the scene quest needs nothing else
        // from the scene when it starts.
        SceneQuest sceneQuest = Make("Scene quest", null, typeof(BoxCollider), typeof(SceneQuest)).GetComponent<SceneQuest>();
        sceneQuest.externalStoryNumber = 2;
        sceneQuest.externalQuestIndex = 1;
        sceneQuest.miniQuests = new MiniQuest[0];
        sceneQuest.indicatorsTransforms = new Transform[0];
        sceneQuest.miniMapGraphicPrefab = Make("Marker");
        sceneQuest.miniMapIcon = new Sprite();
        // Set before the first frame, so start-up sees this scene quest as the only one.
        MainScene.questScheduler.sceneQuests = new[] { sceneQuest };
        Engine.Frame(0.1f);

        Assert.True(Controller.IsQuestComplete(2, 0));
        Assert.True(sceneQuest.enabled);
        // The heading format is "Quest <number>: <title>", and QuestData titled this quest "Quest
        // 2", hence the repetition.
        Assert.Equal("Quest 2: Quest 2", ui.questTitleText.text);
        // A 0.3 s frame gives the minimap item time to take the marker prefab.
        Engine.Frame(0.3f);
        Assert.Same(sceneQuest.miniMapGraphicPrefab, sceneQuest.GetComponent<bl_MiniMapItem>().GraphicPrefab);
        MainScene.Touch(sceneQuest);
        Engine.Frame(0.1f);
        Assert.True(Controller.IsQuestComplete(2, 1));
        Assert.True(Controller.IsQuestComplete(2, 2));
        Assert.False(sceneQuest);
        Assert.Equal("Quest 4: Fourth", ui.questTitleText.text);
    }

    /// <summary>
    /// Reaching story 4 shows the cub and saves it as born. The ambush is pointed at story 4, index
    /// 0, so completing that quest schedules the first ambusher. The ambusher is still inactive one
    /// frame later and active after 55 more frames (5.5 s).
    /// </summary>
    [Fact]
    public void StoryRun_StoryFourGivesTheCubAndTheAmbushQuestSchedulesTheAmbush()
    {
        StartAtStory(4);
        MainScene.AddQuest(4, 1, "Hunt", "");
        MainScene.AddQuest(4, 2, "Drink", "");
        MainScene.Build();
        MainScene.questController.ambushEnableStoryNumber = 4;
        MainScene.questController.ambushEnableQuestIndex = 0;
        Engine.Frame(0.1f);
        Assert.True(MainScene.gameController.familyController.cub.activeSelf);
        Assert.True(Controller.IsCubBorned());

        MainScene.Touch(Object.FindObjectOfType<RunTimeQuest>());
        Engine.Frame(0.1f);
        GameObject ambusher = MainScene.gameController.amubshController.enemies[0];
        Assert.False(ambusher.activeSelf);
        Frames(55);
        Assert.True(ambusher.activeSelf);
    }

    // A quest of three mini quests, the first of which has two sub mini quests.
    RunTimeQuest MiniQuestStory(bool single)
    {
        StartAtStory(2);
        RunTimeQuest prefab = Make("Quest_1", null, typeof(RunTimeQuest)).GetComponent<RunTimeQuest>();
        prefab.questTitle = "Gather";
        prefab.questDescription = "";
        prefab.type = QuestType.kAction;
        // With single set, the quest ends on the first mini quest completed and the remaining mini
        // quest objects are destroyed.
        prefab.singleMiniQuestComplete = single;
        prefab.destroyRemainingQuestItems = single;
        // Three mini quests under the prefab, each with a BoxCollider so it can be touched.
        prefab.miniQuests = Enumerable.Range(0, 3).Select(i => Make("Mini " + i, prefab.transform, typeof(BoxCollider), typeof(MiniQuest)).GetComponent<MiniQuest>()).ToArray();
        // The counter makes mini quest 0 complete only after both of its sub mini quest children
        // have reported.
        prefab.miniQuests[0].gameObject.AddComponent<SubMiniQuestCounter>();
        Make("Sub 1", prefab.miniQuests[0].transform, typeof(SubMiniQuest));
        Make("Sub 2", prefab.miniQuests[0].transform, typeof(SubMiniQuest));
        // Registered as the first quest of story 2, so the scene spawns an instance of it after
        // Build, and the instance is the object returned.
        Engine.AddAsset("Stories/2/Quest_1", prefab);
        MainScene.Build();
        Engine.Frame(0.1f);
        Engine.Frame(0.1f);
        return Object.FindObjectOfType<RunTimeQuest>();
    }

    /// <summary>
    /// Mini quests 2 and 1 complete through direct calls, and touching mini quest 1 alone does not
    /// finish it. on1LessMiniQuestComplete fires exactly once, when one mini quest is left. Mini
    /// quest 0 completes only after both distinct subs report. After that the quest is destroyed
    /// and saved as complete.
    /// </summary>
    [Fact]
    public void MiniQuests_AllReportingCompleteTheQuestWithOneShortRaisedBefore()
    {
        RunTimeQuest quest = MiniQuestStory(false);
        MiniQuest[] minis = quest.miniQuests;
        int oneLess = 0;
        quest.on1LessMiniQuestComplete += () => oneLess++;

        minis[2].CompleteMiniQuest();
        MainScene.Touch(minis[1]);
        Engine.Frame(0.1f);
        // Touch does not complete a mini quest; only CompleteMiniQuest does, and completion
        // destroys its object.
        Assert.True(minis[1]);
        minis[1].CompleteMiniQuest();
        Engine.Frame(0.1f);
        Assert.Equal(1, oneLess);
        Assert.True(quest);

        SubMiniQuest[] subs = minis[0].GetComponentsInChildren<SubMiniQuest>();
        subs[0].CompleteSubMiniQuest();
        // A second report from the same sub is not counted as the other sub.
        subs[0].CompleteSubMiniQuest();
        Assert.True(minis[0]);
        subs[1].CompleteSubMiniQuest();
        Engine.Frame(0.1f);
        Assert.False(minis[0]);
        Assert.False(quest);
        Assert.True(Controller.IsQuestComplete(2, 0));
    }

    /// <summary>
    /// Completing mini quest 1 alone finishes the quest because singleMiniQuestComplete is set, and
    /// destroyRemainingQuestItems removes mini quest 2 with it.
    /// </summary>
    [Fact]
    public void MiniQuests_SingleCompleteEndsTheQuestOnTheFirstAndRemovesTheRest()
    {
        RunTimeQuest quest = MiniQuestStory(true);
        GameObject rest = quest.miniQuests[2].gameObject;

        quest.miniQuests[1].CompleteMiniQuest();
        Engine.Frame(0.1f);

        Assert.True(Controller.IsQuestComplete(2, 0));
        Assert.False(quest);
        Assert.False(rest);
    }

    /// <summary>
    /// With quest 0 of story 1 complete, opening the quest log lists three slots with only the
    /// first toggle on, and shows the part header and the first title. Clicking slot 2 shows that
    /// quest's title and detail and plays the click sound. Closing the log leaves no slot children,
    /// so the slots exist only while the log is open.
    /// </summary>
    [Fact]
    public void QuestLog_ShowsASlotAQuestAndTheClickedQuestsDetails()
    {
        Controller.Init();
        Controller.CompleteQuest(1, 0);
        MainScene.Build();
        Engine.Frame(0.1f);
        QuestController log = MainScene.questController;

        log.gameObject.SetActive(true);
        Engine.Frame(0.1f);

        QuestSlot[] slots = log.slotsParent.GetComponentsInChildren<QuestSlot>();
        Assert.Equal(new[] { true, false, false }, slots.Select(s => s.questToggle.isOn));
        Assert.Equal("Meet your family, young Horse", slots[0].questTitle.text);
        Assert.Equal("Welcome to Trotenglade", log.headerText.text);
        Assert.Equal("Meet your family, young Horse", log.questTitleText.text);
        slots[2].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Find the Wizard", log.questTitleText.text);
        Assert.Equal("The Wizard waits at the stone circle.", log.questDetailText.text);
        Assert.Same(MainScene.gameController.soundManager.buttonClickClip, lastSound);

        log.gameObject.SetActive(false);
        Engine.Frame(0.1f);
        Assert.Equal(0, log.slotsParent.childCount);
    }

    /// <summary>
    /// The part 1 intro shows "Part: 1", the part title and a body that begins with the greeting.
    /// </summary>
    [Fact]
    public void StoryIntro_ShowsThePartItsTitleAndBody()
    {
        StartAtStory(1);
        MainScene.Build();
        Engine.Frame(0.1f);

        Assert.Equal("Part: 1", MainScene.storyController.titleText.text);
        Assert.Equal("Welcome to Trotenglade", MainScene.storyController.lowerTitleText.text);
        Assert.StartsWith("Hello young Horse, welcome", MainScene.storyController.bodyText.text);
    }

    /// <summary>
    /// The message has a 1 s delay and lasts 2 s. After 5 frames (0.5 s) it is not shown, after 13
    /// (1.3 s) it is shown, and after 34 (3.4 s) it is hidden. Turning the object off and on again
    /// does not show it a second time.
    /// </summary>
    [Fact]
    public void QuestMessage_ShowsAfterItsDelayForItsDurationOncePerObject()
    {
        MainScene.Build();
        QuestMessage message = Make("Message", null, typeof(QuestMessage)).GetComponent<QuestMessage>();
        message.message = "Find water";
        message.showDelay = 1f;
        message.messageDuration = 2f;
        Frames(5);
        Assert.NotEqual("Find water", ui.notificationText.text);

        Frames(8);
        Assert.Equal("Find water", ui.notificationText.text);
        Assert.True(ui.notificationText.gameObject.activeSelf);
        Frames(21);
        Assert.False(ui.notificationText.gameObject.activeSelf);

        message.gameObject.SetActive(false);
        message.gameObject.SetActive(true);
        Frames(15);
        Assert.False(ui.notificationText.gameObject.activeSelf);
    }

    /// <summary>
    /// Opening the quest log the first time shows tutorial panel 0 and sets timeScale to 0. After
    /// CloseTutorial and reopening the log, the panel stays hidden and timeScale is back at 1.
    /// </summary>
    [Fact]
    public void Tutorial_OpeningTheQuestLogShowsItsTutorialOncePausingTheGame()
    {
        MainScene.Build();
        Engine.Frame(0.1f);
        GameObject panel = MainScene.gameController.tutorialController.tutorialPanels[0];

        MainScene.questController.gameObject.SetActive(true);
        Engine.Frame(0.1f);
        Assert.True(panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        MainScene.gameController.tutorialController.CloseTutorial();
        MainScene.questController.gameObject.SetActive(false);
        MainScene.questController.gameObject.SetActive(true);
        Assert.False(panel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Every task made here uses task number 7 with two mini tasks. miniTaskNumber -1 is used for a
    /// whole task and 1 or 2 for a piece. trigger selects whether a touch is counted or, for a
    /// solid collider, only an OnCollisionEnter with the player.
    /// </summary>
    Task MakeTask(string name, int miniTaskNumber, bool trigger)
    {
        GameObject made = Make(name, null, typeof(BoxCollider), typeof(bl_MiniMapItem), typeof(Task));
        made.GetComponent<BoxCollider>().isTrigger = trigger;
        Task task = made.GetComponent<Task>();
        task.taskNumber = 7;
        task.miniTaskNumber = miniTaskNumber;
        task.maxMiniTasks = 2;
        task.taskText = "You found the herbs";
        task.hideGameObjectOnCompletion = true;
        task.particleEffect = Make("Sparkles", made.transform);
        return task;
    }

    /// <summary>
    /// Touching the single task saves task 7, shows its text, sets currency and the score text to
    /// 1000, and disables the task and its collider. A new object with the same task number then
    /// starts hidden, with its particle effect off and its minimap item removed, because task 7 is
    /// already saved.
    /// </summary>
    [Fact]
    public void Tasks_ASingleTaskGivesItsRewardAndIsRestoredWhenTheSceneStartsAgain()
    {
        MainScene.Build();
        Task task = MakeTask("Herbs", -1, true);
        Engine.Frame(0.1f);

        MainScene.Touch(task);
        Engine.Frame(0.1f);

        Assert.True(Controller.IsTaskCompleted(7));
        Assert.Equal("You found the herbs", ui.taskText.text);
        Assert.Equal("1000", ui.scoreText.text);
        Assert.Equal(1000, PlayerPrefs.GetInt("Currency"));
        Assert.False(task.enabled);
        Assert.False(task.GetComponent<BoxCollider>().enabled);

        Task again = MakeTask("Herbs", -1, true);
        Engine.Frame(0.1f);
        Assert.False(again.gameObject.activeSelf);
        Assert.False(again.particleEffect.activeSelf);
        Assert.False(again.GetComponent<bl_MiniMapItem>());
    }

    /// <summary>
    /// Piece 1 has a trigger and piece 2 a solid collider. Touch saves only piece 1. A player
    /// OnCollisionEnter on piece 2 completes it, and with both of the two pieces done, task 7 is
    /// saved and rewarded. A rebuilt piece 1 then starts hidden.
    /// </summary>
    [Fact]
    public void Tasks_PiecesCompleteTheTaskWhenAllAreTouchedEachByItsCollider()
    {
        MainScene.Build();
        Task first = MakeTask("Herb 1", 1, true);
        Task second = MakeTask("Herb 2", 2, false);
        Engine.Frame(0.1f);

        MainScene.Touch(first);
        MainScene.Touch(second);
        Assert.True(Controller.IsMiniTaskCompleted(7, 1));
        Assert.False(Controller.IsTaskCompleted(7));

        // SendMessage calls OnCollisionEnter by name with a collision against the player's object.
        second.gameObject.SendMessage("OnCollisionEnter", new Collision(MainScene.player.gameObject));
        Assert.True(Controller.IsTaskCompleted(7));
        Assert.Equal("1000", ui.scoreText.text);

        Task restored = MakeTask("Herb 1", 1, true);
        Engine.Frame(0.1f);
        Assert.False(restored.gameObject.activeSelf);
    }

    /// <summary>
    /// Killing the first bird twice leaves the shield up, so deaths count per enemy, not per call.
    /// Once both birds are dead, the shield drops and the member's script, interaction, collider
    /// and physics are switched back on.
    /// </summary>
    [Fact]
    public void Rescue_FreesTheMemberWhenEveryEnemyHasDied()
    {
        RescueArea area = Make("Rescue", null, typeof(RescueArea)).GetComponent<RescueArea>();
        area.enemies = new[] { Make("Bird 1", null, typeof(Enemy)).GetComponent<Enemy>(), Make("Bird 2", null, typeof(Enemy)).GetComponent<Enemy>() };
        area.shield = Make("Shield");
        GameObject member = Make("Brother", null, typeof(BoxCollider), typeof(Rigidbody), typeof(FamilyInteraction), typeof(FamilyMember));
        area.memberToRescue = member.GetComponent<FamilyMember>();
        // The member starts with every part disabled and kinematic, so each of these must be
        // reversed by the rescue.
        area.memberToRescue.enabled = false;
        member.GetComponent<FamilyInteraction>().enabled = false;
        member.GetComponent<BoxCollider>().enabled = false;
        member.GetComponent<Rigidbody>().isKinematic = true;
        Engine.Frame(0.1f);

        area.enemies[0].Die();
        area.enemies[0].Die();
        Assert.True(area.shield.activeSelf);
        area.enemies[1].Die();

        Assert.False(area.shield.activeSelf);
        Assert.True(area.memberToRescue.enabled);
        Assert.True(member.GetComponent<FamilyInteraction>().enabled);
        Assert.True(member.GetComponent<BoxCollider>().enabled);
        Assert.False(member.GetComponent<Rigidbody>().isKinematic);
    }

    /// <summary>
    /// Turning toggle 0 on shows page 0 only. Switching to toggle 1 shows page 1 with the click
    /// sound. Turning the selected toggle off is refused, so it stays on.
    /// </summary>
    [Fact]
    public void PageTabs_EachToggleShowsItsPageWithTheClickSound()
    {
        MainScene.Build();
        GameObject tabs = Make("Tabs", null, typeof(PageToggleGroup));
        Toggle[] toggles = { Make("Tab 1", tabs.transform, typeof(Toggle)).GetComponent<Toggle>(), Make("Tab 2", tabs.transform, typeof(Toggle)).GetComponent<Toggle>() };
        foreach (Toggle toggle in toggles)
            toggle.group = tabs.GetComponent<ToggleGroup>();
        toggles[0].isOn = true;
        GameObject[] pages = { Make("Page 1"), Make("Page 2") };
        tabs.GetComponent<PageToggleGroup>().pages = pages;
        Engine.Frame(0.1f);
        Assert.Equal(new[] { true, false }, pages.Select(p => p.activeSelf));

        toggles[1].isOn = true;
        Assert.Equal(new[] { false, true }, pages.Select(p => p.activeSelf));
        Assert.Same(MainScene.gameController.soundManager.buttonClickClip, lastSound);
        toggles[1].isOn = false;
        Assert.True(toggles[1].isOn);
    }
}
