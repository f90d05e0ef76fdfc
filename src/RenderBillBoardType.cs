/// <summary>
/// Billboard render modes: facing normally, or constrained horizontally or vertically.
/// </summary>
public enum RenderBillBoardType
{
    Normal = 0,
    Horizontal = 1,
    Vertical = 2,
}
