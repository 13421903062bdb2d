using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Utility
{
    /// <summary>
    /// Exception manage class
    /// </summary>
    public class ExceptionManager : MonoBehaviour
    {
        /// <summary>
        /// Subscribes to every Unity log message, including errors and exceptions, for the lifetime
        /// of the app.
        /// </summary>
        private void Awake()
        {
            Application.logMessageReceived += HandleException;
            // Keeps this handler alive across scene loads so the subscription is not lost.
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Handle unity exception or Error
        /// </summary>
        private void HandleException(string logString, string stackTrace, LogType type)
        {

        }
    }
}
