/*
 * Routes each incoming server message to a handler chosen by its integer message id, looked up in
 * the shared _MsgHandles dictionary. Each handler rewinds the message body, deserializes it as a
 * protobuf type and passes the result to a game manager reached through Game. GameMessageProcess
 * is the entry point: it checks for a null message or body, finds the handler, invokes it, and
 * logs instead of rethrowing any failure.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 消息处理类
/// </summary>
public partial class GameProcessMsg : IGameProcess_bw
{
    /// <summary>
    /// 绑定的处理方法
    /// </summary>
    private Dictionary<int, GameProcessHandler> _MsgHandles;


    //帮派Boss击杀排名
    private void S2CAllianceBossKillTimeRank(MessageStruct message)
    {
        // Same pattern as every handler here: decode the body into the protobuf type the server
        // sent for this id, then forward it so the manager updates its own state.
        net_pb.S2CAllianceBossKillTimeRank msg = DeSerializeProtocol<net_pb.S2CAllianceBossKillTimeRank>(message);
        Game.AlliancesBossMgr.ProcessS2CAllianceBossKillTimeRank(msg);
    }

    //累计登入
    private void S2CThirtyDayRewardInto(MessageStruct message)
    {
        net_pb.S2CThirtyDayRewardInto msg = DeSerializeProtocol<net_pb.S2CThirtyDayRewardInto>(message);
        Game.AccumulativeLoginMgr.ProcessS2CThirtyDayRewardInto(msg);
    }

    /// <summary>
    /// Registered separately from S2CThirtyDayRewardInto, so each message id maps to its own
    /// manager method.
    /// </summary>
    private void S2CThirtyDayReward(MessageStruct message)
    {
        net_pb.S2CThirtyDayReward msg = DeSerializeProtocol<net_pb.S2CThirtyDayReward>(message);
        Game.AccumulativeLoginMgr.ProcessS2CThirtyDayReward(msg);
    }

    //扭蛋
    private void S2CEggBoxGachas(MessageStruct message)
    {
        net_pb.S2CEggBoxGachas msg = DeSerializeProtocol<net_pb.S2CEggBoxGachas>(message);
        Game.BoxGaChaMgr.ProcessS2CEggBoxGachas(msg);

    }
    private void S2CEggBigPrizes(MessageStruct message)
    {
        net_pb.S2CEggBigPrizes msg = DeSerializeProtocol<net_pb.S2CEggBigPrizes>(message);
        Game.BoxGaChaMgr.ProcessS2CEggBigPrizes(msg);
    }

    private void S2CEggGoldNews(MessageStruct message)
    {
        net_pb.S2CEggGoldNews msg = DeSerializeProtocol<net_pb.S2CEggGoldNews>(message);
        Game.BoxGaChaMgr.ProcessS2CEggGoldNews(msg);
    }

    private void S2CEggEggs(MessageStruct message)
    {
        net_pb.S2CEggEggs msg = DeSerializeProtocol<net_pb.S2CEggEggs>(message);
        Game.BoxGaChaMgr.ProcessS2CEggEggs(msg);
    }

    private void S2CEggConfiguartion(MessageStruct message)
    {
        // This message carries only a generic integer wrapper rather than a dedicated type, so the
        // body must be decoded as PBInt.
        net_pb.PBInt msg = DeSerializeProtocol<net_pb.PBInt>(message);
        Game.BoxGaChaMgr.S2CEggConfiguartion(msg);
    }

    //PVE
    private void S2CPVEStageInfos(MessageStruct message)
    {
        net_pb.S2CPVEStageInfos msg = DeSerializeProtocol<net_pb.S2CPVEStageInfos>(message);
        Game.PveMgr.InitPVEStageInfo(msg);
    }

    

    private void S2CPVEStageAttack(MessageStruct message)
    {
        net_pb.S2CPVEStageAttack msg = DeSerializeProtocol<net_pb.S2CPVEStageAttack>(message);
        Game.PveMgr.InitPVEStageAttack(msg);
    }

    private void S2CPVEStageReceive(MessageStruct message)
    {
        net_pb.S2CPVEStageReceive msg = DeSerializeProtocol<net_pb.S2CPVEStageReceive>(message);
        Game.PveMgr.InitPVEStageRecive(msg);

    }


    private void S2CPVEStageAttackRewards(MessageStruct message)
    {
        net_pb.S2CPVEStageAttackRewards msg = DeSerializeProtocol<net_pb.S2CPVEStageAttackRewards>(message);
        // The decoded message is forwarded to GetAttaclReward, spelled as it stands.
        Game.PveMgr.GetAttaclReward(msg);
    }



    /// <summary>
    /// 获取处理协议类
    /// </summary>
    /// <param name="msgID">消息ID</param>
    /// <returns></returns>
    public GameProcessHandler GetMessageHandler(int msgID)
    {
        // Every lookup is logged, including ids that turn out to have no handler.
        GameDebug.Log("==============Receive Message Id ==" + msgID, 1);
        // A dictionary that is still null and an unregistered id are treated the same: both return
        // null, and the caller logs it.
        if (_MsgHandles != null && _MsgHandles.ContainsKey(msgID))
        {
            return _MsgHandles[msgID];
        }
        return null;
    }



    /// <summary>
	/// 消息处理方法
	/// </summary>
	/// <param name="msg"></param>
    void IGameProcess_bw.GameMessageProcess(MessageStruct msg)
    {
        // Handled before the try block because the catch block reads msg.MessageId and would throw
        // again on a null message.
        if (msg == null)
        {
            GameDebug.Log("GameMessageProcess GameMessageProcess error is null ");
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost("GameMessageProcess GameMessageProcess error is null ");
            return;
        }

        // Any exception from lookup, deserialization or the manager call is caught here, so one
        // bad message is logged and processing goes on with the next.
        try
        {
            // A message without a body is never dispatched, since DeSerializeProtocol would
            // dereference the body.
            if (msg.MessageBody != null)
            {
                GameDebug.Log("--------- process msg id : " + msg.MessageId);

                GameProcessHandler msgcallback = GetMessageHandler(msg.MessageId);
                if (msgcallback != null)
                {
                    msgcallback.Invoke(msg);
                }
                else
                {
                    GameDebug.Log("process msg  handler is null .... " + msg.MessageId);
                    if (GameFps.GetInstance() != null)
                        GameFps.GetInstance().logPost("process msg  handler is null: " + msg.MessageId);
                }
            }
            else
            {
                GameDebug.Log("process msg is null ....");
                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().logPost("process msg is null: ");
            }
        }
        catch (Exception err)
        {
            // In the DEV environment errors go to the game's own log; in any other environment
            // they are raised as Unity errors so they stand out.
            if (GamePlayerConfig.ClientEnvironment == ClientEnvironment.DEV)
                GameDebug.Log("GameMessageProcess msg id : " + msg.MessageId + "    error : " + err.ToString());
            else
                UnityEngine.Debug.LogError("GameMessageProcess msg id : " + msg.MessageId + "    error : " + err.ToString());

            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().logPost("GameMessageProcess msg id : " + msg.MessageId + "    error : " + err.ToString());
        }
    }




    /// <summary>
    /// protobuf反序列化
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="msgStruct"></param>
    /// <returns></returns>
    private T DeSerializeProtocol<T>(MessageStruct msgStruct)
    {
        // The stream may have been read or written up to its end. Protobuf reads from the current
        // position, so the position must be reset to zero first or the decoded message would come
        // out empty.
        msgStruct.MessageBody.Position = 0;
        return ProtoBuf.Serializer.Deserialize<T>(msgStruct.MessageBody);
    }
}
