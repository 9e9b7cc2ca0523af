/*
 * Assigns a fixed texture asset to each slot of the textures array when the component starts,
 * loading each one through GameAssetCache.
 */
using UnityEngine;

public class StartAnimationWorld : MonoBehaviour
{
    public UITexture[] textures;

    private void Start()
    {
        InitStartAnimation();
    }

    /// <summary>
    /// Indexes 0 through 26 each get one fixed asset path, and several paths repeat. Indexes past
    /// the end of the array are skipped by SetTexture.
    /// </summary>
    private void InitStartAnimation()
    {
       SetTexture(0, "Textures/WroldLand/ResLand/worldres_city1");
        SetTexture(1, "Textures/WroldLand/BaseLand/dashan/word_shan06");
        SetTexture(2, "Textures/WroldLand/BaseLand/dashan/word_shan05");
        SetTexture(3, "Textures/WroldLand/BaseLand/daoyu/world_dikuai10");
        SetTexture(4, "Textures/WroldLand/BaseLand/daoyu/world_dikuai06");
        SetTexture(5, "Textures/WroldLand/BaseLand/dashan/word_shan01");
        SetTexture(6, "Textures/WroldLand/BaseLand/daoyu/world_dikuai02");
        SetTexture(7, "Textures/WroldLand/BaseLand/daoyu/world_dikuai10");
        SetTexture(8, "Textures/WroldLand/BaseLand/daoyu/world_dikuai10");
        SetTexture(9, "Textures/WroldLand/ResLand/worldres_nuclear1");
        SetTexture(10, "Textures/WroldLand/ResLand/worldres_city2");
        SetTexture(11, "Textures/WroldLand/BaseLand/dashan/word_shan06");
        SetTexture(12, "Textures/WroldLand/BaseLand/dashan/word_shan06");
        SetTexture(13, "Textures/WroldLand/BaseLand/dashan/word_shan03");
        SetTexture(14, "Textures/WroldLand/BaseLand/dashan/word_shan05");
        SetTexture(15, "Textures/WroldLand/BaseLand/daoyu/world_dikuai04");
        SetTexture(16, "Textures/WroldLand/BaseLand/daoyu/world_dikuai04");
        SetTexture(17, "Textures/WroldLand/BaseLand/haidi/SJ_shenyuan_06");
        SetTexture(18, "Textures/WroldLand/BaseLand/haidi/SJ_shenyuan_02");
        SetTexture(19, "Textures/WroldLand/BaseLand/haidi/SJ_shenyuan_03");
        SetTexture(20, "Textures/WroldLand/ResLand/world_dh_haidaojidi01");
        SetTexture(21, "Textures/WroldLand/BaseLand/dashan/word_shan03");
        SetTexture(22, "Textures/WroldLand/ResLand/world_sml_haidaojidi02");
        SetTexture(23, "Textures/WroldLand/BaseLand/dashan/word_shan02");
        SetTexture(24, "Textures/WroldLand/BaseLand/daoyu/world_dikuai01");
        SetTexture(25, "Textures/WroldLand/BaseLand/daoyu/world_dikuai09");
        SetTexture(26, "Textures/WroldLand/ResLand/world_dh_haidaojidi03");
    }

    /// <summary>
    /// Ignores an index past the end of textures and an empty slot, so the array may hold fewer
    /// than 27 entries or have gaps.
    /// </summary>
    private void SetTexture(int index, string res)
    {
        if (index < textures.Length && textures[index] != null)
        {
            textures[index].mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true, null, null);
        }
    }
}
