/// <summary>
/// 功能模块的提示：FuncType 是 MessageTotalMgr 的提示 id
/// </summary>
public static class FunctionModule
{
    public enum FuncType
    {
        NoPhaseFunction = 3040,
        ModuleNoOpen = -13115,
        BaseBuidLevelLow = 3041,
        PlatPhotoOver = 3042,
        UploadSuccess = 3043,
    }
}
