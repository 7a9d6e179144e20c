using UnityEngine;

public static class Vector3Extensions
{
    /// <summary>
    /// Returns vector's x and z with other's y.
    /// </summary>
    public static Vector3 XZ(this Vector3 vector, Vector3 other)
    {
        return new Vector3(vector.x, other.y, vector.z);
    }

    /// <summary>
    /// Returns vector's y alone; x and z are zero.
    /// </summary>
    public static Vector3 Y(this Vector3 vector)
    {
        return new Vector3(0, vector.y, 0);
    }
}
