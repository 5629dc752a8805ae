/*
 * Grabs an item when the hook's trigger touches it and banks its value when the hook returns. For
 * the Diamond, Gold, Stone and Pig tags, OnTriggerEnter parents the item under this object at its
 * origin, starts the clamp animation and records the item's value. It also clears Hook.isFalling
 * so the hook starts back, and heavy items slow the return. Hook calls DeleteTempGB at the end of
 * every return, which adds the value to CurrentCoinNumber.currentCoin and destroys the carried
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class HookCheck : MonoBehaviour
{
    public Animator anim;

    /// <summary>
    /// The carried item; while it is non-null, any further grab is blocked until DeleteTempGB
    /// clears it.
    /// </summary>
    private GameObject tempGB;
    private int itemValue = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 触发器检测
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // The hook holds one item at a time; what it touches on the way back stays in the field.
        if (tempGB != null)
        {
            return;
        }

        if (other.CompareTag("Diamond"))
        {
            anim.SetBool("Clamping", true);
            tempGB = other.gameObject;
            other.transform.parent = transform;
            other.transform.localPosition = Vector3.zero;
            Hook.isFalling = false;
            itemValue = other.gameObject.GetComponent<Diamond>().value;
            // Diamonds above 900 and gold above 300 count as heavy, so the hook returns at speed 8
            // instead of 15.
            if (itemValue > 900) {
                SoundManager.PlaySound("GetBigGold");
                GameObject.FindGameObjectWithTag("Hook").GetComponent<Hook>().hookFallBackSpeed = 8;
            } else {
                SoundManager.PlaySound("GetLittleGold");
            }
        }

        if (other.CompareTag("Gold"))
        {
            anim.SetBool("Clamping", true);
            tempGB = other.gameObject;
            other.transform.parent = transform;
            other.transform.localPosition = Vector3.zero;
            Hook.isFalling = false;
            itemValue = other.gameObject.GetComponent<Gold>().value;
            if (itemValue > 300) {
                SoundManager.PlaySound("GetBigGold");
                GameObject.FindGameObjectWithTag("Hook").GetComponent<Hook>().hookFallBackSpeed = 8;
            } else {
                SoundManager.PlaySound("GetLittleGold");
            }
        }

        if (other.CompareTag("Stone"))
        {
            SoundManager.PlaySound("GetStone");
            // Stones always slow the return, whatever their value.
            GameObject.FindGameObjectWithTag("Hook").GetComponent<Hook>().hookFallBackSpeed=8;
            anim.SetBool("Clamping", true);
            tempGB = other.gameObject;
            other.transform.parent = transform;
            other.transform.localPosition = Vector3.zero;
            Hook.isFalling = false;
            itemValue = other.gameObject.GetComponent<Stone>().value;
        }

        if (other.CompareTag("Pig"))
        {
            // Pigs keep the current return speed.
            SoundManager.PlaySound("GetBigGold");
            anim.SetBool("Clamping", true);
            tempGB = other.gameObject;
            other.transform.parent = transform;
            other.transform.localPosition = Vector3.zero;
            Hook.isFalling = false;
            itemValue = other.gameObject.GetComponent<Pig>().value;
        }
    }

    /// <summary>
    /// 删除临时物体
    /// </summary>
    public void DeleteTempGB()
    {

        // Restores the normal return speed for the next trip after a heavy item set it to 8.
        GameObject.FindGameObjectWithTag("Hook").GetComponent<Hook>().hookFallBackSpeed = 15;
        // On an empty trip itemValue is still 0, so the score is unchanged.
        CurrentCoinNumber.currentCoin += itemValue;
        itemValue = 0;
        tempGB = null;
        foreach(Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        anim.SetBool("Clamping", false);
    }
}
