/// <summary>
/// Four directions plus ZERO, which is last, numbered 0 to 4.
/// </summary>
public enum MoveDirectionType
{ UP, DOWN, RIGHT, LEFT, ZERO}
