/*
 * Spawns a fixed set of cloud items under this object and records whether the world-land resource
 * event has arrived. OnEnable and OnDisable pair the event subscription, so the handler is
 * detached whenever the component is off, and disabling also clears MoveStart.
 */
using UnityEngine;

public class CloudsUI : MonoBehaviour {
        
    public GameObject Parent ;
	public float speed = 1f;
    public Camera Cam ;

    int CloudCount;
    Vector3 LastPosition = new Vector3();
    Vector3 CurrentPosition = new Vector3();

    GameObject CloudPrefab ;
    bool MoveStart = false ;
    void Awake ()
    {
        speed = 1f;
        CloudCount = 4;
        CloudPrefab = GameAssetCache.LoadPrefab("Prefabs/World/CloudItem") as GameObject;
        MoveStart = false ;
    }

    // Use this for initialization
    void Start()
    {
    }

     void OnEnable()
     {

         Singleton<Game>.Instance.S2CWorldLandResDataEvt+= RefreshBuildLandData ;
     }
     void OnDisable()
     {
         MoveStart = false ;
         Singleton<Game>.Instance.S2CWorldLandResDataEvt -= RefreshBuildLandData;
     }
     void RefreshBuildLandData(net_pb.S2CRsses reses)
     {
         MoveStart = true ;
     }
	
    void LateUpdate()
    {
    }
    void AddCloudList()
    {
        // Returning when children already exist keeps repeated calls from stacking a second set of
        // clouds.
        if (gameObject.transform.childCount > 0)
        {
            return;
        }

        GameObject Temp = null ;
        for (int i = 0; i < CloudCount; i++)
        {
            Temp = NGUITools.AddChild(gameObject, CloudPrefab) ;
            // Each cloud gets the camera right after creation, before its own Start runs AddCloud.
            Temp.GetComponent<CloudItemUI>().InitCloudItem(Cam);
        }   
    }
}
