/*
 * Shows the speed and cargo of a resource-support march. The three resource labels start at 0 and
 * are overwritten by the matching entries in info.rss. The load label sums those entries, with
 * type 2 weighted by 1000.
 */
using UnityEngine;

public class WorldSupportRes : ComponentBase
{
    public UILabel SpeedLabel;//行军速度
    public UILabel LoadNum;//承载
    public UILabel OilNum;//石材
    public UILabel ElecNum;//木材
    public UILabel uraniumNum;//毛皮
    public void InitSupportRes(net_pb.PBMarchInfo info)
    {
        SpeedLabel.text = GameCoinUtil.ToQianFenHaoString(Mathf.RoundToInt(info.speed / float.Parse(ExlField_GameConfig.GetArg2(17)))) + " " + ExlDataMgr.GetText(4901);

        long Allload = 0;

        OilNum.text = GameCoinUtil.ToQianFenHaoString(0);
        ElecNum.text = GameCoinUtil.ToQianFenHaoString(0);
        uraniumNum.text = GameCoinUtil.ToQianFenHaoString(0);

        // Returns true when any rss entry of type 2, 3 or 4 has a non-zero arg1.
        System.Func<net_pb.PBMarchInfo, bool> isshow = (item) =>
          {
              for (int i = 0; i < item.rss.Count; i++)
              {
                  var rss = item.rss[i];
                  if (rss.type == 4 || rss.type == 3 || rss.type == 2)
                  {
                      if (rss.arg1 != 0)
                      {
                          return true;
                      }
                  }
              }
              return false;

          };

        // The cargo is hidden, leaving every label at 0, only when marchType is 23, state is 6 and
        // no non-zero entry exists. Type 4 with 500 plus type 2 with 3 gives a load of 500 + 3000
        // = 3500. If a type appears twice, the load sums both entries but the label keeps the last
        // one.
        if (!(info.marchType == 23 && info.state == 6 && !isshow(info)))
        {
            foreach (var item in info.rss)
            {
                if (item.type == 4)
                {
                    Allload += item.arg1;
                    OilNum.text = GameCoinUtil.ToQianFenHaoString(item.arg1);
                }
                if (item.type == 3)
                {
                    Allload += item.arg1;
                    ElecNum.text = GameCoinUtil.ToQianFenHaoString(item.arg1);
                }
                if (item.type == 2)
                {
                    Allload += item.arg1 * 1000;
                    uraniumNum.text = GameCoinUtil.ToQianFenHaoString(item.arg1);
                }
            }
        }

        LoadNum.text = GameCoinUtil.ToQianFenHaoString(Allload) + " " + ExlDataMgr.GetText(4900);
    }
    public void Close()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
