/*
 * Switches the city-attack effect objects on and off; each method skips either single object if it
 * is unassigned.
 */
using UnityEngine;

/// <summary>
/// 进城、大地图动画 特效.
/// </summary>
public class StartAnimationCity : MonoBehaviour
{
	public GameObject CityAttackObj1;
	public GameObject CityAttackObj2;
	
	public GameObject[] CityAttacks;

	public void InitStartAnimationCity()
	{
		if(CityAttackObj1 != null)
		{
			CityAttackObj1.SetActive(false);
		}
		if(CityAttackObj2 != null)
		{
			CityAttackObj2.SetActive(false);
		}
		// After both effects are hidden, this component's own GameObject is deactivated too, and
		// ShowCityAttack does not reactivate it.
		this.gameObject.SetActive(false);
	}
	
	public void ShowCityAttack()
	{
		if(CityAttackObj1 != null)
		{
			CityAttackObj1.SetActive(true);
		}
		if(CityAttackObj2 != null)
		{
			CityAttackObj2.SetActive(true);
		}
	}
	
	public void HideCityAttack()
	{
		//隐藏背景
		if(CityAttackObj1 != null)
		{
			CityAttackObj1.SetActive(false);
		}
		if(CityAttackObj2 != null)
		{
			CityAttackObj2.SetActive(false);
		}
		// Only hiding touches the CityAttacks entries; showing leaves them as they are.
		for(var i = 0; i < CityAttacks.Length; ++i)
		{
			if(CityAttacks[i] != null)
			{
				CityAttacks[i].SetActive(false);
			}
		}
	}
	
}
