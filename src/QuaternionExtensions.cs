/*
 * Builds a rotation turned only about the vertical axis, by a random 0 to 360 degrees.
 */
using UnityEngine;

public static class QuaternionExtensions
{
    public static Quaternion RandomYRotation()
    {
     return Quaternion.Euler(0f, Random.value * 360f, 0f);
    }


}
