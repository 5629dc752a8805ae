/*
 * Runs a one-second countdown per level and ends the level when it reaches zero. ResetTime stops
 * any running countdown and starts a new one from allTime. CountDown shows the value, waits a
 * second, decrements it and mirrors it into remainTime, then calls PanelManager.QuitCurrentLevel
 * at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeNumber : MonoBehaviour
{
    public Text timeNumber;
    public int allTime;

    private int totalTime;

    public static int remainTime;

    // Start is called before the first frame update
    void Start()
    {
        totalTime = allTime;
        remainTime = totalTime;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 重置时间
    /// </summary>
    public void ResetTime()
    {
        // Ensures only one countdown runs at a time.
        StopAllCoroutines();
        totalTime = allTime;
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        while (totalTime > 0)
        {
            timeNumber.text = totalTime.ToString();
            yield return new WaitForSeconds(1);
            totalTime--;
            remainTime = totalTime;
            if (remainTime <= 0) // 结束这一关
            {
                GameObject.FindGameObjectWithTag("CanvasManager").GetComponent<PanelManager>().QuitCurrentLevel();
            }
        }
    }
}
