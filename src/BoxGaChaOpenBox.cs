/*
 * An empty MonoBehaviour; Start and Update have no bodies.
 */
using UnityEngine;

public class BoxGaChaOpenBox : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
