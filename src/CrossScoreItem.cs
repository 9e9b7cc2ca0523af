/*
 * Fills one row of a score list, either as a header row or as a ranked entry. A ranked entry has a
 * rank, two text columns, striping and highlighting of the player's own row.
 */
using UnityEngine;
public class CrossScoreItem : MonoBehaviour
{
    public GameObject Back;
    public UISprite MyBack;
    public UILabel Dec1;
    public UILabel Dec2;
    public UILabel Dec3;

    public void InitTitle(string dec1, string dec2, string dec3)
    {
        Dec1.text = dec1;
        Dec2.text = dec2;
        Dec3.text = dec3;
        // The header hides the rank sprite and always shows the background.
        MyBack.gameObject.SetActive(false);
        Back.SetActive(true);
        Color newcolor = new Color(94/255f, 131/255f, 141/255f, 1f);
        Dec1.color = newcolor;
        Dec2.color = newcolor;
        Dec3.color = newcolor;
    }

    //排名 角色 联盟名
    public void InitScoreItem(string dec1, string dec2, int index,bool isMine = false)
    {
        Dec1.text = index.ToString();
        if (index > 10000)
        {
            Dec1.text = "10000+";
        }
        // Ranks 1 to 3 show sprites PHB-No1 to PHB-No3 at 0.7 scale in place of the number; above
        // 10000 the text reads "10000+".
        if (index <= 3 && index > 0)
        {
            Dec1.gameObject.SetActive(false);
            MyBack.gameObject.SetActive(true);
            MyBack.spriteName = "PHB-No" + index.ToString();
            MyBack.MakePixelPerfect();
            MyBack.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else
        {
            MyBack.gameObject.SetActive(false);  
        }
        Dec2.text = dec1;
        Dec3.text = dec2;

        // Even ranks show the background, giving alternating stripes: rank 4 is striped and rank 5
        // is not. isMine overrides this.
        Back.SetActive(index % 2 == 0);

        if (isMine)
        {
            Back.SetActive(true);
            Back.GetComponent<UISprite>().color = new Color(2 / 255f, 68 / 255f, 102 / 255f, 230 / 255f);
            ///自己 文字的颜色
            Color newColor = new Color(253 / 255f, 149 / 255f, 48 / 255f, 1);
            Dec1.color = newColor;
            Dec2.color = newColor;
            Dec3.color = newColor;
        }
    }

}
