/// <summary>
/// Five values, AD through None, numbered 0 to 4 by default.
/// </summary>
public enum AdType
{ AD,Gist,Rulet,Share,None}
