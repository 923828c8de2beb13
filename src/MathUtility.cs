/// <summary>
/// Multiplies 2 through number, so 0, 1 and negative numbers give 1, and 5 gives 120. Results above
/// 12! do not fit in an int.
/// </summary>
public static class MathUtility
{
    public static int Factorial(int number)
    {
        var result = 1;

        for (var i = 2; i <= number; i++)
        {
            result *= i;
        }

        return result;
    }
}
