/*
 * Holds a record label; its Start and Init bodies are empty.
 */
using UnityEngine;
using net_pb;

public class AllianceTowerTechRecordList : MonoBehaviour
{
    public UILabel RecordLabel;

    void Start()
    {
    }

    public void Init()
    {
    }
}
