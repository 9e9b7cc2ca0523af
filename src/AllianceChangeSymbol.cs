using UnityEngine;

/// <summary>
/// 修改联盟徽章界面上显示新旧徽章的脚本；选择图标界面在修改模式下取它
/// </summary>
public class AllianceChangeSymbol : MonoBehaviour
{
}
