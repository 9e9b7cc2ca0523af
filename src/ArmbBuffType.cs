/// <summary>
/// 航母加成（ExlField_CVData.GetAddBuffer 的加成id）：the command's flat bonus 119 and its per-ten-thousand bonus 54, as the war
/// lists (WarItemList, WarMassUI) pass them for the same command (PBBufferType names them too)
/// </summary>
public enum ArmbBuffType
{
	commanderLimit = 119,
	troopCapacityScale = 54,
}
