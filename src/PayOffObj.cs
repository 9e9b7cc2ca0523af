/*
 * Shows a bonus-percentage badge from a payShould value and hides it when the value is zero or
 * less.
 */
using UnityEngine;

public class PayOffObj : MonoBehaviour {
	
	public UILabel OffValueLab;
	public UILabel SaleTitleLab;

	public void Init(float payShould)
	{
		if(payShould <= 0.0f)
		{
			OffValueLab.gameObject.SetActive(false);
			if(SaleTitleLab != null)
			{
				SaleTitleLab.transform.localPosition = new Vector3(0.0f,-56.0f,-786.0f);
			}
		}
		else
		{
			OffValueLab.gameObject.SetActive(true);
			// Scales to percent and rounds with Mathf.RoundToInt, so 0.25 gives "+25%" and 0.125
			// gives "+12%", since halves round to even.
			float value = payShould * 100.0f;
			GameDebug.Log("  FullScreenPop InitData should : "+ payShould + ",  value:"+value);
			
			OffValueLab.text = "+" + Mathf.RoundToInt(value).ToString() + "%";
		}
	}

	public void Init(string sPayShould)
	{
		if( string.IsNullOrEmpty(sPayShould) || sPayShould.Equals("0"))
		{
			Init(0.0f);
		}
		else
		{
			Init(float.Parse(sPayShould));
		}
	}
}//PayOffObj
