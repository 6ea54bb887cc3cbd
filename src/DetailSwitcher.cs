/*
 * The button cycles terrain detail density through detailDensity and shows the label at the same
 * index. If no Terrain is assigned, one is found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailSwitcher : MonoBehaviour {

	public Terrain terrain;
	public float[] detailDensity = new float[]{0.1f, 0.3f, 0.5f, 1.0f};
	/// <summary>
	/// Read with the same index as detailDensity, so it needs at least as many entries.
	/// </summary>
	public string[] detailDesnityLabels = new string[]{"10%", "30%", "50%", "100%"};
	public int index;

	private Text buttonLabel;

	void Start()
	{
		var button = GetComponent<Button>();
		buttonLabel = button.GetComponentInChildren<Text>();

		button.onClick.AddListener(() =>
		{
			index = ++index >= detailDensity.Length ? 0 : index;
			UpdateState();
		});

		if (terrain == null)
			terrain = FindObjectOfType<Terrain>();

		UpdateState();
	}

	void UpdateState()
	{
		// A density of 0 hides trees and foliage and leaves the previous density unchanged; any
		// other value turns drawing back on.
		if (detailDensity[index] == 0)
		{
			terrain.drawTreesAndFoliage = false;
		}
		else
		{
			terrain.drawTreesAndFoliage = true;
			terrain.detailObjectDensity = detailDensity[index];
		}

		buttonLabel.text = "Details: "+detailDesnityLabels[index];
	}

}
