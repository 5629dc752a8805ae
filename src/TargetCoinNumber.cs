using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the money needed to pass the level; the amount is static and raised by PanelManager.
/// </summary>
public class TargetCoinNumber : MonoBehaviour
{
    public Text targetCoinText;
    
    /// <summary>
    /// 650 is the level 1 goal; PanelManager resets to this on a new game or a miss.
    /// </summary>
    public static int targetCoin=650; // 目标金钱数
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        targetCoinText.text = "$" + targetCoin.ToString();
    }
}
