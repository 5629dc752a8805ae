using UnityEngine;

/// <summary>
/// Free-look camera: while the right mouse button is held, mouse movement turns the camera;
/// ResetCamPos puts it back to the start view.
/// </summary>
public class CameraCtrl : MonoBehaviour
{
    public float speedH;
    public float speedV;

    private float yaw;
    private float pitch;

    private bool isTurning;

    // Start is called before the first frame update
    void Start()
    {
        isTurning = false;
        yaw = 0.0f;
        pitch = 86.0f;
    }

    // Update is called once per frame
    void Update()
    {
        CheckRightMouseDown();
        CheckRightMouseUp();
        if (isTurning)
        {
            yaw -= speedH * Input.GetAxis("Mouse X");
            pitch += speedV * Input.GetAxis("Mouse Y");
            // Pitch stops at straight down and straight up, so the view never tips over.
            pitch = Mathf.Clamp(pitch, -90f, 90f);
            transform.eulerAngles = new Vector3(pitch, yaw, 0f);
        }
    }

    // 相机归位
    public void ResetCamPos()
    {
        // Must match the pitch set in Start (86) so the next drag starts from the same view.
        transform.eulerAngles = new Vector3(86, 0, 0);
        isTurning = false;
        yaw = 0.0f;
        pitch = 86.0f;
    }

    /// <summary>
    /// 检测鼠标按下
    /// </summary>
    void CheckRightMouseDown()
    {
        if (Input.GetMouseButtonDown(1))
        {
            isTurning = true;
        }
    }

    /// <summary>
    /// 检测鼠标弹起
    /// </summary>
    void CheckRightMouseUp()
    {
        if (Input.GetMouseButtonUp(1))
        {
            isTurning = false;
        }
    }
}
