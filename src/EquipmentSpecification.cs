using UnityEngine;
#if UNITY_EDITOR
using Timer = Base.Timer.STimer;
#else
using Timer = Base.Timer.STimer;
#endif

public class EquipmentSpecification : MonoBehaviour
{
    void Start()
    {
    
    }

    
    void Update()
    {
    
    }
}
