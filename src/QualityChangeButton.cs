/*
 * The button cycles the project quality level through qualityLevels, starting at
 * startingQualityIndex, and shows the active level's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityChangeButton : MonoBehaviour {

	public int startingQualityIndex = 0;
	/// <summary>
	/// Entries are quality level indices, which are also used to look up QualitySettings.names.
	/// </summary>
	public int[] qualityLevels = new int[]{0,1,2};

	private int currentQualityIndex = 0;

	void Start()
	{
		// true also applies costly changes such as anti-aliasing.
		QualitySettings.SetQualityLevel(qualityLevels[startingQualityIndex], true);
		currentQualityIndex = startingQualityIndex;

		var button = GetComponent<Button>();

		button.onClick.AddListener(() =>
		{
			// With three entries, index 2 becomes 3 and wraps to 0.
			currentQualityIndex = ++currentQualityIndex >= qualityLevels.Length ? 0 : currentQualityIndex;
			QualitySettings.SetQualityLevel(qualityLevels[currentQualityIndex], true);

			button.GetComponentInChildren<Text>().text = QualitySettings.names[qualityLevels[currentQualityIndex]];
		});

		button.GetComponentInChildren<Text>().text = QualitySettings.names[qualityLevels[currentQualityIndex]];
	}
}
