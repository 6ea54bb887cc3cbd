/*
 * Fills the story intro panel for the current story. The title and body are looked up at
 * storyNumber-1 because story numbers start at 1, and the placeholder is replaced in the displayed
 * text. GetStoryTitle supplies the quest list header and returns an empty string for numbers past
 * the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryController : MonoBehaviour
{
    public Text titleText;
    public Text lowerTitleText;
    public Text bodyText;

    /// <summary>
    /// Ten titles, where index i belongs to story i+1, so the order must follow the story numbers.
    /// </summary>
    private readonly string[] storyTitles = { "Welcome to Trotenglade", "Grow Baby", "Collect and Rescue", "Cub in Training", "Craft Magic", 
        "Defeat the Bosses", "Defeat the Cave Bosses", "Defeat the Giant Bosses","Defeat the Giant Cave Bosses","Final Battle" };

    /// <summary>
    /// Parallel to storyTitles: each body has the same index as its title.
    /// </summary>
    private readonly string[] storyBodies = { "Hello young CharacterName, welcome to the world. Prepare yourself for an epic journey in this massive world of Rewdale.",
        "Interact with your kind, explore the area and meet a Wizard.",
        "Collect the Items and fight off the boss",
        "Its time to train your cub. Show him the ways of the world by teaching him to hunt, drink, and survive.",
        "Search and collect the items to craft magic.",
        "Meet the Wizards, collect keys, defeat the bosses and collect chests.",
        "Defeat the Bosses hiding in the caves.",
        "Defeat the Giant Exploding Bosses",
        "Defeat the Giant Exploding Cave Bosses",
        "Well done!! You have made it to the final battle. The journey to get here has not been easy, but you make it. " +
		"Now, its time to bring back peace to the land. Defeat the Birds and win back your long lost brother. " +
		"Hint : You will be wise to use your family members and magic spells.  Good luck!" };

    void OnEnable()
    {
        int storyNumber = Controller.GetStoryNumber();
        titleText.text = "Part: " + storyNumber;
        lowerTitleText.text = storyTitles[storyNumber-1];
        bodyText.text = storyBodies[storyNumber-1];

        if (lowerTitleText.text.Contains("CharacterName")) lowerTitleText.text = lowerTitleText.text.Replace("CharacterName","Horse");
        if (bodyText.text.Contains("CharacterName")) bodyText.text = bodyText.text.Replace("CharacterName", "Horse");
    }

    public string GetStoryTitle(int storyNumber)
    {
        // For example, story 11 gives index 10, which is not below 10, so the result is an empty
        // string.
        if((storyNumber-1) < storyTitles.Length)
            return storyTitles[storyNumber-1];
        else
            return string.Empty;
    }
}
