/*
 * Queues and displays short on-screen tip popups built from the Cue table, and also drives a
 * scrolling notice and chest detail windows. Show looks up a Cue row and fills the shared fields
 * (TipId, Title, Desc, IconImg, QuaImg, Type, Tipline) according to the row's IconType and its
 * string arguments. It then snapshots those fields into a TipMessage appended to tipList, and
 * starts display if nothing is showing. GetTipMes and InitMessageBox push the shared fields into
 * the single TipMessageUI instance. When that popup finishes, the UI calls OnTipsDestroy, which
 * drops the head of tipList, reloads the fields from the next entry and shows it. The static
 * SingleAddValue flag marks that a tip is on screen, and the UI clears it when it hides.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TipMessageMgr : Singleton<TipMessageMgr>
{

    public TipMessageMgr() { }

    /// <summary>
    /// The one popup instance, created on first display by InitMessageBox and reused for every
    /// later tip; it is deactivated rather than destroyed between tips.
    /// </summary>
    public TipMessageUI SingleTipMUI;

    private GameObject prefab;
    private GameObject parent;

    /// <summary>
    /// Created on first use by ShowNotice under the UICamera object and reused afterwards.
    /// </summary>
    public GameObject NoticeObj;

    /// <summary>
    /// True while a tip is on screen; Show only starts display when it is false, so later tips wait
    /// in tipList. GetTipMes sets it and TipMessageUI clears it on hide or disable.
    /// </summary>
    public static bool SingleAddValue = false;

    /// <summary>
    /// Working state for the tip being built or shown: Show writes these, OnTipsDestroy reloads
    /// them from the queue head, and InitMessageBox passes them to the UI. A field that a call does
    /// not write keeps the previous tip's value, as QuaImg does for types that never set it.
    /// </summary>
    public int TipId;
    private string Title;
    private string Desc;
    private string IconImg;
    public string QuaImg;
    private GameObject ParentObj;
    private ExlRow Tipline;
    private int Type;

    /// <summary>
    /// Pending tips in arrival order; index 0 is the one currently on screen, and OnTipsDestroy
    /// removes it when its popup closes.
    /// </summary>
    public List<TipMessage> tipList = new List<TipMessage>();

    /// <summary>
    /// Stores the text and hides any open tip popup; it neither queues nor displays anything
    /// itself.
    /// </summary>
    public void ShowTop(string messageStr)
    {
        this.Desc = messageStr;

        ClearOtherBox_bw();
    }

    /// <summary>
    /// Returns at once for empty text or a count below 1. On first use the notice object is
    /// created; on later uses an inactive notice is reactivated with a sideways scale-in. In both
    /// cases InitNotice receives the text, repeat count and interval.
    /// </summary>
    public void ShowNotice(string des, int count = 1, float interval = 0.1f)
    {
        if (string.IsNullOrEmpty(des) || count < 1)
            return;

        if (NoticeObj == null)
        {
            GameObject prefabObj = GameAssetCache.LoadPrefab("Prefabs/TipBox/Notice", false, true, true, null) as GameObject;
            GameObject UICamera = GameObject.Find("UICamera");
            if (UICamera != null)
                NoticeObj = NGUITools.AddChild(UICamera, prefabObj);
        }
        else if (!NoticeObj.activeSelf)
        {

            TweenScale ts = NoticeObj.GetComponent<TweenScale>();

            // Scale X tweens from 0 to 1 while Y and Z keep their current values, so the notice
            // opens horizontally.
            ts.from = new Vector3(0f, ts.gameObject.transform.localScale.y, ts.gameObject.transform.localScale.z);
            ts.to = new Vector3(1f, ts.gameObject.transform.localScale.y, ts.gameObject.transform.localScale.z);

            // When the tween ends, NGUI sends a BeginNotice message to the notice object itself.
            ts.callWhenFinished = "BeginNotice";
            ts.eventReceiver = NoticeObj;

            // Resetting before playing restarts the tween from X = 0 even if it has run before.
            ts.ResetToBeginning();
            ts.PlayForward();

            NoticeObj.SetActive(true);
        }
        Notice notice = NoticeObj.GetComponent<Notice>();
        notice.InitNotice(des, count, interval);
    }

    /// <summary>
    /// Formats the Cue text for tipId with the arguments into Desc and closes the open popup;
    /// ignored before the game state is entered or when the Cue row is missing.
    /// </summary>
    public void ShowTop(int tipId, List<string> arrayStr)
    {
        if (!Game.Instance.EnterGameState)
            return;
        ExlRow excRow = ExlDataMgr.Cue.GetRowById(tipId);
        if (excRow != null)
        {
            string desc = ExlDataMgr.GetTranslation(excRow.GetRowField(ExlField_Cue.CueText).ToString());
            Desc = FString.Format(desc, arrayStr.ToArray());
            ClearOtherBox_bw();

        }
    }

    /// <summary>
    /// Deactivating the popup fires TipMessageUI.OnDisable, which clears SingleAddValue; tipList is
    /// not touched.
    /// </summary>
    private void ClearOtherBox_bw()
    {

        if (SingleTipMUI != null && SingleTipMUI.gameObject.activeSelf)
        {
            if (SingleTipMUI == null)
            {
            }
            if (SingleTipMUI.gameObject.activeSelf)
            {

            }
            SingleTipMUI.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the current fields unless a tip is already up. The flag is set before InitMessageBox
    /// and rolled back if no popup exists or it stayed inactive, for example when CenterCityUI is
    /// not available, so a later Show can try again.
    /// </summary>
    private void GetTipMes()
    {
        if (!SingleAddValue)
        {
            SingleAddValue = true;
            InitMessageBox();
            if (SingleTipMUI == null || !SingleTipMUI.gameObject.activeSelf)
            {
                SingleAddValue = false;
            }
        }
    }

    /// <summary>
    /// Called by TipMessageUI after a popup closes. Removes the finished head of tipList, copies
    /// the next entry into the working fields and displays it; with an empty queue it only clears
    /// the flag. Example: with tips A and B queued, A closing leaves [B], and B is shown.
    /// </summary>
    public void OnTipsDestroy(bool juesDel = false)
    {
        if (tipList.Count <= 0)
        {
            SingleAddValue = false;
            return;
        }
        tipList.Remove(tipList[0]);

        if (tipList.Count > 0)
        {
            TipMessage tm = tipList[0];

            TipId = tm.TipId;
            Title = tm.TipTitle;
            Desc = tm.TipDesc;
            IconImg = tm.TipIconImg;
            QuaImg = tm.TipQuaImg;
            Type = tm.TipType;
            Tipline = tm.TipTipline;
            GetTipMes();
        }
        else
        {
            SingleAddValue = false;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Loads the prefab and finds the parent once each; without a parent nothing is created or
    /// shown. The popup is instantiated once under the city UI at local Y 535, keeping X and Z from
    /// the prefab.
    /// </summary>
    private void InitMessageBox()
    {
        if (prefab == null)
        {
            prefab = GameAssetCache.LoadPrefab("Prefabs/TipBox/TipMessageUI", false, true, true, null) as GameObject;
        }

        if (parent == null)
        {
            parent = WorldUIMain.Instance.CenterCityUI;
        }

        if (parent != null)
        {
            if (Singleton<TipMessageMgr>.instance.SingleTipMUI == null)
            {
                GameObject GO = NGUITools.AddChild(parent, prefab);
                Vector3 localVec = GO.transform.localPosition;
                GO.transform.localPosition = new Vector3(localVec.x, 535, localVec.z);

                Singleton<TipMessageMgr>.instance.SingleTipMUI = GO.GetComponent<TipMessageUI>();
            }

            if (SingleTipMUI != null)
            {
                // The popup is filled before being activated on every display, so content, sound
                // and fade-in restart for each tip.
                SingleTipMUI.InitTipMessage(TipId, Title, Desc, IconImg, QuaImg, Type, Tipline);
                if (!Singleton<TipMessageMgr>.instance.SingleTipMUI.gameObject.activeSelf)
                {
                    Singleton<TipMessageMgr>.instance.SingleTipMUI.gameObject.SetActive(true);
                }
            }
        }

    }
    /// <summary>
    /// Builds one tip from the Cue row for tipId. Title and the raw text come from the row, and
    /// IconType selects how arrayStr becomes Desc and which icon and quality background are used.
    /// Entries read as ids go through int.Parse, so they must be numeric. Nothing happens before
    /// the game state is entered.
    /// </summary>
    public void Show(int tipId, List<string> arrayStr, int itemid = 0)
    {
        if (!Game.Instance.EnterGameState)
            return;
        ExlRow excRow = ExlDataMgr.Cue.GetRowById(tipId);
        if (excRow != null)
        {
            TipId = tipId;
            Title = ExlDataMgr.GetTranslation(excRow.GetRowField(ExlField_Cue.CueTitle).ToString());

            string desc = ExlDataMgr.GetTranslation(excRow.GetRowField(ExlField_Cue.CueText).ToString());
            Type = (int)excRow.GetRowField(ExlField_Cue.IconType);
            // Plain text tips: the arguments fill the text, and the icon path is the row's Res
            // field.
            if (Type == 0)
            {
                // For these tip ids, each non-empty numeric argument is replaced by the translated
                // QuestArg name with that id, other text is kept and empty entries are dropped;
                // e.g. {"5", "", "x"} becomes {name of QuestArg row 5, "x"}.
                if (tipId.Equals(28) || tipId.Equals(30) || tipId.Equals(32) || tipId.Equals(34))
                {
                    List<string> argsList = new List<string>();
                    int questArgID = 0;
                    foreach (string arg in arrayStr)
                    {
                        if (!string.IsNullOrEmpty(arg))
                        {
                            if (int.TryParse(arg, out questArgID))
                            {
                                argsList.Add(ExlDataMgr.GetTranslation(ExlDataMgr.QuestArg.GetRowById(questArgID).GetRowField(ExlField_DailyQuestArg.Name).ToString()));
                            }
                            else
                            {
                                argsList.Add(arg);
                            }
                        }
                    }
                    Desc = string.Format(desc, argsList.ToArray());
                }
                else if (TipId == 66)
                {
                    // With only one argument, the second placeholder is left empty.
                    if (arrayStr.Count > 0)
                    {
                        Desc = string.Format(desc, arrayStr[0], arrayStr.Count > 1 ? arrayStr[1] : string.Empty);
                    }
                }
                else
                {
                    Desc = string.Format(desc, arrayStr.ToArray());
                }
                IconImg = excRow.GetRowField(ExlField_Cue.Res).ToString();
            }
            else if (Type == 1)
            {
                // Item tips: arrayStr[0] is an item id and the optional arrayStr[1] a count.
                // IconImg stays "0" and Desc stays the raw text if the item row is missing.
                IconImg = "0";
                Desc = desc;
                string s = string.Empty;
                int itemCount = 0;
                int itemId = -1;
                Desc = desc;
                if (arrayStr.Count > 0)
                {
                    if (arrayStr.Count > 0)
                    {
                        itemId = int.Parse(arrayStr[0]);
                        if (arrayStr.Count > 1)
                        {
                            itemCount = int.Parse(arrayStr[1]);
                        }
                    }
                    ExlRow excItemRow = ExlDataMgr.Item.GetRowById(itemId);
                    if (excItemRow != null)
                    {
                        // Counts other than 0 and 1 are formatted into the item name itself: id
                        // 100 with count 5 gives the name formatted with 5, while count 1 or no
                        // count gives the bare name.
                        if (itemCount != 0 && itemCount != 1)
                        {
                            s = string.Format(ExlDataMgr.GetTranslation(excItemRow.GetRowField(ExlField_Item.ItemName).ToString()), itemCount);
                        }
                        else
                        {
                            s = ExlDataMgr.GetTranslation(excItemRow.GetRowField(ExlField_Item.ItemName).ToString());
                        }
                        Desc = FString.Format(desc, s);
                        IconImg = excItemRow.GetRowField(ExlField_Item.Res).ToString();
                        QuaImg = GameAssetCache.GetQualityTipBg((int)excItemRow.GetRowField(ExlField_Item.ItemQuality));
                    }
                }
            }
            else if (Type == 2)
            {
                // arrayStr[0] is an alliance gift id; with no arguments the name is empty and id 0
                // is used for the icon.
                string topOrderBonusAndMemberName = string.Empty;
                int topOrderBonusID = 0;
                if (arrayStr.Count > 0)
                {
                    topOrderBonusID = int.Parse(arrayStr[0]);
                    topOrderBonusAndMemberName = ExlField_AllianceGift.GetGiftName(topOrderBonusID);
                }
                Desc = FString.Format(desc, topOrderBonusAndMemberName);
                IconImg = ExlField_AllianceGift.GetGiftIcon(topOrderBonusID);
            }
            else if (Type == 3)
            {
                // Building tips: the building name fills the text first, then a second argument,
                // if any, is applied in a second formatting pass over the result.
                int buildingId = 0;
                string buildingName = string.Empty;
                if (arrayStr.Count > 0)
                {
                    buildingId = int.Parse(arrayStr[0]);
                    buildingName = ExlField_Building.GetBuildingName(buildingId);
                }
                Desc = FString.Format(desc, buildingName);
                if (arrayStr.Count > 1)
                {
                    Desc = FString.Format(Desc, arrayStr[1].ToString());
                }
                IconImg = ExlField_Building.GetBuildingIcon(buildingId);
            }
            else if (Type == 4)
            {
                // arrayStr[0] is a skill type id whose name and icon are used; id 0 is used when
                // it is absent.
                int academicId = 0;
                string academicTilte = string.Empty;
                if (arrayStr.Count > 0)
                {
                    academicId = int.Parse(arrayStr[0]);
                    academicTilte = ExlField_SkillType.GetSkillName(academicId);
                }
                Desc = FString.Format(desc, academicTilte);
                IconImg = ExlField_SkillType.GetSkillIcon(academicId);
            }
            else if (Type == 5)
            {
                // Ship tips need at least two arguments. A first value of -1 selects the form {-1,
                // shipId, nameId}: arrayStr[1] gives the icon and is printed as is, and
                // arrayStr[2] gives the name. Otherwise arrayStr[0] is the ship id and arrayStr[1]
                // the second text value.
                if (int.Parse(arrayStr[0]) == -1)
                {
                    int shipId = 0;
                    string shipName = string.Empty;
                    if (arrayStr.Count > 0)
                    {
                        shipId = int.Parse(arrayStr[1]);
                        shipName = ExlField_Ship.GetShipName(int.Parse(arrayStr[2]));
                    }
                    Desc = FString.Format(desc, new string[] { arrayStr[1], shipName });
                    IconImg = ExlField_Ship.GetShipIcon(shipId);

                    // An Unlock row with UnlockType 1 whose SorWID equals the ship id overrides
                    // the icon. The loop does not stop at a match, so the last matching row wins.
                    for (int i = 0; i < ExlDataMgr.Unlock.GetRowCount(); i++)
                    {
                        ExlRow e = ExlDataMgr.Unlock.GetRowByIndex(i);
                        if (shipId == (int)e.GetRowField(ExlField_Unlock.SorWID) && (int)e.GetRowField(ExlField_Unlock.UnlockType) == 1)
                        {
                            IconImg = e.GetRowField(ExlField_Unlock.Res).ToString();
                        }
                    }
                }
                else
                {
                    int shipId = 0;
                    string shipName = string.Empty;
                    if (arrayStr.Count > 0)
                    {
                        shipId = int.Parse(arrayStr[0]);
                        shipName = ExlField_Ship.GetShipName(shipId);
                    }
                    Desc = FString.Format(desc, new string[] { shipName, arrayStr[1] });
                    IconImg = ExlField_Ship.GetShipIcon(shipId);

                    // Same Unlock override as above, using the ship id from arrayStr[0].
                    for (int i = 0; i < ExlDataMgr.Unlock.GetRowCount(); i++)
                    {
                        ExlRow e = ExlDataMgr.Unlock.GetRowByIndex(i);
                        if (shipId == (int)e.GetRowField(ExlField_Unlock.SorWID) && (int)e.GetRowField(ExlField_Unlock.UnlockType) == 1)
                        {
                            IconImg = e.GetRowField(ExlField_Unlock.Res).ToString();
                        }
                    }
                }

            }
            else if (Type == 6)
            {
                // Without arguments this returns before the queueing step, so no tip is displayed.
                if (arrayStr.Count <= 0)
                {
                    Desc = desc;
                    IconImg = "0";
                    return;
                }

                // arrayStr[0] is compared with each Buff row's BoostsID. The first match supplies
                // the Buff ID used for title and icon, 0 is used when none matches, and null rows
                // are skipped.
                int BuffId = int.Parse(arrayStr[0]);
                int buffIndexId = 0;
                for (int i = 0; i <= ExlDataMgr.Buff.GetRowCount(); i++)
                {
                    ExlRow exRow = ExlDataMgr.Buff.GetRowByIndex(i);
                    if (exRow != null)
                    {
                        int buffTypeId = (int)exRow.GetRowField(ExlField_Buff.BoostsID);
                        if (buffTypeId == BuffId)
                        {
                            buffIndexId = (int)exRow.GetRowField(ExlField_Buff.ID);
                            break;
                        }
                    }
                }
                string buffTitle = ExlField_Buff.GetTitle(buffIndexId);

                Desc = string.Format(desc, buffTitle);
                IconImg = ExlField_Buff.GetIcon(buffIndexId);
            }
            else if (Type == 7)
            {
                // As with type 6, nothing is queued when there are no arguments.
                if (arrayStr.Count <= 0)
                {
                    Desc = desc;
                    IconImg = "0";
                    return;
                }

                // arrayStr[0] is a hero skill id. A second argument is applied in a second
                // formatting pass, and the quality background comes from the skill's own row.
                int heroSkillID = int.Parse(arrayStr[0]);
                string heroSkillTitle = ExlField_CVSkillType.GetHeroSkillName(heroSkillID);
                Desc = FString.Format(desc, heroSkillTitle);

                ExlRow tipSkillRow = ExlDataMgr.CVSkillType.GetRowById(heroSkillID);

                if (arrayStr.Count > 1)
                {
                    Desc = FString.Format(Desc, arrayStr[1].ToString());
                }

                IconImg = ExlField_CVSkillType.GetHeroSkillIcon(heroSkillID);
                QuaImg = GameAssetCache.GetQualityBg((int)tipSkillRow.GetRowField(ExlField_CVSkillType.SkillQuality));
            }
            else if (Type == 8)
            {
                // All arguments fill the text, and arrayStr[1], when present, is used directly as
                // the icon path.
                Desc = FString.Format(desc, arrayStr.ToArray());
                if (arrayStr.Count > 1)
                {
                    IconImg = arrayStr[1];
                }
            }
            else if (Type == 9)
            {
                // arrayStr[0] selects relation 1, 2 or 3, each with its own text and icon; any
                // other value, or no argument, leaves both empty.
                string s = string.Empty;
                int relation = 0;
                IconImg = string.Empty;
                if (arrayStr.Count > 0)
                {
                    relation = int.Parse(arrayStr[0]);
                }
                switch (relation)
                {
                    case 1:
                        s = ExlDataMgr.GetText(1067);
                        IconImg = "Textures/NewCommonIcons/SJ-favorite";
                        break;
                    case 2:
                        s = ExlDataMgr.GetText(1068);
                        IconImg = "Textures/NewCommonIcons/SJ-friendly";
                        break;
                    case 3:
                        s = ExlDataMgr.GetText(1069);
                        IconImg = "Textures/NewCommonIcons/SJ-enemy";
                        break;
                }
                Desc = FString.Format(desc, s);
            }
            else if (Type == 10)
            {

                // Airplane tips: arrayStr[0] is a plane id, and when its row exists it replaces
                // TipId and supplies the name and icon.
                IconImg = "0";
                Desc = desc;
                string s = string.Empty;
                int itemId = 0;
                if (arrayStr.Count > 0)
                {

                    if (arrayStr.Count > 0)
                    {
                        itemId = int.Parse(arrayStr[0]);
                    }

                    ExlRow excItemRow = ExlDataMgr.AirPlane.GetRowById(itemId);
                    if (excItemRow != null)
                    {
                        TipId = itemId;
                        s = ExlDataMgr.GetTranslation(excItemRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
                        IconImg = excItemRow.GetRowField(ExlField_AirPlane.Res).ToString();

                    }
                    int arg_planechipQua = -1;
                    // Each AirPlaneMake row lists plane ids as comma-separated text; a row whose
                    // list contains the id supplies ChipQua, e.g. "3,7,12" matches id 7 but not 1.
                    // The outer loop keeps scanning, so the last matching row wins, and QuaImg
                    // changes only for a positive value.
                    for (int i = 0; i < ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
                    {
                        excItemRow = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
                        List<string> strList = new List<string>(excItemRow.GetRowField(ExlField_AirPlaneMake.MakePlaneID).ToString().Split(','));
                        for (int j = 0; j < strList.Count; j++)
                        {
                            if (strList.Contains(itemId.ToString()))
                            {
                                arg_planechipQua = (int)excItemRow.GetRowField(ExlField_AirPlaneMake.ChipQua);
                                break;
                            }
                        }
                    }
                    if (arg_planechipQua > 0)
                    {
                        QuaImg = Game.AirPlaneMgr.ShowQualBackgroundSpr(arg_planechipQua);
                    }
                }
                Desc = FString.Format(desc, s);
            }
            else if (Type == 11)
            {
                // Quest tips: arrayStr[0] is an EmpireQuest id. TipId still holds the Cue id at
                // this point and chooses between the quest name (28) and a reward summary (29).
                // After that choice it is replaced by the quest id.
                string s = string.Empty;
                int questId = 0;
                Desc = null;
                if (arrayStr.Count > 0)
                {

                    if (arrayStr.Count > 0)
                    {
                        questId = int.Parse(arrayStr[0]);
                    }

                    ExlRow excRow_ = ExlDataMgr.EmpireQuest.GetRowById(questId);

                    if (excRow_ != null)
                    {

                        if (TipId == 28)
                        {
                            s = ExlDataMgr.GetTranslation(excRow_.GetRowField(ExlField_EmpireQuest.EmpireQuestName).ToString());
                        }
                        else if (TipId == 29)
                        {
                            string moneyReward1 = null;
                            string moneyReward2 = null;
                            string moneyReward3 = null;
                            string moneyReward4 = null;
                            string moneyReward5 = null;
                            List<net_pb.PBReward> rewardList = new List<net_pb.PBReward>();
                            // Each resource reward above zero adds "label*amount " and a zero
                            // reward adds nothing; e.g. RewardGold 500 and RewardOil 0 contribute
                            // "<text>*500 " and an empty string.
                            if ((int)excRow_.GetRowField(ExlField_EmpireQuest.RewardGold) > 0)
                            {
                                moneyReward1 = ExlDataMgr.GetText(1081) + "*" + excRow_.GetRowField(ExlField_EmpireQuest.RewardGold).ToString() + " ";
                            }
                            else
                            {
                                moneyReward1 = string.Empty;
                            }
                            if ((int)excRow_.GetRowField(ExlField_EmpireQuest.RewardEnergy) > 0)
                            {
                                moneyReward2 = ExlDataMgr.GetText(11) + "*" + excRow_.GetRowField(ExlField_EmpireQuest.RewardEnergy).ToString() + " ";
                            }
                            else
                            {
                                moneyReward2 = string.Empty;
                            }
                            if ((int)excRow_.GetRowField(ExlField_EmpireQuest.RewardOil) > 0)
                            {
                                moneyReward3 = ExlDataMgr.GetText(10) + "*" + excRow_.GetRowField(ExlField_EmpireQuest.RewardOil).ToString() + " ";
                            }
                            else
                            {
                                moneyReward3 = string.Empty;
                            }
                            if ((int)excRow_.GetRowField(ExlField_EmpireQuest.RewardUranium) > 0)
                            {
                                moneyReward4 = ExlDataMgr.GetText(14) + "*" + excRow_.GetRowField(ExlField_EmpireQuest.RewardUranium).ToString() + " ";
                            }
                            else
                            {
                                moneyReward4 = string.Empty;
                            }
                            if ((int)excRow_.GetRowField(ExlField_EmpireQuest.RewardItem) > 0)
                            {
                                int itemRewardId = (int)excRow_.GetRowField(ExlField_EmpireQuest.RewardItem);
                                // The item reward is also packed into a PBReward with type 7, the
                                // item id as arg1 and Num as arg2. The list passed to ItemUpDate
                                // is empty when there is no item reward.
                                net_pb.PBReward tempItem = new net_pb.PBReward();
                                tempItem.arg1 = itemRewardId;
                                tempItem.type = 7;
                                ExlRow excItemRow = ExlDataMgr.Item.GetRowById(itemRewardId);
                                moneyReward5 = ExlDataMgr.GetTranslation(excItemRow.GetRowField(ExlField_Item.ItemName).ToString()) + "*" + excRow_.GetRowField(ExlField_EmpireQuest.Num).ToString();
                                tempItem.arg2 = (int)excRow_.GetRowField(ExlField_EmpireQuest.Num);
                                rewardList.Add(tempItem);
                            }
                            else
                            {
                                moneyReward5 = string.Empty;
                            }
                            Game.Instance.IsOpenByLevelUp = false;
                            Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(rewardList, 0f, false, 1f);
                            s = moneyReward1 + moneyReward2 + moneyReward3 + moneyReward4 + moneyReward5;
                            }
                        // The UI uses this quest id to look up the quest's quality background when
                        // IconType is 11.
                        TipId = questId;
                        IconImg = excRow_.GetRowField(ExlField_EmpireQuest.QuestIcon).ToString();
                    }
                }

                Desc = FString.Format(desc, s);
            }
            else if (Type == 12)
            {
                // arrayStr[0] is a CVData id that replaces TipId; the icon is its BodyRes, and the
                // quality background comes from the item named by CVPieceID. Desc is formatted
                // only when an argument is given and otherwise stays null.
                string s = string.Empty;
                int arg_cvid = 0;
                Desc = null;
                if (arrayStr.Count > 0)
                {

                    if (arrayStr.Count > 0)
                    {
                        arg_cvid = int.Parse(arrayStr[0]);
                    }

                    ExlRow excRow_ = ExlDataMgr.CVData.GetRowById(arg_cvid);

                    if (excRow_ != null)
                    {
                        TipId = arg_cvid;
                        s = ExlDataMgr.GetTranslation(excRow_.GetRowField(ExlField_CVData.CVName).ToString());
                        IconImg = excRow_.GetRowField(ExlField_CVData.BodyRes).ToString();
                        excRow_ = ExlDataMgr.Item.GetRowById((int)excRow_.GetRowField(ExlField_CVData.CVPieceID));
                        QuaImg = GameAssetCache.GetQualityTipBg((int)excRow_.GetRowField(ExlField_Item.ItemQuality));
                    }

                    Desc = FString.Format(desc, s);
                }
            }

            // The UI reads Tipline for the sound and for its IconType, ResType and IconQuality
            // choices.
            Tipline = excRow;
        }

        // Snapshots the working fields into a queue entry. This also runs when the Cue row is
        // missing, and then the entry carries the fields' current values.
        TipMessage tm = new TipMessage();
        tm.TipId = TipId;
        // Title is copied only when it is not null; otherwise the entry's TipTitle is left
        // unassigned.
        if (Title != null)
        {
            tm.TipTitle = Title;
        }
        tm.TipDesc = Desc;
        tm.TipIconImg = IconImg;
        tm.TipType = Type;
        tm.TipTipline = Tipline;
        tm.TipQuaImg = QuaImg;

        if (tipList != null)
        {
            tipList.Add(tm);
        }
        tm = null;
        // Display starts only if no tip is on screen; otherwise this entry waits until
        // OnTipsDestroy reaches it.
        if (!SingleAddValue)
        {
            GetTipMes();
        }

    }

    /// <summary>
    /// Opens a detail window for a chest id according to its ShowType: 1 or 3 open the genius info
    /// window, which also receives the type, and 2 opens the item info window. Returns false
    /// without opening anything for other values or an unknown id.
    /// </summary>
    public bool CanShowGeniusAndItemBox(int itemId)
    {
        ExlRow curChestData = ExlDataMgr.Chest.GetRowById(itemId);
        if (curChestData != null)
        {
            int showType = (int)curChestData.GetRowField(ExlField_Chest.ShowType);
            if (showType == 1 || showType == 3)
            {
                ComponentBase box = WorldUIMain.Instance.OpenWindowsBase("Prefabs/TipBox/TipsGeniusInfosUI", 0);
                TipsGeniusInfosUI gd = (TipsGeniusInfosUI)box;
                gd.Initial(itemId, showType);
                return true;
            }
            else if (showType == 2)
            {
                ComponentBase box = WorldUIMain.Instance.OpenWindowsBase("Prefabs/TipBox/TipsItemInfosUI", -800);
                TipsItemInfosUI d = (TipsItemInfosUI)box;
                d.Initial(itemId);
                return true;
            }
        }
        return false;
    }

}
