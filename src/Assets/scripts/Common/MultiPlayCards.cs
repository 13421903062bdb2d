/*
 * Bet cell for a grid board. It holds an item label and a quantity text field, and it clamps
 * quantities to per-chance-type minimum and maximum settings. It sends edits to the
 * GameController100D found in Start. Text that starts and ends with the barcode key opens the
 * claim window instead of setting a quantity. After a normal edit the controller stores the board
 * and, depending on game type, the family toggle and the number of selected series, copies the
 * value to other boards; Quantity_Changed then fires.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Static;
using Assets.scripts.Games;

namespace Assets.scripts.Common
{
    public class MultiPlayCards : MonoBehaviour
    {
        [SerializeField] public string Item;
        [SerializeField] public int RowPosition;
        [SerializeField] public int ColPosition;
        [SerializeField] public popupScript popupMsg;
        [SerializeField] public InputField txtCount;
        [SerializeField] public Text txtItem;
        [SerializeField] public bool ChangeItemTextColor;
        [SerializeField] public int Index;
        [SerializeField] public int ChanceType;
        public UnityEvent Quantity_Changed;

        /// <summary>
        /// Quantity is set only through SetQuantityInternal, so it is never negative and never
        /// above MaxBetQuantity for ChanceType.
        /// </summary>
        public int Quantity { get; private set; }
        private GameController100D maincontroller = null;

        private void Start()
        {
            maincontroller = FindObjectOfType<GameController100D>();
            if (txtItem != null)
            {
                txtItem.text = Item;
                txtCount.placeholder.GetComponent<Text>().text = Item;
            }
        }

        public void Animate_Winner()
        {
        }

        public void Animate_Result()
        {
        }

        public void Animate_ClearAll()
        {
        }

        public void SetQuantityExclMin(int _qty)
        {
            SetQuantityInternal(_qty, true);
        }

        public void SetQuantity(int _qty)
        {
            SetQuantityInternal(_qty, false);
        }

        /// <summary>
        /// Clamps in this order: negatives become 0, values over MaxBetQuantity(ChanceType) are
        /// capped with a warning, and, unless skipMin is set, a nonzero value under the minimum
        /// becomes 0 with a warning. With max 500 and min 5: 700 gives 500, 3 gives 0, and 3 with
        /// skipMin stays 3.
        /// </summary>
        private void SetQuantityInternal(int _qty, bool skipMin)
        {
            Quantity = (_qty < 0) ? 0 : _qty;
            if (Quantity > Static_SettingsVariable.MaxBetQuantity(ChanceType))
            {
                Quantity = Static_SettingsVariable.MaxBetQuantity(ChanceType);
                popupMsg.ShowPopup(Static_FixedVariable.Message_LimitExceeded, Utility.ErrorSeverity.Warning);
            }
            if (!skipMin && Quantity > 0 && Quantity < Static_SettingsVariable.MinBetQuantity(ChanceType))
            {
                Quantity = 0;
                popupMsg.ShowPopup(Static_FixedVariable.Message_LimitLow, Utility.ErrorSeverity.Warning);
            }

            // SetTextWithoutNotify does not raise the field's change event, so this does not
            // re-enter QntyText_Changed; zero shows as empty so the placeholder item label
            // appears.
            txtCount.SetTextWithoutNotify((Quantity == 0) ? "" : Quantity.ToString());
        }

        public void QntyText_Changed(string text)
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                txtCount.text = string.Empty;
                return;
            }

            // On empty text, text[0] throws; the exception is swallowed and the empty text is then
            // parsed as 0.
            try
            {
                if (char.ToUpper(text[0]) == char.ToUpper(Static_Keyboard.Key_Barcode) && maincontroller != null)
                {
                    // A barcode needs more than two characters with the key at both ends; shorter
                    // or unterminated text returns without touching the quantity.
                    if (text.Length > 2)
                    {
                        if (char.ToUpper(text[text.Length - 1]) == char.ToUpper(Static_Keyboard.Key_Barcode))
                        {
                            maincontroller._claimWindow.ShowWindowWithTicketID(text);
                            txtCount.SetTextWithoutNotify(string.Empty);
                        }
                    }
                    return;
                }
            }
            catch (System.Exception) { }
            

            int intValue = 0; int.TryParse(text, out intValue);
            // Typed input skips the minimum check, so a partial entry such as 1 on the way to 10
            // is not reset to 0.
            SetQuantityInternal(intValue, true);
            if (Static_RuntimeVariable.SelectedGameType == GameType.Spin_to_Win
                || Static_RuntimeVariable.SelectedGameType == GameType.Andar_Bahar
                || Static_RuntimeVariable.SelectedGameType == GameType.G220)
            {
                if (maincontroller != null)
                {
                    maincontroller.StoreBoardData();
                }
                Quantity_Changed.Invoke();
            }
            else
            {
                if (maincontroller != null && maincontroller.checkFamily.isOn)
                {
                    maincontroller.CopyBoardToFamily(Item, ChanceType, intValue);
                }
                // With more than one selected series, the board is stored and then copied to the
                // other boards; otherwise it is only stored.
                if (maincontroller != null && Static_RuntimeVariable.G100D.SelectedSeriesCnR.Count > 1)
                {
                    maincontroller.StoreBoardData();
                    maincontroller.copyBoardToAnotherBoard(false);
                }
                else if (maincontroller != null)
                {
                    maincontroller.StoreBoardData();
                }
                Quantity_Changed.Invoke();
            }
        }

        public void RefreshText()
        {
            if (txtItem != null)
            {
                txtItem.text = Item;
                txtCount.placeholder.GetComponent<Text>().text = Item;
            }
        }

        public void FocusText()
        {
            txtCount.ActivateInputField();
        }
    }
}
