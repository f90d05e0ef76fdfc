/// <summary>
/// Spin multiplier kinds; N means a normal spin, NONE means nothing was set.
/// </summary>
public enum PowerSpinType
{
    N = 0,
    TWOX = 1,
    THREE_X = 2,
    FOUR_X = 3,
    FIVE_X = 4,
    NONE = 5,
}
