/*
 * Drives the menus and the level cycle. StartGame resets the timer, camera, angle slider, coins
 * and goal, and applies the bonus or penalty from the control info panel. It then shows the
 * next-level panel while GoNextLevel clears and builds the field. QuitCurrentLevel runs when a
 * level ends: below the goal it resets all progress and returns to the main menu after delayTime,
 * and at or above the goal it raises the goal and builds a new field. Game state lives in static
 * fields of CurrentCoinNumber, TargetCoinNumber, NextLevelGoalText and LevelNumber, which their
 * own components display each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour
{
    public GameObject startGamePanel;
    public GameObject goNextLevelPanel;
    public GameObject notReachGoalPanel;
    public float delayTime;

    /// <summary>
    /// Prefab pools; GenRandomLevel picks one element at random for each item it places, so a pool
    /// needs at least one entry whenever it is used.
    /// </summary>
    public GameObject[] golds;
    public GameObject[] stones;
    public GameObject[] diamonds;
    /// <summary>
    /// Three alternative layouts of spawn points; each new field uses exactly one list, and each
    /// point in it gets gold or a stone.
    /// </summary>
    public Transform[] genPosList1;
    public Transform[] genPosList2;
    public Transform[] genPosList3;
    public Transform[] DimondPosList1;
    /// <summary>
    /// All generated items are parented here so that GoNextLevel can clear the field by destroying
    /// its children.
    /// </summary>
    public Transform itemParent;
    public Slider degreeSlider;
    public GameObject timeNumber;
    public Button hookGoButton;
    public GameObject controlInfoPanel;
    public Button sanlianBt;
    public Button xiaciBt;
    public Text showResultText;
    public Image sanlianIMG;
    public Sprite sanlian1;
    public Sprite sanlian2;

    /// <summary>
    /// Candidate points and prefabs for the optional pig, which is spawned turned 90 degrees about
    /// Y.
    /// </summary>
    public Transform[] randomPigPosList;
    public GameObject[] pigPrefabs;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 开始新游戏
    /// </summary>
    public void StartGame()
    {
        timeNumber.GetComponent<TimeNumber>().ResetTime();
        // The main camera must carry CameraCtrl; this call puts it back to its default angle.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraCtrl>().ResetCamPos();
        degreeSlider.enabled = true;
        degreeSlider.value = 0;
        SoundManager.PlaySound("StartGame");
        // 参数的初始化
        degreeSlider.value = 0;
        // Coins start at 0, or at 100 after the sanlian choice, or at -100 after the xiaci choice;
        // ControlInfoPanel hides both buttons after either is pressed, so only one flag gets set.
        CurrentCoinNumber.currentCoin = 0;
        // 如果玩家已经拿过了提示，那就加成分数
        if (CurrentCoinNumber.isGetSanlian) {
            CurrentCoinNumber.currentCoin = 100;
        }
        if (CurrentCoinNumber.isGetXiaci) {
            CurrentCoinNumber.currentCoin = -100;
        }
        // Level 1 always aims for 650, and the header text is kept equal to the target.
        TargetCoinNumber.targetCoin = 650;
        NextLevelGoalText.nextLevelGoal = 650;
        LevelNumber.currentLevel = 1;
        GenRandomLevel();
        goNextLevelPanel.SetActive(true);
        startGamePanel.SetActive(false);
        StartCoroutine(GoNextLevel(delayTime));
    }

    /// <summary>
    /// 回到主菜单
    /// </summary>
    public void BackToMainMenu()
    {
        startGamePanel.SetActive(true);
        RestoreSanlianBt();
    }

    /// <summary>
    /// 恢复三链头币与下次提示的状态量
    /// </summary>
    private void RestoreSanlianBt()
    {
        CurrentCoinNumber.isGetSanlian = false;
        CurrentCoinNumber.isGetXiaci = false;
        sanlianBt.gameObject.SetActive(true);
        xiaciBt.gameObject.SetActive(true);
        showResultText.text = "";
        sanlianIMG.sprite = sanlian1;
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// 显示操作提示的画板
    /// </summary>
    public void PressShowCtrlPanel()
    {
        controlInfoPanel.SetActive(true);
    }

    /// <summary>
    /// 退出当前关卡
    /// </summary>
    public void QuitCurrentLevel()
    {
        RestoreSanlianBt();
        hookGoButton.Select();
        // TimeNumber calls this when its countdown reaches 0. Coins carry over between levels, so
        // this compares the running total with the cumulative target.
        if (CurrentCoinNumber.currentCoin < TargetCoinNumber.targetCoin) { // 没有达到目标
            SoundManager.PlaySound("NotReachGoal");
            // The countdown stops here and StartGame starts it again, so a level quit early does not
            // end once more over the menu.
            timeNumber.GetComponent<TimeNumber>().StopAllCoroutines();
            // A failed run loses everything: coins, goal and level all go back to their starting
            // values.
            CurrentCoinNumber.currentCoin = 0;
            TargetCoinNumber.targetCoin = 650;
            NextLevelGoalText.nextLevelGoal = 650;
            LevelNumber.currentLevel = 1;
            notReachGoalPanel.SetActive(true);
            // Playing again needs StartGame; the menu comes back after delayTime.
            StartCoroutine(GoMainMenu(delayTime));
        } else { // 达到目标
            SoundManager.PlaySound("StartGame");
            timeNumber.GetComponent<TimeNumber>().ResetTime();
            LevelNumber.currentLevel++;
            // Up to level 9 the goal grows by 270 × level + 5, then by 2705 per level. Starting
            // from 650, level 2 needs 650 + 545 = 1195, and level 3 needs 1195 + 815 = 2010.
            if (LevelNumber.currentLevel < 10) {
                TargetCoinNumber.targetCoin += 270 * LevelNumber.currentLevel + 5;
            } else {
                TargetCoinNumber.targetCoin += 2705;
            }
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraCtrl>().ResetCamPos();
            degreeSlider.enabled = true;
            NextLevelGoalText.nextLevelGoal = TargetCoinNumber.targetCoin;
            goNextLevelPanel.SetActive(true);
            StartCoroutine(GoNextLevel(delayTime));
        }
    }

    /// <summary>
    /// 进入下一关
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator GoNextLevel(float time)
    {
        // Destroy takes effect at the end of the frame, so the loop still sees every old child,
        // and the old items vanish only after the new field is built.
        foreach(Transform child in itemParent)
        {
            Destroy(child.gameObject);
        }
        GenRandomLevel();
        // The panel stays up for the given time over the freshly built field.
        yield return new WaitForSeconds(time);
        goNextLevelPanel.SetActive(false);
    }

     /// <summary>
     /// 回到主菜单
     /// </summary>
     /// <param name="time"></param>
     /// <returns></returns>
    IEnumerator GoMainMenu(float time)
    {
        yield return new WaitForSeconds(time);
        startGamePanel.SetActive(true);
        notReachGoalPanel.SetActive(false);
    }

    /// <summary>
    /// 随机生成一个关卡
    /// </summary>
    private void GenRandomLevel()
    {
        // 检测是否有钻石
        int tempDiaFlag = Random.Range(0, 10);
        // Random.Range with ints excludes the upper bound, so 0..9 gives a diamond for 2 of 10
        // values, a 20% chance.
        if (tempDiaFlag == 2 || tempDiaFlag == 8) // 有空宝石
        {
            int tempIndex = Random.Range(0, DimondPosList1.Length);
            GameObject newDiaInstance = Instantiate(diamonds[Random.Range(0, diamonds.Length)], DimondPosList1[tempIndex].position, Quaternion.identity);
            newDiaInstance.transform.SetParent(itemParent);
        }
        // 检测是否有小猪
        int tempPigFlag = Random.Range(0, 10);
        // Values 6..9 out of 0..9 give a pig in 4 of 10 fields, a 40% chance.
        if (tempPigFlag > 5)
        {
            int tempIndex = Random.Range(0, randomPigPosList.Length);
            int randomType = Random.Range(0, pigPrefabs.Length);
            GameObject newPigInstance = Instantiate(pigPrefabs[randomType], randomPigPosList[tempIndex].position, Quaternion.Euler(0.0f, 90.0f, 0.0f));
            newPigInstance.transform.SetParent(itemParent);
        }
        // 生成一个随机关卡
        int palletNumber = Random.Range(0, 3); // 随机一种关卡(0,1,2)
        // Picks one of the three layouts with equal chance.
        switch (palletNumber)
        {
            case 0:
                for (int i = 0; i < genPosList1.Length; i++)
                {
                    // Each point gets gold or a stone with even odds; the three cases differ only
                    // in which spawn list they read.
                    int tempRandom = Random.Range(0, 2); // 随机生成金块或石头(0, 1)
                    switch (tempRandom)
                    {
                        case 0:
                            GameObject newGoldInstance = Instantiate(golds[Random.Range(0, golds.Length)], genPosList1[i].position, Quaternion.identity);
                            newGoldInstance.transform.SetParent(itemParent);
                            break;
                        case 1:
                            GameObject newStoneInstance = Instantiate(stones[Random.Range(0, stones.Length)], genPosList1[i].position, Quaternion.identity);
                            newStoneInstance.transform.SetParent(itemParent);
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 1:
                for (int i = 0; i < genPosList2.Length; i++)
                {
                    int tempRandom = Random.Range(0, 2); // 随机生成金块或石头(0, 1)
                    switch (tempRandom)
                    {
                        case 0:
                            GameObject newGoldInstance = Instantiate(golds[Random.Range(0, golds.Length)], genPosList2[i].position, Quaternion.identity);
                            newGoldInstance.transform.SetParent(itemParent);
                            break;
                        case 1:
                            GameObject newStoneInstance = Instantiate(stones[Random.Range(0, stones.Length)], genPosList2[i].position, Quaternion.identity);
                            newStoneInstance.transform.SetParent(itemParent);
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < genPosList3.Length; i++)
                {
                    int tempRandom = Random.Range(0, 2); // 随机生成金块或石头(0, 1)
                    switch (tempRandom)
                    {
                        case 0:
                            GameObject newGoldInstance = Instantiate(golds[Random.Range(0, golds.Length)], genPosList3[i].position, Quaternion.identity);
                            newGoldInstance.transform.SetParent(itemParent);
                            break;
                        case 1:
                            GameObject newStoneInstance = Instantiate(stones[Random.Range(0, stones.Length)], genPosList3[i].position, Quaternion.identity);
                            newStoneInstance.transform.SetParent(itemParent);
                            break;
                        default:
                            break;
                    }
                }
                break;
            default:
                break;
        }
    }

}
