/*
 * Hands itself to CVBaseUI on Awake; apart from that it only holds two panel references.
 */
using UnityEngine;

public class UpdatePanel : MonoBehaviour
{
	public GameObject CVUpdatePanel;	
	public GameObject _UpdatePanel;
    private void Awake()
    {
        CVBaseUI.Instane.SetUpdateInfo(this);
    }
}
