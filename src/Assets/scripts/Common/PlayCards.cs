/*
 * Clickable bet cell with an Animator and sound. It keeps a clamped Quantity, a multiplier and
 * their product FinalQnty, and it moves and recolours the item label while a bet is placed. It
 * drives Animator triggers for winner, result and hover. Pointer handling uses Invoke to tell a
 * short click from a half-second hold. Typed quantities go through the same clamping, then notify
 * listeners and the GameController, which may copy the value to family or multi-series boards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Static;
using UnityEngine.Events;
using Assets.scripts.Common;
using System.Linq;

namespace Assets.scripts.Common
{
    [RequireComponent(typeof(AudioSource))]
    [RequireComponent(typeof(Animator))]
    public class PlayCards : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
    {
        [SerializeField] public string Item;
        [SerializeField] public int RowPosition;
        [SerializeField] public int ColPosition;
        [SerializeField] public popupScript popupMsg;
        [SerializeField] public InputField txtCount;
        [SerializeField] public Text txtItem;
        [SerializeField] public float ItemPaddingUpward;
        [SerializeField] public float ItemPaddingLeft;
        [SerializeField] public int TabLocation;
        [SerializeField] public int ChanceType = 1;
        [SerializeField] public AudioClip clipClick;
        [SerializeField] public AudioClip clipRightClick;
        [SerializeField] public string customTag;
        [SerializeField] public bool ChangeItemTextColor = false;
        [SerializeField] public bool ShowWinnerAnimation = true;
        [SerializeField] public bool ShowResultAnimation = true;
        [SerializeField] private string HoverAnmTrigger = string.Empty;
        private Animator m_Animator;
        private AudioSource audioSource;
        [SerializeField] public bool RestrictToSingleItem;
        /// <summary>
        /// Defaults to 2, so FinalQnty is twice Quantity until QntyMultiplier is set.
        /// </summary>
        private int _QntyMultiplier = 2;
        private Assets.scripts.Games.GameController maincontroller = null;
        public UnityEvent Quantity_Changed;
        private Vector3 ItemBeginPosition;
        /// <summary>
        /// Set by OnLongPress so that the following pointer-up does not also count as a click.
        /// </summary>
        private bool held;
        /// <summary>
        /// Seconds a press must last before OnLongPress fires.
        /// </summary>
        private float holdTime = 0.5f;

        public int Quantity { get; private set; }

        /// <summary>
        /// Setting the multiplier recomputes FinalQnty at once, e.g. Quantity 4 with multiplier 3
        /// gives 12.
        /// </summary>
        public int QntyMultiplier
        {
            get { return _QntyMultiplier; }
            set
            {
                _QntyMultiplier = value;
                FinalQnty = Quantity * _QntyMultiplier;
            }
        }

        public int FinalQnty { get; private set; }

        private void Start()
        {
            m_Animator = gameObject.GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            if (txtItem != null)
            {
                txtItem.text = Item;
                txtCount.placeholder.GetComponent<Text>().text = Item;
                // The label's starting local position is kept so it can be restored when the
                // quantity returns to 0.
                ItemBeginPosition = txtItem.transform.localPosition;
            }
            maincontroller = FindObjectOfType<Assets.scripts.Games.GameController>();
        }

        /// <summary>
        /// Re-applies PlayCount on enable so the Animator reflects the current bet again.
        /// </summary>
        private void OnEnable()
        {
            if (Quantity > 0)
            {
                m_Animator?.SetInteger("PlayCount", Quantity);
            }
        }

        public void Animate_Winner()
        {
            if (ShowWinnerAnimation)
            {
                m_Animator?.SetTrigger("Winner");
            }
        }

        public void Animate_Result()
        {
            if (ShowResultAnimation)
            {
                m_Animator?.SetTrigger("Result");
            }
        }

        public void Animate_ClearAll()
        {
            m_Animator?.ResetTrigger("Click");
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
        /// Clamping is the same as in the other cells: negatives go to 0, values are capped at
        /// MaxBetQuantity(ChanceType) with a warning popup, and, unless skipMin is set, nonzero
        /// values under MinBetQuantity reset to 0 with a warning.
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
            // At 0 the label returns to ItemBeginPosition and turns black. Otherwise it shifts by
            // ItemPaddingLeft and ItemPaddingUpward and turns white, e.g. begin (0,0) with
            // paddings 5 and 10 gives (5,10). The label moves only when ItemPaddingUpward is
            // nonzero.
            if (Quantity == 0)
            {
                if (txtItem != null && ItemPaddingUpward != 0f && Quantity == 0)
                {
                    txtItem.transform.localPosition = ItemBeginPosition;
                }
                if (txtItem != null && ChangeItemTextColor)
                {
                    txtItem.color = Color.black;
                }
            }
            else
            {
                if (txtItem != null && ItemPaddingUpward != 0f && Quantity != 0)
                {
                    txtItem.transform.localPosition = new Vector3(ItemBeginPosition.x + ItemPaddingLeft, ItemBeginPosition.y + ItemPaddingUpward, ItemBeginPosition.z);
                }
                if (txtItem != null && ChangeItemTextColor)
                {
                    txtItem.color = Color.white;
                }
            }
            // FinalQnty follows the current multiplier, e.g. 4 × 2 = 8.
            FinalQnty = Quantity * _QntyMultiplier;
            // Pending Winner and Result triggers are cleared so an earlier animation request does
            // not play after the bet changes.
            if (ShowWinnerAnimation)
            {
                m_Animator?.ResetTrigger("Winner");
            }
            if (ShowResultAnimation)
            {
                m_Animator?.ResetTrigger("Result");
            }
            
            txtCount.SetTextWithoutNotify((Quantity == 0) ? "" : Quantity.ToString());
            m_Animator?.SetInteger("PlayCount", Quantity);
        }

        /// <summary>
        /// Schedules OnLongPress after holdTime. A release or exit before then cancels it, so a
        /// quick press becomes a click on release.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            held = false;
            Invoke(nameof(OnLongPress), holdTime);
        }

        /// <summary>
        /// If the hold already fired, held is true and the release adds no second click.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            CancelInvoke(nameof(OnLongPress));
            if (!held)
            {
                ClickEvent(eventData.button);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            CancelInvoke(nameof(OnLongPress));
        }

        void OnLongPress()
        {
            held = true;
            // A long press is reported as a left-button click with longPress set.
            ClickEvent(PointerEventData.InputButton.Left, true);
        }

        private void ClickEvent(PointerEventData.InputButton btn, bool longPress = false)
        {

        }

        /// <summary>
        /// When RestrictToSingleItem is set, every other PlayCards in the scene with a bet on a
        /// different Item is zeroed, so only this item keeps one.
        /// </summary>
        private void SingleItemRestrict()
        {
            if (!RestrictToSingleItem) return;
            PlayCards[] Mycards = FindObjectsOfType<PlayCards>();
            if (Mycards != null)
            {
                Mycards.Where(x => x.Quantity > 0 && x.Item != Item)?.ToList()?.ForEach(x =>
                {
                    x.SetQuantity(0);
                });
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // The hover trigger is optional; an empty name plays nothing.
            if (!string.IsNullOrEmpty(HoverAnmTrigger))
            {
                m_Animator?.SetTrigger(HoverAnmTrigger);
            }
        }

        public void QntyText_Changed(string text)
        {
            if (Static_RuntimeVariable.LockUserInput)
            {
                txtCount.text = string.Empty;
                return;
            }
            int intValue = 0; int.TryParse(text, out intValue);
            // Typed input uses skipMin, so a value under the minimum is kept as typed.
            SetQuantityInternal(intValue, true);
            Quantity_Changed.Invoke();
            // The raw parsed intValue is passed here, not the clamped Quantity. It is then copied
            // to multiple boards when several series are selected.
            if (maincontroller != null && maincontroller.checkFamily.isOn)
            {
                maincontroller.CopyBoardToFamily(Item, ChanceType, intValue);
            }
            if (maincontroller != null && maincontroller.MultiSeries_Selected)
            {
                maincontroller.MultiInput_CopyBoard();
            }
        }
    }
}
