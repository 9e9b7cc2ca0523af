/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class EMiracle : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
