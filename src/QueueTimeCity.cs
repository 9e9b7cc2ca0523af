/*
 * Switches a city slot between a free-state view and a running-queue view by activating one child
 * and hiding the other. SetNormalStrct maps its type and ags to a FreeTimeType before starting the
 * free view, and SetInfoStrct hands the queue info and ags to the queue view.
 */
using UnityEngine;
using net_pb;

public class QueueTimeCity : MonoBehaviour
{
        public CommQueueTime commQueue;
        public int TypeInfo;
        public CityFreeTime cityFree;

        /// <summary>
        /// Example: type 1 with ags 2 becomes FREETIME_NEW_REWARD_HELP, and type 1 with any other
        /// ags becomes FREETIME_NEW_REWARD_NORMAL; type 2 with ags 2 becomes
        /// FREETIME_ANTIAERIAL_UNLOCK, and any other pair passes through unchanged.
        /// </summary>
        public void SetNormalStrct(int type = 0, int ags = 0)//type == 1的情况下代表 neworoldRewardType
        {
                if (type == 1)
                {
                        if (ags == 2)
                        {
                                type = (int)FreeTimeType.FREETIME_NEW_REWARD_HELP;
                        }
                        else
                        {
                                type = (int)FreeTimeType.FREETIME_NEW_REWARD_NORMAL;
                        }
                }
                if (type == 2 && ags == 2)
                        type = (int)FreeTimeType.FREETIME_ANTIAERIAL_UNLOCK;
                cityFree.gameObject.SetActive(true);
                cityFree.FreeInit(type);
                commQueue.gameObject.SetActive(false);
        }

        public void SetInfoStrct(PBQueueTimeInfo info = null,int ags = 0)
        {
                commQueue.gameObject.SetActive(true);
                cityFree.gameObject.SetActive(false);
                commQueue.QueueTimeInfo(info,ags);
        }

        private int _changerType;
}
