/// <summary>
/// 场景类型：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum SceneType
{
    WORLD,
}
