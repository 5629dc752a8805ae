using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the upcoming money goal, kept in sync with TargetCoinNumber by PanelManager.
/// </summary>
public class NextLevelGoalText : MonoBehaviour
{
    public Text nextLevelGoalText;
    
    /// <summary>
    /// Same start value as TargetCoinNumber.targetCoin; both are reset together.
    /// </summary>
    public static int nextLevelGoal = 650; // 下一条目标的金钱
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        nextLevelGoalText.text = "$" + nextLevelGoal.ToString();
    }
}
