using UnityEngine;

//===============================================================
/// <summary>
/// 2D の移動計算
/// </summary>
//===============================================================
public static class Lib_MoveBase
{
	//角度 (度) の向きに dist だけ進めた位置
	public static Vector3 MoveAngle(Vector3 pos, float angle, float dist)
	{
		// 0 degrees moves along +x and 90 along +y. For example, angle 90 and dist 15 add 15 to y.
		float rad = angle * (float)System.Math.PI / 180f;
		pos.x += (float)System.Math.Cos(rad) * dist;
		pos.y += (float)System.Math.Sin(rad) * dist;
		return pos;
	}

	//from から to への向き (長さ 1)
	public static Vector3 GetTarget2DPoint(Vector3 from, Vector3 to)
	{
		// z is ignored. Equal points give zero instead of dividing by zero.
		Vector3 dir = new Vector3(to.x - from.x, to.y - from.y, 0);
		float len = (float)System.Math.Sqrt(dir.x * dir.x + dir.y * dir.y);
		return len > 0 ? dir / len : Vector3.zero;
	}
}
