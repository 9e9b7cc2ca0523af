using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component has no behaviour yet.
/// </summary>
public class ResupplyPanel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
