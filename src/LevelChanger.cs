/*
 * Replaces the loaded scenes with the scene at the given build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChanger : MonoBehaviour {

    public void OnLoadLevel(int levelIdx) {
        SceneManager.LoadScene(levelIdx);

        
    }
}
