/*
 * MonoBehaviour whose Start and Update bodies are both empty.
 */
using UnityEngine;


public class PayActivityGiftgivingDetail : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
