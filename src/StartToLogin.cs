/*
 * Starts loading the Login scene asynchronously as soon as this object starts.
 */
using UnityEngine;
public class StartToLogin : MonoBehaviour
{
    void Start()
    {
        Application.LoadLevelAsync("Login");
    }

    void Update()
    {
    }
}
