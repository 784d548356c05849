using UnityEngine;
using UnityEngine.Assertions;

public class AssertTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        try
        {
        }
        catch (AssertionException e)
        {
            Debug.Log(e.Message);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
