/*
 * Shows a debug readout with one entry per category. Awake finds a Text on this object or on a
 * child. Unless silent, it registers this component as the static instance and can add HUDFPS. Log
 * keeps only the latest text for each category, and Update redraws every entry each frame. Until a
 * non-silent Awake runs, every Log call is dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DebugHUD : MonoBehaviour {
	
	//	Public
	public bool showFps = true;
	public bool silent = false;	//	log and show errors, but do not instantiate FPS display object
	public bool filter;
	public bool keepActive = true;
	public string[] filterCategories;
	
	//	Private
	private Text _output = null;
	private static DebugHUD _instance = null;
	private Hashtable _debugCategories;
	
	void Awake () {
		if (keepActive)
			DontDestroyOnLoad(gameObject);
		_output = GetComponent<Text>();
		if (!_output) {
			_output = GetComponentInChildren<Text>();
		}
		if (_output == null) {
			Debug.LogError("DebugHUD > GuiText component not found");
			// Deactivating the object stops Update, which would otherwise read the missing Text.
			gameObject.SetActive(false);
			return;
		}
		if (silent) {
			// Removing this component leaves _instance null, so later logs are ignored.
			Destroy(_output.gameObject);
			Destroy(this);
		}else{
			if (showFps)
				gameObject.AddComponent(typeof(HUDFPS));
			
			_instance = this;
			_debugCategories = new Hashtable();
			_output.text = string.Empty;
		}
	}

	void Update () {
		// One "category: text" line per recorded category.
		string text = string.Empty;
		// Lines follow hashtable enumeration order, not the order in which categories were first
		// logged.
		foreach (DictionaryEntry entry in _debugCategories)
			text += entry.Key + ": " + entry.Value + "\n";
		_output.text = text;
	}
	
	public static void Log (string text) {
		if (_instance != null)
		Log("general", text);
	}
	
	public static void Log (string category, string text) {
		if (_instance == null)
			return;
		
		// An empty filterCategories list turns filtering off, so every category is stored.
		if (_instance.filter && _instance.filterCategories.Length > 0) {
			foreach (string s in _instance.filterCategories) {
				if (s == category) {
					_instance._debugCategories[category] = text;
					return;
				}
			}
		} else {
			//	If the category already exists, overwrite the key
			_instance._debugCategories[category] = text;
		}
	}
};
