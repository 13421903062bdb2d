/*
 * Raises the Inspector-assigned OnButton_Click event when this object's collider gets a left mouse
 * press, unless the shared input lock is set.
 */
using Static;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.scripts.Common
{
    public class BtnPlayCard12 : MonoBehaviour
    {
        public UnityEvent OnButton_Click;

        private void OnMouseDown()
        {
            if (Static_RuntimeVariable.LockUserInput) return;
            if (Input.GetMouseButtonDown(0))
            {
                OnButton_Click.Invoke();
            }
        }
    }
}
