/*
 * Row component created and initialised by PayActivityGiftChooseDetail, one per gift entry.
 */
using UnityEngine;


public class PayActivityGiftChooseList : MonoBehaviour
{
	public void Init(ExlRow line)
	{
	}
}
