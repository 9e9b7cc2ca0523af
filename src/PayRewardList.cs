/*
 * Shows one PBReward as an icon, a description and a count, each taken from RewardTools.
 */
using UnityEngine;


public class PayRewardList : MonoBehaviour
{

    public UITexture IconSpr;
    public UILabel Goldpackage_DescLabel;
    public UILabel GoldPackage_Count;

    void Start()
    {

    }

    public void InitItemList(net_pb.PBReward reward)
    {
        // The icon path is loaded through GameAssetCache.LoadTexture with its default arguments.
        string str = (RewardTools.GetRewardIconPath(reward)).ToString();
        IconSpr.mainTexture = GameAssetCache.LoadTexture(str);
        Goldpackage_DescLabel.text = RewardTools.GetRewardText(reward);
        GoldPackage_Count.text = RewardTools.GetRewardCount(reward).ToString();
    }
}
