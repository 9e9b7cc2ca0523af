/*
 * Shows an owner's head icon over a world object. Init loads a built-in icon by name and requests
 * the owner's uploaded photo; the photo reply, listened to only while enabled, replaces the
 * texture when it matches the current owner. setPos places and scales the object the same way as
 * WonderBubble.setPos.
 */
using UnityEngine;

using net_pb;

public class WonderHead : MonoBehaviour
{
    public UITexture HeadIcon;

    long curRoldId;//当前拥有者ID
    string curHeadPhotoName;//当前头像名
    bool _IsDownLoadHead = false;

    private Vector3 targetPos;
    private float m_sacle = 1000f;

    void OnEnable()
    {
        Game.Instance.OnS2CGetUploadPhotoEvent += s2cGetUploadPhotoDSuccess;
    }

    void OnDisable()
    {
        Game.Instance.OnS2CGetUploadPhotoEvent -= s2cGetUploadPhotoDSuccess;
       // Clearing the flag makes the next Init re-request the photo, even for the same owner.
       _IsDownLoadHead = false;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(long roleId,string iconName,string uploadName = "")
    {
        // A head that is already visible for the same owner keeps its texture and skips the
        // request.
        if(gameObject.activeSelf && curRoldId==roleId)
        {
            return;
        }

        //拥有者发生变化 请求头像
        if (roleId != curRoldId || !_IsDownLoadHead)
        {
            // A new owner, or a head whose photo is not applied, triggers a photo request; the reply is matched by role id.
            _IsDownLoadHead = false;
            GameSendMsg.C2SGetUploadPhoto(roleId);
        }

        curRoldId = roleId;

        if (HeadIcon != null)
        {
            HeadIcon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + iconName);
        }

        SetHeadActive(true);
    }

    public void SetHeadActive(bool active)
    {
        if(gameObject.activeSelf!=active)
        {
            gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// 下载玩家的头像事件
    /// </summary>
    private void s2cGetUploadPhotoDSuccess(S2CRoleAvatar info)
    {
        // Applies only replies for the current owner, and only once per request; replies for other
        // roles are ignored.
        if(curRoldId == info.roleId&& !_IsDownLoadHead)
        {
            Game.HeadImageDownAndLoadMgr.SetImage(HeadIcon, info.avatar, info.avatarCustom);
            _IsDownLoadHead = true;
        }
    }

    public void setPos(Vector3 goPos)
    {
        if (targetPos == goPos)
            return;
        targetPos = goPos;
        UnityEngine.Vector2 posit = World.Instance.WorldCamera.WorldToScreenPoint(goPos);
        UnityEngine.Vector3 Screen2Pos = WorldInit.Instance.UIMainParent.GetComponent<Camera>().ScreenToWorldPoint(posit);
        float dis = m_sacle / UnityEngine.Vector3.Distance(goPos, World.Instance.WorldCamera.transform.position);
        gameObject.transform.position = Screen2Pos;
        gameObject.transform.localScale = UnityEngine.Vector3.one * UnityEngine.Mathf.Min(1.1f, dis);
    }
}
