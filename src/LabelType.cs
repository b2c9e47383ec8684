/// <summary>
/// Two values, Sprite and Text, numbered 0 and 1 by default.
/// </summary>
public enum LabelType
{ Sprite, Text  }
