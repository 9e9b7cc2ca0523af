/// <summary>
/// Queue types as the city's timer panels (CityTimePan, CityTimeInfoControl, CityFreeTime) sort
/// them, compared with PBQueueTimeInfo.type: the server's QueueTimeType values of the same queues.
/// The three ship queues (battleship, cruiser, destroyer; free rows of buildings 31, 32, 33) are
/// PHEW, ARMY and PLANE_EQUIP, the aircraft factory's is FOODPLANE. The OPEN_ rows are the free
/// speed-up rows of CityFreeTime: guide quest (21), building (22) and research (23).
/// </summary>
public enum queue_type
{
	QUEUE_TYPE_DAILYTASK = QueueTimeType.QUEUE_QUESTDAILY,
	QUEUE_TYPE_ALLIANCE = QueueTimeType.QUEUE_ALLIANCE,
	QUEUE_TYPE_VIP = QueueTimeType.QUEUE_VIP,
	QUEUE_TYPE_PHEW = QueueTimeType.QUEUE_BBSHIP,
	QUEUE_TYPE_FOODPLANE = QueueTimeType.QUEUE_FORGING,
	QUEUE_TYPE_HEAL = QueueTimeType.QUEUE_HEALING,
	QUEUE_TYPE_ARMY = QueueTimeType.QUEUE_CCSHIP,
	QUEUE_TYPE_PLANE_EQUIP = QueueTimeType.QUEUE_DDSHIP,
	QUEUE_TYPE_OPEN_WAR_SOLDIER = 21,
	QUEUE_TYPE_OPEN_WAR = 22,
	QUEUE_TYPE_OPEN_ECONOMIC = 23,
}
