/// <summary>
/// 职业
/// The attribute id (AttributeID of the RoleBoosts table) that CVList.AddValueByAttId adds to the carrier's
/// command: 11, as eRoleAttr.ERA_CommandValue.
/// </summary>
public enum ProfessionalEnum
{
	TYPE_COMMAND = 11,
}
