/*
 * Lists the items an engineer can use for genius cloning and submits the chosen one. Init follows
 * the member's genius id to its Genius row, then to a GeniusClone row whose ItemGroup string holds
 * '|'-separated item ids, and fills a pooled grid with one GeniusReproductionItem per id. Each
 * cell's click routes to GeniusItemClick, which records the item id and its Arg1 level and writes
 * the description. ClickOK checks the owned count and that level against the member's talent
 * before sending the clone request and closing.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 天才科技左边界面
/// </summary>
    public class GeniusReproductionUI : ComponentBase
    {
        /// <summary>
        /// 天才科技物品Item
        /// </summary>
        public GameObject GridObj;
        /// <summary>
        /// 展示天才物品的详细信息
        /// </summary>
        public UILabel ItemDes;

        PBPeculiarMemberInfo MemberInfo; //当前建筑的当前工程师信息
        /// <summary>
        /// 天才物品Item
        /// </summary>
        GameObject GeniusItemPerfab;
        /// <summary>
        /// Pool of cells created under GridObj; hidden cells are reused by GetGeniusItem rather
        /// than destroyed.
        /// </summary>
        List<GeniusReproductionItem> GeniusItems = new List<GeniusReproductionItem>();

        int SelectLevel; //你选择插入的天才物品品质

        /// <summary>
        /// These ids start at -1, so ClickOK's positive-id check sends nothing until Init and a
        /// selection have set them.
        /// </summary>
        int ItemID = -1;

        int BuildID = -1;

        int MemberID = -1;
        /// <summary>
        /// 初始化至数据
        /// </summary>
        /// <param name="memberInfo">Member info.</param>
        public void Init(PBPeculiarMemberInfo memberInfo)
        {
            GeniusItemPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/PowerArea/GeniusReproductionItem");
             MemberInfo = memberInfo;//当前建筑的当前工程师信息

             BuildID = memberInfo.BulidId;

             MemberID = memberInfo.memberId;
            //通过Id取得全身的天才显示数据
            ExlRow exrow = ExlDataMgr.Genius.GetRowById(memberInfo.geniusId);
            //通过全身的数据取得，天才克隆表的一行数据
            ExlRow exrow1 = ExlDataMgr.GeniusClone.GetRowById((int)exrow.GetRowField(ExlField_Genius.CloneID));
                string ItemsType = exrow1.GetRowField(ExlField_GeniusClone.ItemGroup).ToString();
            //展示的物品分组
            string[] Ids = exrow1.GetRowField(ExlField_GeniusClone.ItemGroup).ToString().Split('|');
            //隐藏所有已有的Item
            for (int i = 0; i < GeniusItems.Count; i++)
            {
                GeniusItems[i].gameObject.SetActive(false);
            }

            //创建，显示新的物品列表
            if (Ids != null)
            {
                for (int i = 0; i < Ids.Length; i++)
                {
                    GeniusReproductionItem fight = GetGeniusItem();
                    // Activating here is required before the next GetGeniusItem call; otherwise
                    // the same inactive cell would be returned for every id.
                    fight.gameObject.SetActive(true);
                    fight.Init(int.Parse(Ids[i]), GeniusItemClick);
                }

            }
            //自动点击第一个
            GeniusItems[0].OnBtnClick();
            // Layout and scroll reset run after all cells are active, so they cover the new list.
            GridObj.GetComponent<UIGrid>().Reposition();
            GridObj.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();


        }
        /// <summary>
        /// 显示新的物品属性
        /// </summary>
        /// <param name="row">Row.</param>
        private void GeniusItemClick(ExlRow row)
        {
            // Clears the highlight on every visible cell; the clicked cell turns its own back on
            // after this returns.
            for (int i = 0; i < GeniusItems.Count; i++)
            {
                if (GeniusItems[i] != null && GeniusItems[i].gameObject.activeSelf)
                {
                    GeniusItems[i].SetSelectActivy(false);
                }
                
            }
            

            // Arg1 serves as the item's level, which ClickOK compares with the member's talent.
            SelectLevel = (int)row.GetRowField(ExlField_Item.Arg1);
            ItemID = (int)row.GetRowField(ExlField_Item.ItemID);

            string GeniusName = ExlDataMgr.GetTranslation(ExlDataMgr.Genius.GetRowById(MemberInfo.geniusId).GetRowField(ExlField_Genius.Name).ToString());//天才的名字

            // Text 2001263 is formatted with the item name, its Arg1 value and the genius name as
            // arguments 0, 1 and 2.
            ItemDes.text = string.Format(ExlDataMgr.GetText(2001263), ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()), row.GetRowField(ExlField_Item.Arg1).ToString(), GeniusName);
        }

        /// <summary>
        /// 获取存在的一个空闲的选择的Item
        /// </summary>
        /// <returns>The compose cell.</returns>
        private GeniusReproductionItem GetGeniusItem()
        {
            // Returns the first inactive cell; only when none exists is a new one instantiated
            // under GridObj and added to the pool.
            for (int i = 0; i < GeniusItems.Count; i++)
            {
                if (GeniusItems[i] != null && !GeniusItems[i].gameObject.activeSelf)
                {
                    return GeniusItems[i];
                }

            }
            //无，则创建
            GameObject FightHeroObj = NGUITools.AddChild(GridObj, GeniusItemPerfab);
            GeniusReproductionItem heroComposeCell = FightHeroObj.GetComponent<GeniusReproductionItem>();
            GeniusItems.Add(heroComposeCell);

            return heroComposeCell; ;
        }

        /// <summary>
        /// 提交
        /// </summary>
        public void ClickOK()
        {

            // The owned count must reach GameConfig arg2 of entry 224; for example owning 2
            // against a threshold of 3 shows message -10106 and stops.
            if (Game.ItemsMgr.ItemOwnCount(ItemID) <  int.Parse(ExlField_GameConfig.GetArg2(224)))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10106);
                return;
            }
            int talent = (int)MemberInfo.talent;

            // A selected level above the member's talent is refused; an equal level passes.
            if (SelectLevel > talent)
            {
                
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127165);
                return;
            }

            // The request is sent only when all three ids are positive, but the window closes
            // either way.
            if (BuildID > 0 && MemberID >0 && ItemID >0)
            {
                  GameSendMsg.C2SPeculiarGeniusClone(BuildID, MemberID, ItemID);
            }
            CloseWindow();
        }

        /// <summary>
        /// 关闭按钮回调
        /// </summary>
        public void CloseWindow()
        {
            WorldUIMain.Instance.CloseWindowsBase();
        }
   
    }
