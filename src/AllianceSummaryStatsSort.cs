/*
 * Holds comparison methods for alliance members, mails, mail list entries and queue entries. Each
 * named method casts both arguments to one message type and throws on any other type. Compare, the
 * IComparer method, returns 0 for every pair, so passing an instance as an IComparer leaves the
 * order unspecified.
 */
using System;
using System.Collections;
using net_pb;

public class AllianceSummaryStatsSort : IComparer
{
	public AllianceSummaryStatsSort()
	{
	}


	public int Compare(Object arg0, Object arg1)
	{
		return 0;
	}

	public int PowerCompare(Object arg0, Object arg1)
	{
		PBAllianceMember left = (PBAllianceMember)arg0;
		PBAllianceMember right = (PBAllianceMember)arg1;
		// Ascending by power.
		return left.power.CompareTo (right.power);
	}
	//按军衔排序
	public int RankCompare(Object arg0, Object arg1){
		PBAllianceMember left = (PBAllianceMember)arg0;
		PBAllianceMember right = (PBAllianceMember)arg1;
		// Negating the comparison sorts by rank in descending order.
		return left.rank.CompareTo (right.rank) * -1;
	}
	public int MailCompare(Object arg0, Object arg1){
		S2CMaillInfo left = (S2CMaillInfo)arg0;
		S2CMaillInfo right = (S2CMaillInfo)arg1;
		// Lower state comes first; within the same state, the larger (newer) time comes first, and
		// equal pairs return 0.
		if (left.state > right.state) {
			return 1;
		} else if (left.state < right.state) {
			return -1;
		} else {
			if (left.time > right.time) {		
				return -1;
			} else if (left.time < right.time) {
				return 1;
			} else {			
				return  0;
			}
		}	
	}
	
	public int MailListCompare(Object arg0, Object arg1){
		 MailList left = (MailList)arg0;
		 MailList right = (MailList)arg1;
		// Uses the same ordering as MailCompare, applied to MailState and CurTime.
		if (left.MailState > right.MailState) {
			return 1;
		} else if (left.MailState < right.MailState) {
			return -1;
		} else {
			if (left.CurTime > right.CurTime) {		
				return -1;
			} else if (left.CurTime < right.CurTime) {
				return 1;
			} else {			
				return  0;
			}
		}	
	}
	//排列综合队列
	public int QueueTimeCompare(Object arg0, Object arg1){
		PBQueueTimeInfo left = (PBQueueTimeInfo)arg0;
		PBQueueTimeInfo right = (PBQueueTimeInfo)arg1;
		// Ascending by queue type.
		return left.type.CompareTo(right.type);
	}
}
