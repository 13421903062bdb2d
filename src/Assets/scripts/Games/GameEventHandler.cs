using Static;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.scripts.Games
{
    /// <summary>
    /// Base of the game controllers: the draw timer and the result animations report to it.
    /// </summary>
    public abstract class GameEventHandler : MonoBehaviour
    {
        public virtual void Event_OnTimer_LastChance() { }

        public virtual void Event_OnTimer_NoMoreBet() { }

        public virtual void Event_OnTimer_CollectResult() { }

        public virtual void Event_OnTimer_CollectResultSecond() { }

        public virtual void Event_OnTimer_StartSpin() { }

        public virtual void Event_OnTimer_StartNextDraw() { }

        public virtual void Event_OnPreSpinCompleted() { }

        public virtual void Event_OnNoResultFoundError() { }

        public virtual void Event_OnResultSpinCompleted() { }

        /// <summary>
        /// Leaves the game for the selection scene.
        /// </summary>
        public virtual void Event_BackToSelectionScene()
        {
            SceneManager.LoadScene(Static_FixedVariable.SceneName_GameSelection);
        }
    }
}
