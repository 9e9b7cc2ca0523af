/// <summary>
/// 场景编号：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum SceneID
{
    World,
    BattleField,
}
