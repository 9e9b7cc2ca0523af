using UnityEngine;
using RalvaVia.Base;
using RalvaVia.Core;
using RalvaVia.ED;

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
