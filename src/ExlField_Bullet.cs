/*
 * Resolves the column indices of the bullets table once, in the static constructor, and exposes
 * them as readonly ints for code that reads bullet rows. There are no getters here, so callers
 * pass these indices to row lookups on ExlDataMgr.Bullets themselves. If that table is null when
 * the class is first touched, every index stays 0 for the rest of the run, because a static
 * constructor never runs again.
 */
using UnityEngine;

public class ExlField_Bullet
{
	public static readonly int ID;
	public static readonly int RunType;
	public static readonly int RunTime;
	public static readonly int EndWaitTime;
	public static readonly int OffsetXByLeftBottom;
	public static readonly int OffsetYByLeftBottom;
	public static readonly int OffsetXByRightTop;
	public static readonly int OffsetYByRightTop;
	public static readonly int Height;
	public static readonly int BeginScale;
	public static readonly int MaxScale;
	public static readonly int MinScale;
	public static readonly int ScaleTime;
	public static readonly int BulletFlyAngle;
	public static readonly int ResourceId;
	public static readonly int TopReduceSpeed;
	public static readonly int BulletSpeed;
	public static readonly int StopRadiusByTarget;
	public static readonly int NextBulletMinCount;
	public static readonly int NextBulletInterval;
	public static readonly int NextAttackMode;
	public static readonly int NextBullets;
	/// <summary>
	/// Four target buffer slots follow, each an id plus three parameters. The OneselfBuffer group
	/// below repeats the same layout of four slots with three parameters each, under its own column
	/// names.
	/// </summary>
	public static readonly int BufferId1;
	public static readonly int BufferPamar1_1;
	public static readonly int BufferPamar1_2;
	public static readonly int BufferPamar1_3;
	public static readonly int BufferId2;
	public static readonly int BufferPamar2_1;
	public static readonly int BufferPamar2_2;
	public static readonly int BufferPamar2_3;
	public static readonly int BufferId3;
	public static readonly int BufferPamar3_1;
	public static readonly int BufferPamar3_2;
	public static readonly int BufferPamar3_3;
	public static readonly int BufferId4;
	public static readonly int BufferPamar4_1;
	public static readonly int BufferPamar4_2;
	public static readonly int BufferPamar4_3;
	public static readonly int OneselfBufferId1;
	public static readonly int OneselfBufferPamar1_1;
	public static readonly int OneselfBufferPamar1_2;
	public static readonly int OneselfBufferPamar1_3;
	public static readonly int OneselfBufferId2;
	public static readonly int OneselfBufferPamar2_1;
	public static readonly int OneselfBufferPamar2_2;
	public static readonly int OneselfBufferPamar2_3;
	public static readonly int OneselfBufferId3;
	public static readonly int OneselfBufferPamar3_1;
	public static readonly int OneselfBufferPamar3_2;
	public static readonly int OneselfBufferPamar3_3;
	public static readonly int OneselfBufferId4;
	public static readonly int OneselfBufferPamar4_1;
	public static readonly int OneselfBufferPamar4_2;
	public static readonly int OneselfBufferPamar4_3;
	public static readonly int SoundRes;
	public static readonly int SpecialSoundRes;

	static ExlField_Bullet ()
	{
		ExlData expData = ExlDataMgr.Bullets;
		// Each string literal must match the table header exactly, since the index is found by
		// name; here every column name equals its field name.
		if (expData != null)
		{
			expData.GetFieldByName("ID", out ID);
			expData.GetFieldByName("RunType", out RunType);
			expData.GetFieldByName("RunTime", out RunTime);
			expData.GetFieldByName("EndWaitTime", out EndWaitTime);
			expData.GetFieldByName("OffsetXByLeftBottom", out OffsetXByLeftBottom);
			expData.GetFieldByName("OffsetYByLeftBottom", out OffsetYByLeftBottom);
			expData.GetFieldByName("OffsetXByRightTop", out OffsetXByRightTop);
			expData.GetFieldByName("OffsetYByRightTop", out OffsetYByRightTop);
			expData.GetFieldByName("Height", out Height);
			expData.GetFieldByName("BeginScale", out BeginScale);
			expData.GetFieldByName("MaxScale", out MaxScale);
			expData.GetFieldByName("MinScale", out MinScale);
			expData.GetFieldByName("ScaleTime", out ScaleTime);
			expData.GetFieldByName("BulletFlyAngle", out BulletFlyAngle);
			expData.GetFieldByName("ResourceId", out ResourceId);
			expData.GetFieldByName("TopReduceSpeed", out TopReduceSpeed);
			expData.GetFieldByName("BulletSpeed", out BulletSpeed);
			expData.GetFieldByName("StopRadiusByTarget", out StopRadiusByTarget);
			expData.GetFieldByName("NextBulletMinCount", out NextBulletMinCount);
			expData.GetFieldByName("NextBulletInterval", out NextBulletInterval);
			expData.GetFieldByName("NextAttackMode", out NextAttackMode);
			expData.GetFieldByName("NextBullets", out NextBullets);
			expData.GetFieldByName("BufferId1", out BufferId1);
			expData.GetFieldByName("BufferPamar1_1", out BufferPamar1_1);
			expData.GetFieldByName("BufferPamar1_2", out BufferPamar1_2);
			expData.GetFieldByName("BufferPamar1_3", out BufferPamar1_3);
			expData.GetFieldByName("BufferId2", out BufferId2);
			expData.GetFieldByName("BufferPamar2_1", out BufferPamar2_1);
			expData.GetFieldByName("BufferPamar2_2", out BufferPamar2_2);
			expData.GetFieldByName("BufferPamar2_3", out BufferPamar2_3);
			expData.GetFieldByName("BufferId3", out BufferId3);
			expData.GetFieldByName("BufferPamar3_1", out BufferPamar3_1);
			expData.GetFieldByName("BufferPamar3_2", out BufferPamar3_2);
			expData.GetFieldByName("BufferPamar3_3", out BufferPamar3_3);
			expData.GetFieldByName("BufferId4", out BufferId4);
			expData.GetFieldByName("BufferPamar4_1", out BufferPamar4_1);
			expData.GetFieldByName("BufferPamar4_2", out BufferPamar4_2);
			expData.GetFieldByName("BufferPamar4_3", out BufferPamar4_3);
			expData.GetFieldByName("OneselfBufferId1", out OneselfBufferId1);
			expData.GetFieldByName("OneselfBufferPamar1_1", out OneselfBufferPamar1_1);
			expData.GetFieldByName("OneselfBufferPamar1_2", out OneselfBufferPamar1_2);
			expData.GetFieldByName("OneselfBufferPamar1_3", out OneselfBufferPamar1_3);
			expData.GetFieldByName("OneselfBufferId2", out OneselfBufferId2);
			expData.GetFieldByName("OneselfBufferPamar2_1", out OneselfBufferPamar2_1);
			expData.GetFieldByName("OneselfBufferPamar2_2", out OneselfBufferPamar2_2);
			expData.GetFieldByName("OneselfBufferPamar2_3", out OneselfBufferPamar2_3);
			expData.GetFieldByName("OneselfBufferId3", out OneselfBufferId3);
			expData.GetFieldByName("OneselfBufferPamar3_1", out OneselfBufferPamar3_1);
			expData.GetFieldByName("OneselfBufferPamar3_2", out OneselfBufferPamar3_2);
			expData.GetFieldByName("OneselfBufferPamar3_3", out OneselfBufferPamar3_3);
			expData.GetFieldByName("OneselfBufferId4", out OneselfBufferId4);
			expData.GetFieldByName("OneselfBufferPamar4_1", out OneselfBufferPamar4_1);
			expData.GetFieldByName("OneselfBufferPamar4_2", out OneselfBufferPamar4_2);
			expData.GetFieldByName("OneselfBufferPamar4_3", out OneselfBufferPamar4_3);
			expData.GetFieldByName("SoundRes", out SoundRes);
			expData.GetFieldByName("SpecialSoundRes", out SpecialSoundRes);
		}
	}
}
