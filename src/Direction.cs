/// <summary>
/// The four ways GameCore moves, searches and compares along the grid.
/// </summary>
public enum Direction
{
    Left,
    Right,
    Up,
    Down
}
