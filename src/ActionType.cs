/// <summary>
/// Eight actions, OnSettings through OnBackFromInfo, valued 0 to 7 by default.
/// </summary>
public enum ActionType
{ OnSettings, OnPlay, OnGameOver, OnRestart, OnAdShow, OnSettingsBack, OnInfoActive, OnBackFromInfo }
