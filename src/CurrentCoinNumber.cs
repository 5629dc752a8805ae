using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's money; the money itself is static so other scripts can add to it without a
/// reference.
/// </summary>
public class CurrentCoinNumber : MonoBehaviour
{
    public Text currentCoinText;

    public static bool isGetSanlian = false;
    public static bool isGetXiaci = false;

    public static int currentCoin = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Static fields outlive scene reloads, so the choice flags are cleared each time this
        // object starts.
        isGetSanlian = false;
        isGetXiaci = false;
    }

    // Update is called once per frame
    void Update()
    {
        currentCoinText.text = "$" + currentCoin.ToString();
    }
}
