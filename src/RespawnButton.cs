/*
 * The button teleports the player to the next transform in points and shows that point's name. If
 * no player is assigned, one is found by the "Player" tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class RespawnButton : MonoBehaviour {

	public Transform[] points;
	/// <summary>
	/// The default of 1 requires at least two points.
	/// </summary>
	public int startingPoint = 1;
	public Transform player;

	Text buttonLabel;
	int currentPoint;

	void Start()
	{
		if (player == null)
			player = GameObject.FindGameObjectWithTag("Player").transform;

		currentPoint = startingPoint;

		var button = GetComponent<Button>();
		buttonLabel = button.GetComponentInChildren<Text>();
		button.onClick.AddListener(() =>
		{
			// The index advances before teleporting; with three points and startingPoint 1, clicks
			// visit 2, 0, 1.
			currentPoint = ++currentPoint >= points.Length ? 0 : currentPoint;
			ProcessPoint(currentPoint);
		});
		
		ProcessPoint(startingPoint);
	}

	void ProcessPoint(int idx)
	{
		var point = points[idx];
		// The player lands one unit above the point.
		player.position = point.position + Vector3.up;
		player.rotation = point.rotation;
		buttonLabel.text = point.name;
	}
}
