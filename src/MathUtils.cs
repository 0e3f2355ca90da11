/*
 * Static math helpers: thin wrappers over Mathf and Quaternion, a signed point-to-plane distance,
 * an interception solver and a shuffled integer range.
 */
using UnityEngine;

/// <summary>
/// 数学工具
/// </summary>
public static class MathUtils
{
    public static float Clamp(float value, float min, float max) { return Mathf.Clamp(value, min, max); }
    public static float Min(float a, float b) { return Mathf.Min(a, b); }
    public static float Max(float a, float b) { return Mathf.Max(a, b); }
    public static int RoundToInt(float f) { return Mathf.RoundToInt(f); }
    public static float MoveTowards(float current, float target, float maxDelta) { return Mathf.MoveTowards(current, target, maxDelta); }
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegrees) { return Quaternion.RotateTowards(from, to, maxDegrees); }

    /// <summary>
    /// 点到平面（过planePoint、法线planeNormal）的有向距离
    /// </summary>
    public static float PointPlaneDistance(Vector3 point, Vector3 planeNormal, Vector3 planePoint)
    {
        // The normal is normalized, so its length does not scale the result. The sign is positive
        // on the side the normal points to; for example, point (0,5,0) with normal (0,2,0) through
        // the origin gives 5.
        return Vector3.Dot(point - planePoint, planeNormal.normalized);
    }

    public static Bounds NewBounds(Vector3 center, Vector3 size)
    {
        return new Bounds(center, size);
    }

    /// <summary>
    /// 从shooter以speed射出，能在何处截住以velocity运动、当前在target的物体；追不上时返回false
    /// </summary>
    public static bool CalculateIntersection(Vector3 shooter, Vector3 target, Vector3 velocity, float speed, out Vector3 point)
    {
        // Solves |d + v t| = speed t for time t. Squaring gives a t² + b t + c = 0 with these
        // coefficients.
        Vector3 d = target - shooter;
        float a = Vector3.Dot(velocity, velocity) - speed * speed;
        float b = 2f * Vector3.Dot(d, velocity);
        float c = Vector3.Dot(d, d);
        float t = -1f;
        // Equal speeds make the equation linear, t = -c/b, which is positive only when the target
        // is closing in (b < 0).
        if (Mathf.Abs(a) < 1e-6f)
        {
            if (Mathf.Abs(b) > 1e-6f) t = -c / b;
        }
        else
        {
            float disc = b * b - 4f * a * c;
            if (disc >= 0)
            {
                float r = Mathf.Sqrt(disc);
                float t1 = (-b - r) / (2f * a), t2 = (-b + r) / (2f * a);
                // Takes the earliest positive root, otherwise the larger root, which may still be
                // negative.
                t = Mathf.Min(t1, t2) > 0 ? Mathf.Min(t1, t2) : Mathf.Max(t1, t2);
            }
        }
        // point is assigned even when the target cannot be reached, so callers must check the
        // return value. Example: a stationary target 10 away at speed 5 gives a=-25, b=0, c=100
        // and roots ±2, so t=2 and point equals target.
        point = target + velocity * t;
        return t > 0;
    }

    public static bool CalculateIntersection(Vector2 shooter, Vector2 target, Vector2 velocity, float speed, out Vector2 point)
    {
        Vector3 p;
        // Runs the 3D solver with z = 0.
        bool result = CalculateIntersection((Vector3)shooter, (Vector3)target, (Vector3)velocity, speed, out p);
        point = p;
        return result;
    }

    /// <summary>
    /// [min, max)之间的整数打乱顺序
    /// </summary>
    public static int[] RandomArrayInRange(int min, int max)
    {
        // Fills min to max-1 in order, then shuffles from the back. max equal to min gives an
        // empty array; max below min gives a negative size, and the allocation throws.
        int[] result = new int[max - min];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = min + i;
        }
        for (int i = result.Length - 1; i > 0; i--)
        {
            // The int overload of Random.Range excludes its upper bound, so j is in 0..i and may
            // equal i.
            int j = Random.Range(0, i + 1);
            int temp = result[i];
            result[i] = result[j];
            result[j] = temp;
        }
        return result;
    }
}
