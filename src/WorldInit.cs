using UnityEngine;

/// <summary>
/// Root of the main scene: holds the city and world scene roots that WorldUIMain switches between, the UI camera
/// root, the two world-only objects (obj_f1, obj_f2) and the water control that follows the world camera.
/// </summary>
public class WorldInit : MonoBehaviour
{
    public static WorldInit Instance;

    public GameObject My2DCitySceneMainObj;
    public GameObject MyWorldSceneMainObj;
    public GameObject UIMainParent;
    public GameObject obj_f1;
    public GameObject obj_f2;
    public UpdateWaterControl WorldUpdateWaterControl;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
