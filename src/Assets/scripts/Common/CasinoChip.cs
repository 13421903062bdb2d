/*
 * Chip selector for the betting UI. Each chip shows its value on its label and plays a hover
 * trigger on its Animator. A left click, ignored while the shared input lock is set, makes it the
 * one chip with the Animator's Selected flag, stores its value in the shared SelectedChip setting
 * and plays a click sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Static;

namespace Assets.scripts.Common
{
    /// <summary>
    /// ExecuteInEditMode also runs Start in the editor, so the label shows ChipValue outside play
    /// mode.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    [ExecuteInEditMode]
    public class CasinoChip : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler
    {
        [SerializeField] public int ChipValue;
        [SerializeField] public Text txtChipText;
        [SerializeField] public AudioClip ClipClick;

        private Animator m_Animator;
        // Play sounds
        private AudioSource audioSource;

        private void Start()
        {
            txtChipText.text = ChipValue.ToString();
            m_Animator = gameObject.GetComponent<Animator>();
            audioSource = GetComponent<AudioSource>();
            // A chip whose value already equals the shared selection starts highlighted, e.g.
            // ChipValue 10 with SelectedChip 10.
            if (ChipValue == Static_RuntimeVariable.SelectedChip)
            {
                m_Animator.SetBool("Selected", true);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            m_Animator.SetTrigger("MouseHover");
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Static_RuntimeVariable.LockUserInput) return;

            if (eventData.button == PointerEventData.InputButton.Left)
            {
                // Every chip's Selected flag is cleared before this one is set, which leaves a
                // single highlighted chip.
                CasinoChip[] allChips = FindObjectsOfType<CasinoChip>();
                foreach (var chip in allChips)
                {
                    chip.GetComponent<Animator>().SetBool("Selected", false);
                }
                m_Animator.SetBool("Selected", true);
                Static_RuntimeVariable.SelectedChip = ChipValue;
                txtChipText.text = ChipValue.ToString();
                audioSource.PlayOneShot(ClipClick);
            }
        }
    }
}
