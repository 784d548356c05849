using UnityEngine;

/// <summary>
/// Hides its own object timeinseconds after Start. Invoke looks up DeleteBg by name.
/// </summary>
public class RemoveJerkwithBlackbg : MonoBehaviour
{
    public float timeinseconds = 0.1f;
    // Use this for initialization
    void Start()
    {
        Debug.Log("######################## Starting bg countdown");
        Invoke("DeleteBg", timeinseconds);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void DeleteBg()
    {
        Debug.Log("######################## remove bg");
        gameObject.SetActive(false);
    }
}
