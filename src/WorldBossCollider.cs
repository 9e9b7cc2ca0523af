using net_pb;
using UnityEngine;

/// <summary>
/// Click box laid over a world boss, which covers more than its own land: a click on it acts as a click on the
/// boss's land. World keeps these in a pool; ResetWorldBossCollider gives one back.
/// </summary>
public class WorldBossCollider : MonoBehaviour
{
    private PBRss bossRes;

    public void InitWorldBossCollider(PBRss res)
    {
        bossRes = res;
        gameObject.SetActive(true);
    }

    public void ResetWorldBossCollider()
    {
        bossRes = null;
        gameObject.SetActive(false);
    }

    void OnClick()
    {
        if (bossRes == null || bossRes.point == null)
        {
            return;
        }
        WorldUnit unit = World.TransformLandToUnit(bossRes.point.x, bossRes.point.y);
        WorldLandData land = World.Instance.GetWorldLandData(unit.x, unit.y);
        if (land != null)
        {
            World.Instance.OnClick(land);
        }
    }
}
