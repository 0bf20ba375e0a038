public static class MathUtilities {

    public static bool Outside(float value, float min, float max) {
        return value < min || value > max;
    }

    /// <summary>
    /// Steps within min..max, wrapping past either end: LoopAdvance(max, min, max, 1) is min.
    /// </summary>
    public static int LoopAdvance(int value, int min, int max, int step) {
        int length = max - min + 1;
        return min + ((value - min + step) % length + length) % length;
    }

    /// <summary>
    /// Wraps a count into 1..length: Repeat(3, 3) is 3 and Repeat(4, 3) is 1.
    /// </summary>
    public static int Repeat(int value, int length) {
        return (value - 1) % length + 1;
    }
}
