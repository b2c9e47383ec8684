using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's coins and skins and starts, ends and restarts a run.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Raised with the new count whenever the coins change, and once at start.
    /// </summary>
    public static Action<int> OnCoinChange;
    public SoundController soundController;
    public MenuController menuController;
    public PlayerMove playerMove;
    public PathGanarator pathGanarator;
    public List<SkinItem> playerSkins = new List<SkinItem>();
    public int curentActiveid;
    public bool CantPlay;
    public bool isTutor;
    private int coinCount;

    public int CoinCount
    {
        get { return coinCount; }
        set
        {
            coinCount = value;
            PlayerPrefs.SetInt("coins", coinCount);
            OnCoinChange?.Invoke(coinCount);
        }
    }

    void Awake()
    {
        coinCount = PlayerPrefs.GetInt("coins");
        for (int i = 0; i < playerSkins.Count; i++)
        {
            if (PlayerPrefs.HasKey("skin" + i))
            {
                playerSkins[i].IsBlock = PlayerPrefs.GetInt("skin" + i) == 1;
            }
        }
    }

    void Start()
    {
        CantPlay = playerSkins[curentActiveid].IsBlock;
        OnCoinChange?.Invoke(coinCount);
    }

    public void SaveSkinItemState()
    {
        for (int i = 0; i < playerSkins.Count; i++)
        {
            PlayerPrefs.SetInt("skin" + i, playerSkins[i].IsBlock ? 1 : 0);
        }
    }

    public void StartGame()
    {
        playerMove.isMove = true;
    }

    /// <summary>
    /// The player stops, the lose sound plays and the game-over window opens.
    /// </summary>
    public void GameOver()
    {
        playerMove.isMove = false;
        soundController.PlaySound(MainClipType.playerLose);
        menuController.OnWindowAction(ActionType.OnGameOver);
    }

    public void Restart()
    {
        pathGanarator.ResetPath();
        playerMove.ResetPlayer();
    }
}

/// <summary>
/// A player skin; a blocked one cannot start a run.
/// </summary>
[Serializable]
public class SkinItem
{
    public bool IsBlock;
}
