/*
 * Resolves GameConfig column indexes, reads the Arg1 to Arg4 cells by row id, then parses those
 * cells into several settings. Each GetArgN returns the cell text, or the literal string "null"
 * when no row has the id, and most callers compare against that string. The helpers below read
 * fixed rows 127, 128, 132, 219 and 220, whose cells hold '|'-separated lists with some entries as
 * ',' pairs. They turn a level or id into a 1-based list position, or a position back into a
 * level.
 */
using System;
using System.Collections.Generic;

public class ExlField_GameConfig
{
    public static readonly int Type;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
    public static readonly int Arg4;
    static ExlField_GameConfig()
    {
        ExlData exlData = ExlDataMgr.GameConfig;
        if (exlData != null)
        {
			exlData.GetFieldByName("Type", out Type) ;
			exlData.GetFieldByName("Arg1", out Arg1) ;
			exlData.GetFieldByName("Arg2", out Arg2) ;
			exlData.GetFieldByName("Arg3", out Arg3) ;
            exlData.GetFieldByName("Arg4", out Arg4);

        }
    }

    // 通过id获得相应内容
    public static string GetArg1(int Type)
    {
        // The parameter Type hides the static Type field, so the argument is a row id passed
        // straight to GetRowById.
        ExlRow exlRow = ExlDataMgr.GameConfig.GetRowById(Type);
        if (exlRow != null)
        {
            return exlRow.GetRowField(Arg1).ToString();
        }
        // This is the text "null", not a null reference; callers detect a missing row by comparing
        // with it.
        return "null";
    }

    public static string GetArg2(int Type)
    {
        ExlRow exlRow = ExlDataMgr.GameConfig.GetRowById(Type);
        if (exlRow != null)
        {
            return exlRow.GetRowField(Arg2).ToString();
        }
        return "null";
    }

    public static string GetArg3(int Type)
    {
        ExlRow exlRow = ExlDataMgr.GameConfig.GetRowById(Type);
        if (exlRow != null)
        {
            return exlRow.GetRowField(Arg3).ToString();
        }
        return "null";
    }

    public static string GetArg4(int Type)
    {
        ExlRow exlRow = ExlDataMgr.GameConfig.GetRowById(Type);
        if (exlRow != null)
        {
            return exlRow.GetRowField(Arg4).ToString();
        }
        return "null";
    }

    //比对相应的条件，判断是否应该被踢，离线时间和战力
    public static bool CanKickOut(int lefttime,long power)
    {
        GUIDebugger.AddDebugString("离线时间：" + lefttime + " 战力：" + power);
        // Arg1 of row 127 holds offline-time bounds and Arg2 holds power limits, both split on
        // '|'. At position i with a next time bound, a kick needs lefttime within [List1[i],
        // List1[i+1]] and power below List2[i]. The last time bound needs only lefttime at or
        // above it, and positions without a List2 entry are skipped. Example: with "3|7|30" and
        // "1000|5000|0", lefttime 5 and power 800 give true at i=0, and lefttime 40 gives true at
        // i=2 whatever the power.
        string arg1 = GetArg1(127);
        string arg2 = GetArg2(127);
        string[] List1 = arg1.Split(new char[] {'|'});
        string[] List2 = arg2.Split(new char[] { '|' });
        for(int i= 0;i<List1.Length;i++)
        {
            if (i < List2.Length)
            {
                if(i+1 < List1.Length)
                {
                   if(lefttime >= int.Parse(List1[i]) && lefttime <= int.Parse(List1[i + 1]) && power < long.Parse(List2[i]))
                            return true;
                }
                else
                {
                    if (lefttime >= int.Parse(List1[i]))
                            return true;
                }
            }
        }
        return false;
    }

    //判断该任务是否为不需要完成的那种
    public static bool IsNotInFinishQuest(int id)
    {
        string arg = GetArg1(128);
        string[] List = arg.Split(new char[] { '|' });
        for(int i= 0;i<List.Length;i++)
        {
            int intarg = 0;
            try
            {
                // An entry that fails to parse leaves intarg at 0, so it can match only id 0.
                intarg = int.Parse(List[i]);
            }
            catch 
            {
            }
            
            if(id == intarg)
            {
                return true;
            }
        }
        return false;
    }

    //判断是否为不需要自动完成的那种
    public static bool IsNotAutoFinishQuest(int id)
    {
        // Uses the same list matching as IsNotInFinishQuest, but over Arg2 of row 128.
        string arg = GetArg2(128);
        string[] List = arg.Split(new char[] { '|' });
        for (int i = 0; i < List.Length; i++)
        {
            int intarg = 0;
            try
            {
                intarg = int.Parse(List[i]);
            }
            catch  
            {
            }

            if (id == intarg)
            {
                return true;
            }
        }
        return false;
    }


    //根据城堡等级获取悬赏海盗一次能够查看的个数
    public static int GetWantedPirateCount(int lv)
    {
        string arg = GetArg1(132);
        if(arg != "null")
        {
            //最大个数默认为5个
            string[] List = arg.Split(new char[] { '|' });
            for (int i = 0; i < List.Length; i++)
            {
                // Each entry is an inclusive "low,high" level range or a single level, and the
                // result is the entry's 1-based position. Example: "1,10|11,20|21" gives 2 for
                // level 15 and 3 for level 21. Entries that fail to parse are skipped.
                string[] List2 = List[i].Split(new char[] { ',' });
                if (List2.Length == 2)
                {
                    try
                    {
                        if (lv >= int.Parse(List2[0]) && lv <= int.Parse(List2[1]))
                            return i + 1;
                    }
                    catch
                    {
                    }
                }

                if (List2.Length == 1)
                {
                    try
                    {
                        if (lv == (int.Parse(List2[0])))
                            return i + 1;
                    }
                    catch 
                    {
                    }
                }

            }
        }

        // Also returned when the row is missing or no entry covers lv.
        return 5;
    }

    //根据索引获得解锁等级
    public static int UnlockWantedPirateNeedLV(int index)
    {
        //拿到第一个值对应的指定索引
        string arg = GetArg1(132);
        if(arg != "null")
        {
            string[] List = arg.Split(new char[] { '|' });
            for (int i = 0; i < List.Length; i++)
            {
                if(i == index)
                {
                    // Takes the first number of the entry at index, which is the lower bound of
                    // its range; with "1,10|11,20|21", index 1 gives 11. An index past the list or
                    // a missing row falls through to 21.
                    string[] List2 = List[i].Split(new char[] { ',' });
                    if (List2.Length >= 1)
                    {
                        return int.Parse(List2[0]);
                    }
                }
            }
        }

        return 21;
    }
    //获取SeekRes默认查询类型
    public static int[] GetSeekResDefaultType()
    {
        // Both slots start at 0 and keep it when their cell is missing or not an integer; [0]
        // comes from Arg1 and [1] from Arg2 of row 219.
        int[] _default = new int[2];
        string arg = GetArg1(219);
        string arg2 = GetArg2(219);

        if (arg != "null")
        {
            int type = 0;
            if (int.TryParse(arg, out type))
                _default[0] = type;
            else
                GameDebug.LogError("SeekRes type error !");
            
        }
        if (arg2 != "null")
        {
            int lv = 0;
            if (int.TryParse(arg2, out lv))
                _default[1] = lv;
            else
                 GameDebug.LogError("SeekRes level error !");

        }
       
        return _default;
    }

    //获得寻找资源次数
    public static int GetWantedResCount(int lv)
    {
        string arg = GetArg1(220);
        if (arg != "null")
        {
            string[] List = arg.Split(new char[] { '|' });
            for (int i = 0; i < List.Length; i++)
            {
                // Uses the same position matching as GetWantedPirateCount, over Arg1 of row 220,
                // with a default of 1 instead of 5.
                string[] List2 = List[i].Split(new char[] { ',' });
                if (List2.Length == 2)
                {
                    try
                    {
                        if (lv >= int.Parse(List2[0]) && lv <= int.Parse(List2[1]))
                            return i + 1;
                    }
                    catch
                    {
                    }
                }

                if (List2.Length == 1)
                {
                    try
                    {
                        if (lv == (int.Parse(List2[0])))
                            return i + 1;
                    }
                    catch
                    {
                    }
                }

            }
        }
        return 1;
    }
    //获得指定索引开启所需城堡等级
    public static int GetWantedResCountOpenLv(int index)
    {
        string arg = GetArg1(220);
        if (arg != "null")
        {
            string[] List = arg.Split(new char[] { '|' });
            if (List.Length> index)
            {
                string[] List2 = List[index].Split(new char[] { ',' });
                // Only a "low,high" entry yields its low bound. A single-number entry, an index
                // past the list or a missing row logs through GameDebug.Log and returns 0.
                // Example: "1,5|6,10" with index 1 gives 6.
                if (List2.Length == 2)
                {
                    int lv = int.Parse(List2[0]);
                    return lv;
                }
            }

        }
        GameDebug.Log("SeekResConfig Error,index is "+index);
        return 0;
    }

    //获取资源类型列表（只取仓库可开启数目 ）
    public static int[] GetResTypes()
    {
        string arg2 = GetArg2(220);

        // Checks only for empty text; every '|' entry of Arg2 must parse as int, or int.Parse
        // throws.
        if (!string.IsNullOrEmpty(arg2))
        {
            string[] List = arg2.Split(new char[] { '|' });
            int[] types = new int[List.Length];
            for (int i = 0; i < List.Length; i++)
            {
                types[i] = int.Parse(List[i]);
            }
            return types;
        }
        return null;
    }

    //获取资源等级列表（只取仓库配置 ）
    public static int[] GetResLevel()
    {
        string arg3 = GetArg3(220);
        if (!string.IsNullOrEmpty(arg3))
        {
            string[] List = arg3.Split(new char[] { '|' });
            int[] types = new int[2];
            // Filled only when there are exactly two entries; otherwise the zero-filled array is
            // returned.
            if (List.Length == 2)
            {
                types[0] = int.Parse(List[0]);
                types[1] = int.Parse(List[1]);
            }
             
            return types;
        }
        return null;
    }


    //获取当前SeekRes，可指定的最大个数
    public static int GetMaxResCount()
    {
        string arg = GetArg1(220);
        if (arg != "null")
        {
            string[] List = arg.Split(new char[] { '|' });
            // The entry count of Arg1 of row 220, which is also the highest position
            // GetWantedResCount can return from a match.
            return List.Length;
        }
        return 1;
    }
}
