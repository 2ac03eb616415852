/*
 * Exponential smoothing toward a target whose result does not depend on frame rate. Each call
 * moves the fraction 1 − e^(−λ·dt) of the remaining gap, so many short steps cover the same ground
 * as fewer long ones. Overloads cover floats, vectors and quaternions, each taking either an
 * explicit dt or Time.deltaTime.
 */
using UnityEngine;

public static class FramerateIndependantExponentialInterpolation
{
    /// <summary>
    /// Turns the share of the gap kept per frame into a rate: t = 0.9 at 60 fps gives λ ≈ 6.32, and
    /// e^(−6.32/60) ≈ 0.9. t must be above 0, and t = 1 gives λ = 0, which never moves.
    /// </summary>
    public static float CalculateLambda(float t, float fps = 60f)
    {
        return -Mathf.Log(t) * fps;
    }

    public static float Lerp(float a, float b, float lambda, float dt)
    {
        // Example: λ = 12 and dt = 0.02 give 1 − e^(−0.24) ≈ 0.21, so about 21% of the gap closes.
        return Mathf.Lerp(a, b, 1 - Mathf.Exp(-lambda * dt));
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
    /// </summary>
    public static float Lerp(float a, float b, float lambda)
    {
        return Mathf.Lerp(a, b, 1 - Mathf.Exp(-lambda * Time.deltaTime));
    }

    public static Vector2 Lerp(Vector2 a, Vector2 b, float lambda, float dt)
    {
        return Vector2.Lerp(a, b, 1 - Mathf.Exp(-lambda * dt));
    }

    public static Vector2 Lerp(Vector2 a, Vector2 b, float lambda)
    {
        return Vector2.Lerp(a, b, 1 - Mathf.Exp(-lambda * Time.deltaTime));
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float lambda, float dt)
    {
        return Vector3.Lerp(a, b, 1 - Mathf.Exp(-lambda * dt));
    }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float lambda)
    {
        return Vector3.Lerp(a, b, 1 - Mathf.Exp(-lambda * Time.deltaTime));
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float lambda, float dt)
    {
        return Quaternion.Lerp(a, b, 1 - Mathf.Exp(-lambda * dt));
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float lambda)
    {
        return Quaternion.Lerp(a, b, 1 - Mathf.Exp(-lambda * Time.deltaTime));
    }

    public static Vector3 Slerp(Vector3 a, Vector3 b, float lambda, float dt)
    {
        return Vector3.Slerp(a, b, 1 - Mathf.Exp(-lambda * dt));
    }

    public static Vector3 Slerp(Vector3 a, Vector3 b, float lambda)
    {
        return Vector3.Slerp(a, b, 1 - Mathf.Exp(-lambda * Time.deltaTime));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float lambda, float dt)
    {
        return Quaternion.Slerp(a, b, 1 - Mathf.Exp(-lambda * dt));
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float lambda)
    {
        return Quaternion.Slerp(a, b, 1 - Mathf.Exp(-lambda * Time.deltaTime));
    }
}
