/*
 * Drives the hook's trip out and back in physics steps. HookGo, which Space also calls, fixes the
 * direction from the current swing, stops HookPoint's swing and locks the angle slider.
 * FixedUpdate then moves the hook outward until the rope-point distance exceeds detectionRange or
 * HookCheck grabs an item, and back until that distance drops below its starting value. At that
 * point HookStop and HookCheck.DeleteTempGB end the trip and bank the item. The static flags
 * isFalling, hookCanGo and canQuitGame are shared with HookCheck, HookPoint and other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hook : MonoBehaviour
{

    public float hookFallSpeed;
    public float hookFallBackSpeed;
    public float detectionRange;
    public Transform ropeConnectPoint;
    public Transform ropeCheckPoint;
    public HookCheck hookCheck;
    public Slider slider;
    public Animator minerImageAnim;

    private Vector3 fallDirection;
    private Animator anim;
    /// <summary>
    /// Distance between the two rope points at start; the return leg ends once the distance falls
    /// below it.
    /// </summary>
    private float defaultDis;

    // 掉落得状态
    public static bool isFalling;
    public static bool hookCanGo;
    private Vector3 defaultHookPos;

    public static bool canQuitGame;

    // Start is called before the first frame update
    void Start()
    {
        canQuitGame = true;
        defaultHookPos = transform.position;
        // 初始化检测长度等于两点间得距离
        defaultDis = (ropeCheckPoint.position - ropeConnectPoint.position).magnitude;
        fallDirection = (ropeCheckPoint.position - ropeConnectPoint.position).normalized;
        anim = GetComponent<Animator>();
        isFalling = true;
        hookCanGo = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            HookGo();
        }
    }

    public void ResetHookPos()
    {
        transform.position = defaultHookPos;
    }

    private void FixedUpdate()
    {
        if (hookCanGo)
        {
            if (isFalling)
            {
                canQuitGame = false;
                // fallDirection is taken from world points, so it is applied along the world's axes.
                transform.Translate(hookFallSpeed * fallDirection * Time.deltaTime, Space.World);
                // This distance is the rope's reach; once it exceeds detectionRange the hook turns
                // back without an item.
                if ((ropeCheckPoint.position - ropeConnectPoint.position).magnitude > detectionRange)
                {
                    isFalling = false;
                    canQuitGame = true;
                }
            }
            else
            {
                canQuitGame = false;
                transform.Translate(hookFallBackSpeed * -fallDirection * Time.deltaTime, Space.World);
                // 检测是否到达初始位置
                if ((ropeCheckPoint.position - ropeConnectPoint.position).magnitude < defaultDis)
                {
                    HookStop();
                    hookCheck.DeleteTempGB();
                    canQuitGame = true;
                }
            }
        } 
    }

    public void HookGo()
    {
        SoundManager.PlaySound("HookGo");
        minerImageAnim.SetBool("HookGo", true);
        slider.interactable = false;
        // Taken again here so the hook leaves along the angle it has swung to at this moment.
        fallDirection = (ropeCheckPoint.position - ropeConnectPoint.position).normalized;
        HookPoint.isStopSwing = true;
        hookCanGo = true;
    }

    public void HookStop()
    {
        minerImageAnim.SetBool("HookGo", false);
        slider.interactable = true;
        HookPoint.isStopSwing = false;
        hookCanGo = false;
        isFalling = true;
    }
}
