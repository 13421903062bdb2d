/*
 * Scene controller for the result screen: Start opens the result window, and the back button or
 * the Close and NavGame keys return to the selected game type's scene unless user input is locked.
 * OnSystemError_Handler sends Ethernet errors to the login scene, reloads the current scene for
 * Server and Danger, and closes the dialog for every category.
 */
using UnityEngine;
using Assets.scripts;
using Static;
using UnityEngine.SceneManagement;

public class ResultScene : MonoBehaviour
{
    #region "GameObject Instance"
    [SerializeField]
    popupScript _PopupMessageBox;
    [SerializeField]
    ErrorMessageBox _ErrorDialog;
    [SerializeField]
    ResultHistory _ResultWindow;
    #endregion


    // Start is called before the first frame update
    public void Start()
    {
        _ResultWindow.ShowResultWindow();
    }

    public void ButtonClick_BackToGame()
    {
        SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)Static.Static_RuntimeVariable.SelectedGameType));
    }

    public void OnSystemError_Handler(Assets.scripts.Utility.ErrorCategory errorCategory)
    {
        switch (errorCategory)
        {
            case Assets.scripts.Utility.ErrorCategory.Ethernet:
                SceneManager.LoadScene(Static.Static_FixedVariable.SceneName_Login);
                break;
            case Assets.scripts.Utility.ErrorCategory.Server:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case Assets.scripts.Utility.ErrorCategory.Danger:
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
        }

        _ErrorDialog.CloseError();
    }

    // Update is called once per frame
    void Update()
    {
        // Keys are only inspected on frames where some key went down.
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }

    void KeyboardFunction()
    {
        // The lock only blocks the keyboard shortcut; the back button still calls
        // ButtonClick_BackToGame.
        if (Static.Static_RuntimeVariable.LockUserInput)
            return;
        else if (Input.GetKeyDown(Static.Static_Keyboard.Key_Close) ||
            Input.GetKeyDown(Static.Static_Keyboard.Key_NavGame))
        {
            ButtonClick_BackToGame();
            return;
        }
    }
}
