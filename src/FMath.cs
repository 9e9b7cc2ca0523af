/*
 * Static helpers that measure distance and heading between two points after dropping one axis of
 * each Vector3. Every angle method first takes the matching 2D distance and returns 0 when the
 * projected points coincide. Otherwise it splits on the signs of the two differences to turn an
 * arccosine into degrees from 0 up to 360. GetZByXY reuses the XY distance to scale a z change.
 */
using UnityEngine;


public class FMath : MonoBehaviour
{
	//without Z
	public static float GetDis2DXY(Vector3 startVect,Vector3 endVect)
	{
		return Mathf.Sqrt( ( startVect.x - endVect.x ) * ( startVect.x - endVect.x ) + (startVect.y - endVect.y ) * ( startVect.y - endVect.y )); 
	}
	public static float GetDis2DXY(Vector2 startVect,Vector2 endVect)
	{
		return Mathf.Sqrt( ( startVect.x - endVect.x ) * ( startVect.x - endVect.x ) + (startVect.y - endVect.y ) * ( startVect.y - endVect.y )); 
	}
	//this is MapEditor using
	public static float GetDis2DXZ(Vector3 startVect,Vector3 endVect)
	{
		return Mathf.Sqrt( ( startVect.x - endVect.x ) * ( startVect.x - endVect.x ) + (startVect.z - endVect.z ) * ( startVect.z - endVect.z )); 
	}
	//YZ
	public static float GetDis2DYZ(Vector3 startVect,Vector3 endVect)
	{
		return Mathf.Sqrt( ( startVect.z - endVect.z ) * ( startVect.z - endVect.z ) + (startVect.y - endVect.y ) * ( startVect.y - endVect.y )); 
	}
	//Get Z by XY, that is projection along the z-axis
	public static float GetZByXY(Vector3 startVect,Vector3 endVect,Vector3 currVector)
	{
		// Returns an offset from startVect.z, not an absolute z: the z change is scaled by the
		// ratio of the XY distances. Example: start (0,0,0), end (4,0,2) and current (2,0,9) give
		// 2 * 2 / 4 = 1. curDis is the plain distance from start, not a projection onto the
		// start–end line.
		float dis = GetDis2DXY(startVect,endVect);
		// Guards the division; the two later zero checks return what the formula would give
		// anyway.
		if(dis == 0)
			return 0;
		
		float baseZ = endVect.z - startVect.z;
		if(baseZ == 0)
			return 0;
		
		float curDis = GetDis2DXY(startVect,currVector);
		if(curDis == 0)
			return 0;
		return baseZ * curDis/dis;
	}
	public static float GetAngleXY(Vector3 startVect,Vector3 endVect)
	{
		float dis = GetDis2DXY(startVect,endVect);
		if(dis == 0)
		{
			return 0;
		}
		else
		{
			// The angle runs counterclockwise from +X toward +Y. For example, dx -1, dy -1 gives
			// 180 + 45 = 225, and dx 0, dy -1 takes the last branch and gives 360 - 90 = 270.
			float temp = endVect.x - startVect.x;
			float temp2 = endVect.y - startVect.y;
			
			//第一象限
			if(temp >= 0 && temp2 >= 0)
			{
				float asd = temp/dis;
				return Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
			else if( temp < 0 && temp2 >= 0)
			{
				float asd = -temp/dis;
				return 180- Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
			else if( temp < 0 && temp2 <0)
			{
				float asd = -temp/dis;
				return 180+  Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
			else
			{
				float asd = temp/dis;	
				return 360 - Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
		}
	}
	//这个是飞机用的
	public static float GetAngleYZ(Vector3 startVect,Vector3 endVect)
	{
		float dis = GetDis2DYZ(startVect,endVect);
		if(dis == 0)
		{
			return 0;
		}
		else
		{
			// Measured from +Y toward +Z, so the y difference feeds acos: dz 1, dy 0 gives 90.
			float temp = endVect.z - startVect.z;
			float temp2 = endVect.y - startVect.y;
			
			//第一象限
			if(temp2 >= 0 && temp >= 0)
			{
				float asd = temp2/dis;
				return Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
			else if( temp2 < 0 && temp >= 0)
			{
				float asd = -temp2/dis;
				return 180- Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
			else if( temp2 < 0 && temp <0)
			{
				float asd = -temp2/dis;
				return 180+  Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
			else
			{
				float asd = temp2/dis;	
				return 360 - Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
		}
	}
	//这个是地图编辑器用的 在XZ轴上从Z 正方法顺时针转 到X正方向
	public static float GetAngleZX(Vector3 startVect,Vector3 endVect)
	{
		float dis = GetDis2DXZ(startVect,endVect);
		
		if(dis == 0)
		{
			return 0;
		}
		else
		{
			// Measured from +Z: dx 1, dz 0 gives 90, while dx -1, dz 0 takes the last branch and
			// gives 270.
			float temp = endVect.z - startVect.z;
			float temp2 = endVect.x - startVect.x;
			
			//第一象限
			if(temp2 >= 0 && temp >= 0)
			{
				float asd = temp/dis;
				return Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
			else if( temp < 0 && temp2 >= 0)
			{
				float asd = -temp/dis;
				return 180- Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
			else if( temp2 < 0 && temp <0)
			{
				float asd = -temp/dis;
				return 180+  Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
			else
			{
				float asd = temp/dis;	
				return 360 - Mathf.Acos(asd) * Mathf.Rad2Deg;
			}
		}
	}
	
}
