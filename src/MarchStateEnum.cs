/// <summary>
/// March states the queue list shows (QueueTimeBuildList), as WorldMarchStateEnum numbers them:
/// setting out, going back, staying at the target.
/// </summary>
public enum MarchStateEnum
{
	M_START = WorldMarchStateEnum.Marching,
	M_MOVEBACK = WorldMarchStateEnum.Returning,
	M_RESETTLE = WorldMarchStateEnum.Encamping,
}
