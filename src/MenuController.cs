using UnityEngine;

/// <summary>
/// Opens and closes the windows for the interface actions and shows or hides the bottom panel.
/// </summary>
public class MenuController : MonoBehaviour
{
    public GameController gameController;
    public GameObject menuWindow;
    public GameObject settingsWindow;
    public GameObject infoWindow;
    public GameObject gameOverWindow;
    public GameObject tutorialWindow;
    public GameObject ShareWindow;
    /// <summary>
    /// The bottom button panel; the reward panels are outside it, so hiding it does not stop
    /// their payout.
    /// </summary>
    public GameObject botPanel;

    void OnEnable()
    {
        ButtonController.OnAdFinishFalse += ShowBotPanel;
    }

    void OnDisable()
    {
        ButtonController.OnAdFinishFalse -= ShowBotPanel;
    }

    public void OnWindowAction(ActionType action)
    {
        switch (action)
        {
            case ActionType.OnSettings:
                settingsWindow.SetActive(true);
                break;
            case ActionType.OnSettingsBack:
                settingsWindow.SetActive(false);
                break;
            case ActionType.OnInfoActive:
                infoWindow.SetActive(true);
                break;
            case ActionType.OnBackFromInfo:
                infoWindow.SetActive(false);
                break;
            case ActionType.OnPlay:
                menuWindow.SetActive(false);
                gameController.StartGame();
                break;
            case ActionType.OnGameOver:
                // A tutorial lasts one run.
                tutorialWindow.SetActive(false);
                gameController.isTutor = false;
                gameOverWindow.SetActive(true);
                break;
            case ActionType.OnRestart:
                gameOverWindow.SetActive(false);
                gameController.Restart();
                menuWindow.SetActive(true);
                break;
        }
    }

    public void ShowBotPanel()
    {
        botPanel.SetActive(true);
    }

    public void HideBotPanel()
    {
        botPanel.SetActive(false);
    }

    public void TutorialStart()
    {
        tutorialWindow.SetActive(true);
        OnWindowAction(ActionType.OnPlay);
    }
}
