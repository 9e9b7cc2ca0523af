/// <summary>
/// 功能模块的提示：FuncType 是 MessageTotalMgr 的提示 id
/// </summary>
public static class FunctionModule
{
    public enum FuncType
    {
        NoPhaseFunction,
        ModuleNoOpen,
        BaseBuidLevelLow,
        PlatPhotoOver,
        UploadSuccess,
    }
}
