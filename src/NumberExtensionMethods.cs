/*
 * Modulo that wraps negatives: -1 mod 3 gives ((-1 % 3) + 3) % 3 = 2 instead of -1. For positive b
 * the result lies in [0, b).
 */
using UnityEngine;

public static class NumberExtensionMethods
{
    public static float Mod(this float a, float b)
    {
        return ((a % b) + b) % b;
    }
    
    public static int Mod(this int a, int b)
    {
        return ((a % b) + b) % b;
    }
}
