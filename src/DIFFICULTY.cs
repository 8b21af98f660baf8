/// <summary>
/// Three difficulty values, numbered 0, 1 and 2 in declaration order.
/// </summary>
public enum DIFFICULTY
{
    EASY,
    MEDIUM,
    HARD
}
