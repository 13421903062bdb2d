/*
 * Game-selection button. It shows a hover image on pointer enter and exit or when focus is set,
 * and it toggles its GameID in a comma-separated favourites list stored through ZPlayerPrefs. The
 * list holds at most five IDs, and the favourite click event fires after each save.
 */
using Static;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.scripts.common
{
    public class GameSelectionBtn : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public int GameID;
        [SerializeField] private Image imageHover;
        [SerializeField] private Button.ButtonClickedEvent onFavClick = new Button.ButtonClickedEvent();
        [HideInInspector] public bool IsFocused;

        public void SaveToFav()
        {
            // Trim(',') removes commas at the ends, e.g. ",3,7," becomes "3,7", so Split gives no
            // empty first or last entry; any non-numeric entry makes int.Parse throw.
            string list = ZPlayerPrefs.GetString(Static_FixedVariable.key_FavList).Trim(',');
            List<int> intList = new List<int>();

            if (!string.IsNullOrEmpty(list))
            {
                intList = list.Split(',').Select(int.Parse).ToList();
            }

            // An ID already in the list is removed. A new one is added only while fewer than five
            // are stored, so a sixth is dropped, but the list is still saved and the event still
            // fires.
            if (intList.Contains(GameID))
            {
                intList.Remove(GameID);
            }
            else
            {
                if (intList.Count < 5) intList.Add(GameID);
            }

            ZPlayerPrefs.SetString(Static_FixedVariable.key_FavList, string.Join(",", intList));
            onFavClick.Invoke();
        }

        public void SetFocus(bool value)
        {
            IsFocused = value;
            // The image is toggled only when its active state differs from the requested focus.
            if (imageHover != null && imageHover.gameObject.activeInHierarchy != value)
            {
                imageHover.gameObject.SetActive(value);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (imageHover != null && !imageHover.gameObject.activeInHierarchy)
            {
                imageHover.gameObject.SetActive(true);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (imageHover != null && imageHover.gameObject.activeInHierarchy)
            {
                imageHover.gameObject.SetActive(false);
            }
        }
    }
}
