/*
 * Builds one GM command line from a main argument and a set of extra arguments. The constructor
 * clones the extra arguments, appends the main one, drops any with a negative index and sorts the
 * rest by index. GetGmCmdStr then joins the values after the command text, and ChangeParam lets
 * GmTypeBean overwrite one value before the string is built.
 */
using System.Collections.Generic;


public class GMItemBean
{
    public List<GMCommonParamBean> commonParams;
    public GMMainParamBean mainParam;

    public GMItemBean(GMMainParamBean mainParam, List<GMCommonParamBean> commons)
    {
        if (mainParam != null)
        {
            this.mainParam = mainParam;
        }

        if (commons != null)
        {
            commonParams = new List<GMCommonParamBean>(commons.Count + 1);//预留主参数的位置
            for (int i = 0; i < commons.Count; i++)
            {
                commonParams.Add(commons[i].Clone());
            }

            if (mainParam != null)
            {
                // The main argument is added by reference, not cloned, so ChangeParam on its index
                // writes into the same GMMainParamBean the caller holds.
                commonParams.Add(mainParam);
            }

            if (commonParams != null)
            {
                //清除index小于0的
                for (int i = commonParams.Count - 1; i > -1; i--)
                {
                    if (commonParams[i].index < 0)
                    {
                        commonParams.RemoveAt(i);
                    }
                }

                //按序排列index
                for (int i = 0; i < commonParams.Count - 1; i++)
                {
                    // This bubble sort swaps only on strictly greater, so equal indices keep their
                    // order with the clones before the main argument. Example: clones with indices
                    // 2 and 0 plus a main argument at 1 end up ordered 0, 1, 2.
                    for (int j = 0; j < commonParams.Count - 1 - i; j++)
                    {
                        if (commonParams[j].index > commonParams[j + 1].index)
                        {
                            GMCommonParamBean t = commonParams[j];
                            commonParams[j] = commonParams[j + 1];
                            commonParams[j + 1] = t;
                        }
                    }
                }
            }
        }
    }

    public string GetGmCmdStr(string cmdStr)
    {
        // With extra arguments the main one is already in the list. Without them (commons was
        // null) only the main value is appended, and with neither the command gets "all".
        if (commonParams != null)
        {
            string str = cmdStr;
            for (int i = 0; i < commonParams.Count; i++)
            {
                // A value of 2 is written as "all" instead of the number; for example, values 5
                // and 2 after "cmd" give "cmd 5 all".
                if (commonParams[i].param == 2)
                {
                    str += " all";
                }
                else
                {
                    str = str + " " + commonParams[i].param;
                }
            }
            return str;
        }
        else if (mainParam != null)
        {
            return cmdStr + " " + mainParam.param;
        }
        else
        {
            return cmdStr + " all";
        }
    }

    //更改参数,仅当index存在，并且存在该参数时可以修改
    public void ChangeParam(int index, int param)
    {
        // Only the first argument with a matching index changes; commonParams must not be null
        // here.
        for (int i = 0; i < commonParams.Count; i++)
        {
            if (commonParams[i].index == index)
            {
                commonParams[i].param = param;
                break;
            }
        }
    }
}
