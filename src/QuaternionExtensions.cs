using UnityEngine;

public static class QuaternionExtensions
{
	/// <summary>
	/// Returns quaternion with random Y euler rotation.
	/// </summary>
	/// <returns>The random y rotation.</returns>
	public static Quaternion RandomYRotation()
	{
		// Random.value spans 0 to 1 inclusive, giving 0 to 360 degrees around Y.
		return Quaternion.Euler(0, Random.value * 360, 0);
	}
}
