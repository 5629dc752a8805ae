/*
 * Plays the game's sound effects through one shared AudioSource. Start loads each clip from a
 * Resources path of the same name into a static field and takes the AudioSource on this object.
 * The static PlaySound then maps a key string to its clip and plays it with PlayOneShot, so sounds
 * can overlap. Callers need this component's Start to have run first, since it fills audioSrc and
 * the clips.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static AudioClip StartGameClip;
    public static AudioClip NotReachGoalClip;
    public static AudioClip ItemToMoneyClip;
    public static AudioClip HookGoClip;
    public static AudioClip GetStoneClip;
    public static AudioClip GetLittleGoldClip;
    public static AudioClip GetBigGoldClip;
    public static AudioClip SanlianTouBiClip;
    public static AudioClip WrongTipsClip;

    /// <summary>
    /// Static so that PlaySound can be called without a reference to this component; it is set only
    /// in Start.
    /// </summary>
    private static AudioSource audioSrc;

    // Start is called before the first frame update
    void Start()
    {
        StartGameClip = Resources.Load<AudioClip>("StartGame");
        NotReachGoalClip = Resources.Load<AudioClip>("NotReachGoal");
        ItemToMoneyClip = Resources.Load<AudioClip>("ItemToMoney");
        HookGoClip = Resources.Load<AudioClip>("HookGo");
        GetStoneClip = Resources.Load<AudioClip>("GetStone");
        GetLittleGoldClip = Resources.Load<AudioClip>("GetLittleGold");
        GetBigGoldClip = Resources.Load<AudioClip>("GetBigGold");
        SanlianTouBiClip = Resources.Load<AudioClip>("SanlianTouBi");
        WrongTipsClip = Resources.Load<AudioClip>("WrongTips");

        audioSrc = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public static void PlaySound(string clip) {
        // Keys are the same strings as the resource names; an unknown key plays nothing.
        switch (clip) {
            case "StartGame":
                audioSrc.PlayOneShot(StartGameClip);
                break;
            case "NotReachGoal":
                audioSrc.PlayOneShot(NotReachGoalClip);
                break;
            case "ItemToMoney":
                audioSrc.PlayOneShot(ItemToMoneyClip);
                break;
            case "HookGo":
                audioSrc.PlayOneShot(HookGoClip);
                break;
            case "GetStone":
                audioSrc.PlayOneShot(GetStoneClip);
                break;
            case "GetLittleGold":
                audioSrc.PlayOneShot(GetLittleGoldClip);
                break;
            case "GetBigGold":
                audioSrc.PlayOneShot(GetBigGoldClip);
                break;
            case "SanlianTouBi":
                audioSrc.PlayOneShot(SanlianTouBiClip);
                break;
            case "WrongTips":
                audioSrc.PlayOneShot(WrongTipsClip);
                break;
            default:
                break;
        }
    }
}
