/// <summary>
/// On/off state of a pay activity (EvetnType).
/// </summary>
public enum PromotyStateType
{
	PromotyStatus_Off = 0,
	PromotyStatus_On,
}
