using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits enterNextLevelTime seconds after start, then loads another scene.
/// </summary>
public class NextLevelPanel : MonoBehaviour
{
    public float enterNextLevelTime;

    // Start is called before the first frame update
    void Start()
    {
        // Runs once per activation of this object's scene, as Start does.
        StartCoroutine(GoNext(enterNextLevelTime));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator GoNext(float time)
    {
        yield return new WaitForSeconds(time);
        // Scene is chosen by build index, so reordering the build scene list changes where this
        // goes.
        SceneManager.LoadScene(3); // 进入下一关
    }
}
