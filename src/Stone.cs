using UnityEngine;

/// <summary>
/// Money earned when this stone is reeled in; HookCheck reads it on catch.
/// </summary>
public class Stone : MonoBehaviour
{
    public int value;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
