/*
 * Holds one iOS purchase: its state, transaction id and receipt, plus a send count that
 * setSendCount overwrites.
 */
namespace Pay
{
	public struct PayCheckIOSInfo
	{
		/** 充值状态 */
		public string transactionState { get; set; }
		/** 充值订单Id */
		public string transactionId { get; set; }
		/** 充值Receipt */
		public string transactionReceipt { get; set; }
		/** 验证次数 */
		public int SendCount { get; set; }

		/** 验证次数 */
		public void setSendCount(int count)
		{
			SendCount = count;
		}
	}
}
