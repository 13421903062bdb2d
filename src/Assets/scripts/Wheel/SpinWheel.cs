using System.Collections;
using Assets.scripts.Games;
using Static;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Wheel
{
    /// <summary>
    /// Result wheel of the one-board games: it spins through the draw, tells its listener when the
    /// result is wanted, then stops on the result and tells it the spin is over.
    /// </summary>
    public class SpinWheel : MonoBehaviour
    {
        [SerializeField]
        private GameEventHandler EventCompleteListener;
        [SerializeField]
        private Text txtResult;
        [SerializeField]
        private Text txtMultiply;
        [SerializeField]
        private GameObject RouletteBall;

        /// <summary>
        /// The wheel spins this long before asking for the result, past the controller's second
        /// result request.
        /// </summary>
        [SerializeField]
        private float BeginSpinTime = 6f;
        [SerializeField]
        private float EndSpinTime = 3f;

        public string Result { get; set; }
        public string Multiply { get; set; }
        public string Result_2 { get; set; }
        public string Result_3 { get; set; }
        public string Result_4 { get; set; }
        public string Result_5 { get; set; }
        public string Result_6 { get; set; }
        public string Result_7 { get; set; }
        public string Result_8 { get; set; }
        public string Result_9 { get; set; }
        public string Result_10 { get; set; }

        public void SetLastResult(string result, string multiply)
        {
            ShowResult(result, multiply);
        }

        public void HideRouletteBall()
        {
            if (RouletteBall != null)
                RouletteBall.SetActive(false);
        }

        public void StartSpin()
        {
            // Cleared so that a result left over from the previous draw is never reused.
            Result = string.Empty;
            Multiply = string.Empty;
            StartCoroutine(Spin());
        }

        private IEnumerator Spin()
        {
            Static_RuntimeVariable.LockUserInput = true;
            float timer = 0f;
            while (timer < BeginSpinTime)
            {
                timer += Time.deltaTime;
                txtResult.text = Random.Range(0, 10).ToString();
                yield return null;
            }

            EventCompleteListener.Event_OnPreSpinCompleted();
            if (string.IsNullOrEmpty(Result))
            {
                EventCompleteListener.Event_OnNoResultFoundError();
                yield break;
            }

            yield return new WaitForSeconds(EndSpinTime);
            if (RouletteBall != null)
                RouletteBall.SetActive(true);
            ShowResult(Result, Multiply);
            EventCompleteListener.Event_OnResultSpinCompleted();
        }

        private void ShowResult(string result, string multiply)
        {
            txtResult.text = Static_RuntimeVariable.SelectedGameType == GameType.G220 ? Static_Function.GetFigureFromPatti(result ?? "", false) : result;
            if (txtMultiply != null)
                txtMultiply.text = multiply == "N" ? string.Empty : multiply;
        }
    }
}
