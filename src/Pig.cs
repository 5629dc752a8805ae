using UnityEngine;

/// <summary>
/// Walks along its local right until the hook catches it; HookCheck pays value.
/// </summary>
public class Pig : MonoBehaviour
{
    public int value;
    public float speed;
    public Transform hookPoint;

    private bool isOnHook;

    // Start is called before the first frame update
    void Start()
    {
        isOnHook = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Once caught it stops walking, so it rides with the hook instead of drifting off it.
        if (!isOnHook) {
            transform.Translate(speed * Vector3.right * Time.deltaTime);
        }
    }

    /// <summary>
    /// 触发检测
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other) {
        // Only the hook's trigger stops the pig, and only when the hook takes it; a hook that already
        // holds an item passes by.
        if (other.CompareTag("HookCheck") && (other.transform.childCount == 0 || transform.parent == other.transform)) {
            isOnHook = true;
        }
    }
}
