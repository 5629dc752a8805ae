using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current level; the number is static and set by PanelManager.
/// </summary>
public class LevelNumber : MonoBehaviour
{
    public Text currentLevelText;

    /// <summary>
    /// Starts at 1 and is reset to 1 on a new game or a missed target.
    /// </summary>
    public static int currentLevel = 1;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        currentLevelText.text = currentLevel.ToString();
    }
}
