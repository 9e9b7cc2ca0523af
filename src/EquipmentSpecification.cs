using UnityEngine;

public class EquipmentSpecification : MonoBehaviour
{
    void Start()
    {
    
    }

    
    void Update()
    {
    
    }
}
