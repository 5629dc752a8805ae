using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the hook point around Y to the slider's value, rounded to whole degrees, every frame.
/// </summary>
public class DegreeSlider : MonoBehaviour
{
    public Text degreeText;
    public Transform hookPointTrans;
    public float mouseWheelStep;

    private Slider degreeSlider;
    private int degreeY;

    // Start is called before the first frame update
    void Start()
    {
        degreeSlider = GetComponent<Slider>();
        degreeY = 0;
    }

    // Update is called once per frame
    void Update()
    {
        CheckMouseScrollWheel();
        // Rounded so the label and the applied angle agree, e.g. 12.6 shows and applies as 13.
        degreeY = Mathf.RoundToInt(degreeSlider.value);
        degreeText.text = degreeY.ToString();
        Vector3 tempRotate = hookPointTrans.eulerAngles;
        // Only Y is replaced; the swing on Z and any X tilt are kept.
        tempRotate.y = degreeY;
        hookPointTrans.eulerAngles = tempRotate;
    }

    /// <summary>
    /// 检测鼠标滚轮
    /// </summary>
    void CheckMouseScrollWheel()
    {
        // Moves the slider as dragging would, so it holds its range; frozen while the hook travels.
        if (degreeSlider.interactable)
        {
            degreeSlider.value += mouseWheelStep * Input.GetAxis("Mouse ScrollWheel");
        }
    }
}
