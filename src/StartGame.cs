using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handler that leaves the menu for the game scene.
/// </summary>
public class StartGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartNewGame() {
        // Build index 1; reordering the build scene list changes the target.
        SceneManager.LoadScene(1);
    }
}
