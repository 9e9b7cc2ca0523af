/// <summary>
/// Small numeric helpers: clamping a float into a range, making a single-bit mask and testing bits
/// against a mask.
/// </summary>
public class GameMathUtil
{
    public static float VerifyNum(float v, float min, float max)
    {
        // Checks min before max, so if min > max the result is min whenever v < min.
        if (v < min)
        {
            v = min;
        }
        else if (v > max)
        {
            v = max;
        }
        return v;
    }

    public static int BitMoveLeft(int v)
    {
        // BitMoveLeft(3) is 8; C# masks the shift count to its low 5 bits, so 32 gives 1.
        return (1 << v);
    }

    public static int CheckBit(int v, int f)
    {
        // Returns the shared bits rather than a bool: CheckBit(6, 2) is 2.
        return (v & f);
    }
}
