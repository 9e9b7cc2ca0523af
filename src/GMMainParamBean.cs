/// <summary>
/// Marks the chosen main-id argument of a command; it adds nothing to GMCommonParamBean beyond its
/// type.
/// </summary>
public class GMMainParamBean : GMCommonParamBean
{
    public GMMainParamBean(int index, int param, string paramName)
        : base(index, param, paramName)
    {
    }
}
