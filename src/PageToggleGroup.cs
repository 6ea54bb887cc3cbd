/*
 * Keeps pages[i] active exactly while the i-th child Toggle is on. Every toggle change re-syncs
 * all pages and plays a click sound if a shared controller exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enables/Disables `pages` on a per-toggle basis
/// </summary>
[RequireComponent(typeof(ToggleGroup))]
public class PageToggleGroup : MonoBehaviour {
	public GameObject[] pages;

	Toggle[] toggles;

	void Start ()
	{
		// Hierarchy order decides which page each toggle controls.
		toggles = GetComponentsInChildren<Toggle>();

		foreach (var toggle in toggles)
			toggle.onValueChanged.AddListener(HandleToggleChanged);
		
		UpdatePages();
	}

	void HandleToggleChanged(bool isOn)
	{
		UpdatePages();

		if (GameController.SharedController ()) {
			GameController.SharedController ().soundManager.PlayButtonClickSound ();
		}
	}

	void UpdatePages()
	{
		for (int i=0; i<pages.Length; i++)
		{
			// Pages with no matching toggle keep their current state.
			if (i >= toggles.Length)
				break;

			// toggle playlist and overviews views
			pages[i].SetActive(toggles[i].isOn);
		}
	}
}
