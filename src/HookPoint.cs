/*
 * Swings the hook pivot back and forth around Z in each physics step while isStopSwing is false;
 * Hook sets that flag for the length of a trip.
 */
using UnityEngine;

public class HookPoint : MonoBehaviour
{
    public float rotateSpeedZ;
    public float minRotationAngleZ;
    public float maxRotationAngleZ;
    
    private bool moveDirection;
    public static bool isStopSwing;

    // Start is called before the first frame update
    void Start()
    {
        moveDirection = true;
        isStopSwing = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        if (!isStopSwing)
        {
            ControlSwing();
        }
    }

    /// <summary>
    /// 左右摆动
    /// </summary>
    private void ControlSwing()
    {
        if (moveDirection)
        {
            transform.Rotate(0, 0, rotateSpeedZ);
        }

        if (!moveDirection)
        {
            transform.Rotate(0, 0, -rotateSpeedZ);
        }

        float calcZ = CalcZ(transform.eulerAngles.z);
        // The direction flips only after the angle has passed a limit, so it can overshoot by up
        // to one step.
        if (calcZ > maxRotationAngleZ)
        {
            moveDirection = false;
        }

        if (calcZ < minRotationAngleZ)
        {
            moveDirection = true;
        }
    }

    /// <summary>
    /// Maps Unity's 0..360 reading to -180..180 so that limits can be negative: 350 becomes -10,
    /// and 30 stays 30.
    /// </summary>
    private float CalcZ(float angleZ)
    {
        if (angleZ > 180 && angleZ < 360) {
            return angleZ - 360;
        } else {
            return angleZ;
        }
    }
}
