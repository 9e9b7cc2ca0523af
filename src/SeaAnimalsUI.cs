/*
 * Spawns bird items and underwater animals as children of this object, and records whether the
 * world-land resource event has arrived. Awake loads both prefabs and sets the counts to 10 birds
 * and 0 underwater animals, so the second spawn loop adds nothing unless FishCout is raised.
 * OnEnable subscribes the handler, and OnDisable removes it and clears MoveStart.
 */
using UnityEngine;

public class SeaAnimalsUI : MonoBehaviour {
        
    public GameObject Parent ;
	public float speed = 1f;
    public Camera Cam ;

    int BirldsCount;
    int FishCout;
    Vector3 LastPosition = new Vector3();
    Vector3 CurrentPosition = new Vector3();

    GameObject AnimalPrefab ;
    GameObject UnderWaterAnimalPrefab ;
    bool MoveStart = false ;
    void Awake ()
    {
        speed = 1f;
        BirldsCount = 10;
        FishCout = 0;
        AnimalPrefab = GameAssetCache.LoadPrefab("Prefabs/World/SeaAnimalsItemUI") as GameObject;
        UnderWaterAnimalPrefab = GameAssetCache.LoadPrefab("Prefabs/World/SeaUnderWaterAnimals") as GameObject;
        MoveStart = false ;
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
        // Existing children stop a second batch from being added.
        if (gameObject.transform.childCount > 0)
        {
            return;
        }

        GameObject Temp = null ;
        for (int i = 0; i < BirldsCount; i++)
        {
            Temp = NGUITools.AddChild(gameObject, AnimalPrefab) ;
            // Each item receives the camera right after creation, before its Start needs it.
            Temp.GetComponent<SeaAnimalsItemUI>().InitSeaAnimalsItemUI(Cam);
        }
        for (int i = 0; i < FishCout; i++)
        {
            Temp = NGUITools.AddChild(gameObject, UnderWaterAnimalPrefab);
            Temp.GetComponent<SeaUnderWaterAnimals>().InitSeaUnderWaterAnimals(Cam);
        }
    }
}
