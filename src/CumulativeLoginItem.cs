/*
 * Empty MonoBehaviour; its Start and Update hooks do nothing.
 */
using UnityEngine;

public class CumulativeLoginItem : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
