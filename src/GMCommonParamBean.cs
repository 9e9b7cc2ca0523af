/// <summary>
/// Holds one numbered command argument: its sort position, its current value and its display name.
/// </summary>
public class GMCommonParamBean
{
    public int index;
    public int param;
    public string paramName;

    public GMCommonParamBean(int index, int param, string paramName)
    {
        this.index = index;
        this.param = param;
        this.paramName = paramName;
    }

    /// <summary>
    /// Copies into a new object, so changing param on the copy leaves the original untouched.
    /// </summary>
    public GMCommonParamBean Clone()
    {
        GMCommonParamBean bean = new GMCommonParamBean(index, param, paramName);
        return bean;
    }
}
