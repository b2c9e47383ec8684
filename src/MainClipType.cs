/// <summary>
/// Four values, btnClick through getCoin, numbered 0 to 3 by default.
/// </summary>
public enum MainClipType
{ btnClick, playerLose, plaierPartBroken, getCoin }
