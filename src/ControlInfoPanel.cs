/*
 * Handles a one-time choice on the control info panel. Either button hides both buttons, shows a
 * result line, plays a sound and sets a static flag that PanelManager.StartGame reads when it sets
 * the starting coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlInfoPanel : MonoBehaviour
{
    public Button sanlianBt;
    public Button xiaciBt;
    public Image sanlianIMG;
    public Sprite sanlian1;
    public Sprite sanlian2;
    public Text showResultText;
    public GameObject controlInfoPanel;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void QuitCtrlPanel()
    {
        controlInfoPanel.SetActive(false);
    }

    public void PressSanlianButton()
    {
        sanlianIMG.sprite = sanlian2;
        sanlianBt.gameObject.SetActive(false);
        xiaciBt.gameObject.SetActive(false);
        showResultText.text = "恭喜恭喜！";
        // StartGame then begins the game at 100 coins.
        CurrentCoinNumber.isGetSanlian = true;
        SoundManager.PlaySound("SanlianTouBi");
    }

    public void PressXiaciButton()
    {
        sanlianBt.gameObject.SetActive(false);
        xiaciBt.gameObject.SetActive(false);
        showResultText.text = "嘿嘿……！";
        // StartGame then begins the game at -100 coins.
        CurrentCoinNumber.isGetXiaci = true;
        SoundManager.PlaySound("WrongTips");
    }
}
