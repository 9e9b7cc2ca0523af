/*
 * Empty MonoBehaviour; its Start and Update hooks do nothing.
 */
using UnityEngine;

public class CumulativeLoginUI : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
