/*
 * The button cycles the terrain's detail draw distance through detailDistance and labels itself
 * with the value. If no Terrain is assigned, the first one in the scene is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailDistanceSwitcher : MonoBehaviour {

	public Terrain terrain;
	public float[] detailDistance = new float[]{30, 50, 100, 200};
	public int index;

	private Text buttonLabel;

	void Start()
	{
		var button = GetComponent<Button>();
		buttonLabel = button.GetComponentInChildren<Text>();

		button.onClick.AddListener(() =>
		{
			// With four entries, index 3 becomes 4 and wraps to 0.
			index = ++index >= detailDistance.Length ? 0 : index;
			UpdateState();
		});

		if (terrain == null)
			terrain = FindObjectOfType<Terrain>();

		UpdateState();
	}

	void UpdateState()
	{
		terrain.detailObjectDistance = detailDistance[index];
		// "N0" rounds to whole metres, so 200 shows "Dst: 200m".
		buttonLabel.text = "Dst: "+detailDistance[index].ToString("N0")+"m";
	}
}
