/*
 * Keeps the timed and instant status effects applied to one plane. AddBuffer reads a row from the
 * Buffers table, fills a pooled BufferParams with its type, effect resource and three parameters,
 * runs the type-specific start action and plays its sound. Entries left with Working set are
 * advanced each LateUpdate, in a round-robin with a per-frame cap, until their time runs out or
 * RemoveBuffer clears them. Entries whose Working is false are reused by later AddBuffer calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pooled status entry; Working marks it as in use and active, and its resource and parameter
/// strings are parsed as numbers by the start actions.
/// </summary>
public class BufferParams
{
    public bool Working = false;
    public int BufferId;                //buffer的id
    public int EffectType;              //buffer的类型
    public string Resource;             //显示buffer时播放的动画效果
    public string BufferParams1;
    public string BufferParams2;
    public string BufferParams3;
    public EffectCtl EffectCtrl = null;
    public float BeginTime;
    public float RunTime = 0;           //开始处理的时间（当类型为2的时候，才需要移除）
    public float MinTime = 0;
    public float MaxTime = 0;
}

public class BufferCtl : MonoBehaviour
{
    /// <summary>
    /// Position in _BufferList where the next LateUpdate resumes its round-robin scan.
    /// </summary>
    private int _index = 0;


    //plane上绑定有这个脚本，进行初始化plane的操作
    private PlayerCtl _PlayerCtl;
    public PlayerCtl PlayerCtrl
    {
        get
        {
            // The PlayerCtl on the same object is looked up once and then cached.
            if (_PlayerCtl == null)
            {
                _PlayerCtl = GetComponent(typeof(PlayerCtl)) as PlayerCtl;
            }
            return _PlayerCtl;
        }
    }

    private BufferParams _CurrBufferParams = null;                                   //当前的buffer，addbuffer的时候，添加的buffer全部保存3在_NewBuffer中
    private bool _HaveBuffer = false;                                               //是否有buffer
    private List<BufferParams> _BufferList = new List<BufferParams>();              //该角色上所有的buffer列表
    private BufferParams _NewBuffer = null;                                         //每次addBuffer会有一个新的buffer保存在该变量
    private int _ProcessMaxCount = 20;                                              //单次加载最大量，防止一帧表现的buffer过多


    //处理buff逻辑
    private void BufferProcessing(BufferParams buffer, float deltaTime)
    {
        if (buffer == null)
        {
            return;
        }
        switch (buffer.EffectType)
        {
            case 1:
                break;
            case 2:
                // Only type 2 has per-frame work; the other types do nothing here, so a Working
                // type 4 entry stays Working until RemoveBuffer clears it.
                ProcessingBuffer2(buffer, deltaTime);
                break;
            case 3://单次处理
                break;
            case 4://短时间处理
                break;
            case 5://单次处理
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Advances RunTime each frame and clears Working once it reaches the duration in
    /// BufferParams1.
    /// </summary>
    private void ProcessingBuffer2(BufferParams buffer, float deltaTime)
    {
        if (buffer.EffectType != 2)
        {
            return;
        }
        buffer.RunTime += deltaTime;
        // BufferParams1 holds the duration in seconds. With "2.5", the freeze is cancelled on the
        // first frame where RunTime reaches 2.5, and a non-numeric value makes float.Parse throw.
        if (buffer.RunTime >= float.Parse(buffer.BufferParams1))
        {
            // The freeze started by ProcessBuffer2 is cancelled before the entry is released for
            // reuse.
            PlayerCtrl.FrozenCancel();
            buffer.Working = false;
        }
    }

    private void LateUpdate()
    {
        if (!_HaveBuffer)
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        int count = 0;
        int checkedCount = 0;
        // Cleared here and set again only if a Working entry is found, so once nothing is active
        // the update returns early until AddBuffer sets the flag.
        _HaveBuffer = false;
        
        // Each slot is inspected at most once, and at most 20 active entries are processed per
        // frame, resuming from _index. With 30 active entries, one frame handles slots 0 to 19,
        // and the next handles 20 to 29 and then 0 to 9. An entry not reached in a frame does not
        // receive that frame's deltaTime.
        while (count < _ProcessMaxCount && checkedCount < _BufferList.Count)
        {
            if (_index >= _BufferList.Count)
            {
                _index = 0;
            }
            _CurrBufferParams = _BufferList[_index];

            if (_CurrBufferParams != null && _CurrBufferParams.Working)
            {
                BufferProcessing(_CurrBufferParams, deltaTime);
                count++;
                _HaveBuffer = true;
            }
            _index++;
            checkedCount++;
        }
    }

    private BufferParams GetFreeBufferParams()
    {
        // Returns the first entry whose Working is false, otherwise appends a new one, so the list
        // only grows.
        if (_BufferList.Count > 0)
        {
            foreach (BufferParams tempBuffer in _BufferList)
            {
                if (!tempBuffer.Working)
                {
                    return tempBuffer;
                }
            }
        }
        BufferParams buffer = new BufferParams();
        _BufferList.Add(buffer);
        return buffer;
    }

    //查看是否包含预设的buffer,主要控制一个不出现两个buffer叠加的问题
    public bool ContainBuffer(int bufferId)
    {
        // Only entries with Working set are counted, so entries of types that never set it are
        // never reported.
        if (bufferId <= 0 || _BufferList == null)
        {
            return false;
        }
        foreach (BufferParams buffer in _BufferList)
        {
            if (buffer.BufferId == bufferId && buffer.Working)
            {
                return true;
            }
        }
        return false;
    }

    //处理buffer1逻辑
    private bool ProcessBuffer1(BufferParams buffer)
    {
        if (buffer.EffectType != 1)
        {
            return false;
        }
        // Resource is parsed as an int and the three parameters as floats. This type leaves
        // Working false, so its entry is free for reuse right away.
        PlayerCtrl.Hit(int.Parse(buffer.Resource), float.Parse(buffer.BufferParams1), float.Parse(buffer.BufferParams2), float.Parse(buffer.BufferParams3));
        return true;
    }

    //处理buffer2逻辑   寒冷buffer
    private bool ProcessBuffer2(BufferParams buffer)
    {

        if (buffer.EffectType != 2)
        {
            return false;
        }
        // Uses the same start call as type 4; setting Working lets LateUpdate time the entry out
        // through ProcessingBuffer2.
        PlayerCtrl.FrozenProcess(int.Parse(buffer.Resource), float.Parse(buffer.BufferParams1), float.Parse(buffer.BufferParams2), float.Parse(buffer.BufferParams3));
        buffer.Working = true;
        return true;
    }

    //处理buffer3逻辑
    private bool ProcessBuffer3(BufferParams buffer)
    {
        if (buffer.EffectType != 3)
        {
            return false;
        }
        return true;
    }

    //处理buffer4逻辑
    private bool ProcessBuffer4(BufferParams buffer)
    {
        if (buffer.EffectType != 4)
        {
            return false;
        }

        PlayerCtrl.FrozenProcess(int.Parse(buffer.Resource), float.Parse(buffer.BufferParams1), float.Parse(buffer.BufferParams2), float.Parse(buffer.BufferParams3));
        // Unlike type 2, this entry is not timed by LateUpdate and stays Working until
        // RemoveBuffer clears it.
        buffer.Working = true;

        return true;
    }

    //处理buffer5逻辑
    private bool ProcessBuffer5(BufferParams buffer)
    {
        if (buffer.EffectType != 5)
        {
            return false;
        }

        PlayerCtrl.Shake(buffer.Resource);
        return true;
    }

    //创建特效，并限制只创建一个
    private bool ProcessBuffer10(BufferParams buffer)
    {

        if (buffer.EffectType != 10)
        {
            return false;
        }

        // Playback is skipped when a Working entry with this id already exists; the new entry has
        // not set Working, so it does not match itself.
        if (ContainBuffer(buffer.BufferId))
        {
            return false;
        }
        BattleSceneCtl.Instance.GetFreeEffect().PlayeEffect(int.Parse(buffer.Resource),
        (int)BattleSceneCtl.Instance._PlayerDepth, float.Parse(buffer.BufferParams1), transform, FString.GetVector(buffer.BufferParams1));
        return true;
    }

    //处理buffer参数  在addbuffer的时候判断是什么效果，其中buffer.EffectType表示效果的类型
    private bool AddBufferProcess(BufferParams buffer)
    {
        if (buffer == null)
        {
            return false;
        }
        switch (buffer.EffectType)
        {
            case 1:
                return ProcessBuffer1(buffer);
            case 2:
                return ProcessBuffer2(buffer);
            case 3:
                return ProcessBuffer3(buffer);
            case 4:
                return ProcessBuffer4(buffer);
            case 5:
                return ProcessBuffer5(buffer);
            case 10:
                return ProcessBuffer10(buffer);
            default:
                return false;
        }
    }

    //添加buff   第一个参数即为buffer的编号
    public bool AddBuffer(int bufferId, string params1, string params2, string params3)
    {
        if (bufferId <= 0)
        {
            return false;
        }
        ExlRow tempRow = ExlDataMgr.Buffers.GetRowById(bufferId);
        if (tempRow == null)
        {
            return false;
        }
        _NewBuffer = GetFreeBufferParams();
        _NewBuffer.BufferId = bufferId;
        // The slot is taken from the pool before its fields are filled, and EffectType decides
        // which start action runs.
        _NewBuffer.EffectType = int.Parse(tempRow.GetRowField(ExlField_Buffers.EffectType).ToString());

        //根据当前的颜色，判断是否切换特效
        if (PlayerCtrl.Pos == (int)POS.LEFT_TOP_1 || PlayerCtrl.Pos == (int)POS.LEFT_TOP_2 || PlayerCtrl.Pos == (int)POS.LEFT_TOP_3 || PlayerCtrl.Pos == (int)POS.LEFT_TOP_JY
        ||PlayerCtrl.Pos == (int)POS.RIGHT_BOTTOM_1|| PlayerCtrl.Pos == (int)POS.RIGHT_BOTTOM_2|| PlayerCtrl.Pos == (int)POS.RIGHT_BOTTOM_3|| PlayerCtrl.Pos == (int)POS.RIGHT_BOTTOM_JY)
        {
            // Planes at the left-top and right-bottom positions use the table's role resource; all
            // other positions use the default resource.
            _NewBuffer.Resource = tempRow.GetRowField(ExlField_Buffers.ResourceRole).ToString();
        }
        else
        {
            _NewBuffer.Resource = tempRow.GetRowField(ExlField_Buffers.Resource).ToString();
        }
        //默认：从excel种读取参数数据，若有得话，进行替换
        if (!string.IsNullOrEmpty(params1) && params1 != "-1")
        {
            _NewBuffer.BufferParams1 = params1;
        }
        else
        {
            // A caller value that is null, empty or "-1" falls back to this table value; params2
            // and params3 follow the same rule.
            _NewBuffer.BufferParams1 = tempRow.GetRowField(ExlField_Buffers.BufferPamar1).ToString();
        }
        if (!string.IsNullOrEmpty(params2) && params2 != "-1")
        {
            _NewBuffer.BufferParams2 = params2;
        }
        else
        {
            _NewBuffer.BufferParams2 = tempRow.GetRowField(ExlField_Buffers.BufferPamar2).ToString();
        }
        if (!string.IsNullOrEmpty(params3) && params3 != "-1")
        {
            _NewBuffer.BufferParams3 = params3;
        }
        else
        {
            _NewBuffer.BufferParams3 = tempRow.GetRowField(ExlField_Buffers.BufferPamar3).ToString();
        }

        // RunTime is reset because the slot may be a reused entry.
        _NewBuffer.RunTime = 0f;
        bool buffParam = AddBufferProcess(_NewBuffer);      //对添加的buffer进行处理
        
        // Only types 2 and 4 set Working here, so only they wake LateUpdate.
        if (_NewBuffer.Working)
        {
            _HaveBuffer = true;
        }

        //获取当前buff的声音
        string strSound = tempRow.GetRowField(ExlField_Buffers.SoundRes).ToString();
        // A sound value that is empty, "-1" or "0" means no sound; the result of the start action
        // is returned either way.
        if (string.IsNullOrEmpty(strSound) || strSound == "-1" || strSound == "0")
        {
            return buffParam;
        }

        AudioClip audioClip = GameAssetCache.LoadAudioClip(strSound, ExlField_FunctionSound.GetSoundLanguage(strSound));
        BackSoundMgr.Instance.SoundRes.PlayOneShot(audioClip);
        return buffParam;
    }

    //移除buff
    public bool RemoveBuffer(int bufferId)
    {
        if (bufferId <= 0)
        {
            return false;
        }

        foreach (BufferParams buffer in _BufferList)
        {
            // Only the first Working entry with this id is cleared, and entries of the PlaneDefend
            // and ScreenLRShake types are never removed here. The effect is removed using its
            // Resource parsed as an int.
            if (buffer.BufferId == bufferId && buffer.Working && buffer.EffectType != (int)EffectType.PlaneDefend && buffer.EffectType != (int)EffectType.ScreenLRShake)
            {
                buffer.Working = false;
                BattleSceneCtl.Instance.RemoveEffect(int.Parse(buffer.Resource));
                return true;
            }
        }
        return false;
    }
}
