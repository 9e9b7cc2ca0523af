/*
 * Fills one row of a ranking list. It is either a header with three captions in a fixed pale
 * color, or a data row showing a rank, two values, a medal sprite for ranks 1 to 3, a stripe on
 * even ranks and a highlight color on the player's own row.
 */
using UnityEngine;

public class ActivityDetailRankItem : MonoBehaviour {
	public GameObject Back;
	public UISprite MyBack;
	public UILabel Dec1;
	public UILabel Dec2;
	public UILabel Dec3;
	public void InitActivityDetailRankItemTitle(string dec1,string dec2,string dec3)
	{
		Dec1.text = dec1;
		Dec2.text = dec2;
		Dec3.text = dec3;
		MyBack.gameObject.SetActive (false);
		Back.SetActive (true);
		// Color components are given as 0–255 values divided by 255.0f to reach Unity's 0–1 range.
		Color col = new Color(186 / 255.0f, 202 / 255.0f, 230 / 255.0f, 1);
		Dec1.color = col;
		Dec2.color = col;
		Dec3.color = col;
	}
	public void InitActivityDetailRankItem(string dec1,string dec2, int index ,bool isMine = false,int maxcount = 0,bool payactivity = false)
	{
		Dec1.text = index.ToString();
		// A maxcount of 0 means no cap was passed, so config entry 191 supplies it; with a cap of
		// 100, index 120 shows as "100+".
		if (maxcount == 0) {
			maxcount = int.Parse(ExlField_GameConfig.GetArg1 (191));
		}
		if (payactivity) {
			Dec1.text = ExlDataMgr.GetText(2000854);
		}
		else if (index > maxcount) {
			Dec1.text = maxcount+"+";
		}
		if (index <= 3 && index > 0) {
			Dec1.gameObject.SetActive(false);
			MyBack.gameObject.SetActive(true);
			MyBack.spriteName = "paihang"+index.ToString();
			MyBack.MakePixelPerfect();
			MyBack.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		}else
		{
			Dec1.gameObject.SetActive(true);
			MyBack.gameObject.SetActive(false);
		}
		
		Dec2.text = dec1;
		Dec3.text = dec2;
		// Even ranks show the stripe; isMine below forces it on.
		Back.SetActive(index%2==0);
		if (isMine) {
			Back.SetActive(true);
			Back.GetComponent<UISprite>().color = new Color(2/255.0f, 68/255.0f, 102/255.0f, 121/255.0f);
			Color col = new Color(253/255.0f,149/255.0f,48/255.0f, 1);
			Dec1.color = col;
			Dec2.color = col;
			Dec3.color = col;
		} else {
			Back.GetComponent<UISprite>().color = new Color(62/255.0f, 171/255.0f, 248/255.0f,121/255.0f);
			Color col = new Color(132/255.0f, 248/255.0f, 1, 1);
			Dec1.color = col;
			Dec2.color = col;
			Dec3.color = col;
		}

	}
}
