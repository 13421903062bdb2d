/*
 * Runs the report scene: on start it asks the report window to show a report with argument 0. The
 * player returns to the selected game's scene by button or by key. System errors switch scenes by
 * category and then close the error dialog.
 */
using Assets.scripts.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.scripts.Pages
{
    class ReportScene : MonoBehaviour
    {
        [SerializeField] private popupScript _PopupMessageBox;
        [SerializeField] private ErrorMessageBox _ErrorDialog;
        [SerializeField] private RetailerReport _ReportWindow;

        public void Start()
        {
            _ReportWindow.ShowReport(0);
        }

        public void ButtonClick_BackToGame()
        {
            // The scene name comes from the integer value of the selected game type, so this
            // returns to whichever scene that type maps to.
            SceneManager.LoadScene(Static.Static_FixedVariable.SceneNameByGameTypeID((int)Static.Static_RuntimeVariable.SelectedGameType));
        }

        public void OnSystemError_Handler(ErrorCategory errorCategory)
        {
            // Ethernet errors go to the login scene, server and danger errors reload the current
            // scene, and every other category keeps the scene.
            switch (errorCategory)
            {
                case ErrorCategory.Ethernet:
                    SceneManager.LoadScene(Static_FixedVariable.SceneName_Login);
                    break;
                case ErrorCategory.Server:
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    break;
                case ErrorCategory.Danger:
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                    break;
                case ErrorCategory.Warning:
                    break;
                case ErrorCategory.Printer:
                    break;
                case ErrorCategory.Password:
                    break;
                case ErrorCategory.Update:
                    break;
                case ErrorCategory.Gift:
                    break;
                case ErrorCategory.Settings:
                    break;
                default:
                    break;
            }
            // This runs for every category, including those that change scene, because LoadScene
            // only takes effect on the next frame.
            _ErrorDialog.CloseError();
        }

        void Update()
        {
            // The specific key checks run only on frames where some key went down.
            if (Input.anyKeyDown)
                KeyboardFunction();
        }

        void KeyboardFunction()
        {
            // While the shared input lock is set, keyboard shortcuts do nothing.
            if (Static_RuntimeVariable.LockUserInput)
                return;
            if (Input.GetKeyDown(Static_Keyboard.Key_Close) || Input.GetKeyDown(Static_Keyboard.Key_NavGame))
            {
                ButtonClick_BackToGame();
                return;
            }
        }

    }
}
