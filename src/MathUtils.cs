/*
 * Independent vector and scalar helpers: line-plane intersections, projection onto a line, grid
 * snapping, wrapping, clamping, easing, a bit-mixing integer hash and a vsync count.
 * LinePlaneIntersection scales through SetVectorLength, and IsRouglySnapped compares against
 * SnapVectorGridSize.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class MathUtils
{
	// lineVec, linePoint and planeNormal, planePoint must be in the same coordinate system.
	public static bool LinePlaneIntersection(out Vector3 intersection, Vector3 linePoint, Vector3 lineDirection, Vector3 planeNormal, Vector3 planePoint)
	{
		intersection = Vector3.zero;

		float length;
		float dotNumerator;
		float dotDenominator;
		Vector3 vector;

		//calculate the distance between the linePoint and the line-plane intersection point
		dotNumerator = Vector3.Dot((planePoint - linePoint), planeNormal);
		dotDenominator = Vector3.Dot(lineDirection, planeNormal);

		if (dotDenominator != 0f)
		{
			// Example: linePoint (0,5,0), direction (0,-1,0) and a plane through the origin with
			// normal (0,1,0) give -5 / -1 = 5, so the hit is at the origin. A negative ratio still
			// returns a point behind linePoint.
			length = dotNumerator / dotDenominator;

			vector = SetVectorLength(lineDirection, length);

			intersection = linePoint + vector;
			return true;
		}
		else	// The line is parallel to the plane.
		{
			return false;
		}
	}

	public static bool LineXYPlaneIntersection(ref Vector3 intersection, Vector3 linePoint, Vector3 lineDirection, bool forwardOnly)
	{
		float z = linePoint.z;
		float a = lineDirection.z;
		if (a != 0f)
		{
			// Finds where z reaches 0.
			float t = -z / a;
			// Example: z = 4 and direction z = -2 give t = 2. On a false return, intersection
			// keeps the caller's value.
			if (t < 0f && forwardOnly)
				return false;	// The line is going away from the plane

			intersection = linePoint + (lineDirection * t);
			return true;
		}
		else	// The line is parallel to the plane.
		{
			return false;
		}
	}

	public static bool LineXZPlaneIntersection(ref Vector3 intersection, Vector3 linePoint, Vector3 lineDirection, bool forwardOnly, float yPlane = 0f)
	{
		float a = linePoint.y;
		float b = lineDirection.y;
		if (b != 0f)
		{
			// Solves linePoint.y + t * direction.y = yPlane, so y = 10, direction y = -5 and
			// yPlane 0 give t = 2.
			float t = (yPlane - a) / b;
			if (t < 0f && forwardOnly)
				return false;	// The line is going away from the plane

			intersection = linePoint + (lineDirection * t);
			return true;
		}
		else	// The line is parallel to the plane.
		{
			return false;
		}
	}

	public static Vector3 ProjectPointOntoLine(Vector3 point, Vector3 linePoint, Vector3 lineDir)
	{
		Vector3 vp = (point - linePoint);
		// Dividing by the squared length lets lineDir have any length: point (3,4,0), origin and
		// dir (2,0,0) give 6 / 4 = 1.5 and the result (3,0,0).
		float dot = Vector3.Dot(vp, lineDir) / Vector3.Dot(lineDir, lineDir);
		return linePoint + dot * lineDir;
	}

	public static Vector3 SetVectorLength(Vector3 vector, float size)
	{
		//normalize the vector
		Vector3 vectorNormalized = Vector3.Normalize(vector);

		//scale the vector
		return vectorNormalized *= size;
	}

	public static Vector3 SnapVectorGridSize(Vector3 v, float gridSize)
	{
		if (gridSize == 1f)
		{
			return new Vector3(
				Mathf.Round(v.x),
				Mathf.Round(v.y),
				Mathf.Round(v.z));
		}
		else if (gridSize != 0f)
		{
			// Example with gridSize 0.5: x = 1.3 becomes Round(2.6) * 0.5 = 1.5.
			return new Vector3(
				Mathf.Round(v.x / gridSize) * gridSize,
				Mathf.Round(v.y / gridSize) * gridSize,
				Mathf.Round(v.z / gridSize) * gridSize);
		}
		else // No grid size
		{
			return v;
		}
	}

	public static Vector3 AbsVector(Vector3 v)
	{
		float x = v.x;
		float y = v.y;
		float z = v.z;

		x = x < 0f ? -x : x;
		y = y < 0f ? -y : y;
		z = z < 0f ? -z : z;

		return new Vector3(x, y, z);
	}

	public static bool IsRouglySnapped(ref Vector3 v, float gridSize)
	{
		if (gridSize == 0f)
			return true;
		// True when the squared offset to the snapped point is under a thousandth of gridSize. v
		// is read but not changed.
		return (SnapVectorGridSize(v, gridSize) - v).sqrMagnitude < (gridSize * 0.001f);
	}

	// Modulus wrap to [min..max].
	public static float ModWrap(float v, float min, float max)
	{
		if (max < min)
		{
			float t = max;
			max = min;
			min = t;
		}

		float range = max - min;
		// The result lies in [min, max): ModWrap(-30, 0, 360) gives -30 % 360 = -30, plus 360 =
		// 330.
		v = (v - min) % range;
		if (v < 0f)
			v += range;
		v += min;

		return v;
	}

	// Modulus wrap to [min..max].
	public static int ModWrap(int v, int min, int max)
	{
		if (min == max)
		{
			return min;	// ModWrap(0, 0, 0) => 0
		}
		else if (max < min)
		{
			int t = max;
			max = min;
			min = t;
		}

		// The equal-bounds case returned early because range would be zero here. ModWrap(-1, 0, 4)
		// gives 3.
		int range = max - min;
		v = (v - min) % range;
		if (v < 0)
			v += range;
		v += min;

		return v;
	}

	public static int Clamp(int v, int min, int max)
	{
		if (v < min)
			v = min;
		if (v > max)
			v = max;

		return v;
	}

	public static float Clamp(float v, float min, float max)
	{
		if (v < min)
			v = min;
		if (v > max)
			v = max;

		return v;
	}

	public static float Clamp01(float v)
	{
		if (v < 0f)
			v = 0f;
		if (v > 1f)
			v = 1f;

		return v;
	}

	public static int Int32Hash_badboy(int key)
	{
		// Overflow wraps in the default unchecked context, and >> on int is arithmetic, so the
		// sign bit spreads.
		key = ~key + (key << 15);
		key = key ^ (key >> 12);
		key = key + (key << 2);
		key = key ^ (key >> 4);
		key = key * 2057;
		key = key ^ (key >> 16);

		return key;
	}

	public static float Lerp(float t, float v0, float v1)
	{
		// t is not clamped: t = 0.25 between 0 and 8 gives 2.
		return (1f - t) * v0 + t * v1;
	}

	public static float EaseInOut01(float t, float steepness)
	{
		float t2 = t * t;
		// t = 0.5 gives 0.5, and t = 0.25 gives 0.0625 / 0.625 = 0.1.
		return t2 / (t2 + (1f - t) * (1f - t));
	}

	public static float Max(float a, float b, float c)
	{
		return Max(a, Max(b, c));
	}

	public static float Max(float a, float b)
	{
		return (b > a) ? b : a;
	}

	public static float Min(float a, float b)
	{
		return (b > a) ? a : b;
	}

	public static int Max(int a, int b, int c)
	{
		return Max(a, Max(b, c));
	}

	public static int Max(int a, int b)
	{
		return (b > a) ? b : a;
	}

	public static int Min(int a, int b)
	{
		return (b > a) ? a : b;
	}

	public static int Abs(int x)
	{
		return (x > 0) ? x : -x;
	}

	public static float Abs(float x)
	{
		return (x > 0f) ? x : -x;
	}

	public static int RoundToInt(float f)
	{
		// Adds 0.5 and then truncates: 2.5 gives 3, and 2.4 gives 2.
		return (int)(f + 0.5f);
	}

	public static int GetVsyncCount(float displayRefreshRate, int targetFrameRate)
	{
		int vsyncCount = 0;

		if (targetFrameRate != -1)
			vsyncCount = Mathf.Max(Mathf.RoundToInt(displayRefreshRate / targetFrameRate), 1);
		else
			vsyncCount = 0;		// Not using Application.targetFrameRate

		return vsyncCount;
	}
}
