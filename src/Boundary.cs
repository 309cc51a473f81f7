/*
 * Serializable x range, defaulting to 121 to 134, that CarController clamps its target x into.
 */
using System;

[Serializable]
public class Boundary
{
    public float xMin = 121.0f;
    public float xMax = 134.0f;
}
