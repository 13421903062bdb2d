/*
 * Acts as a clickable button on a collider: while the pointer is over it, OnMouseOver runs every
 * frame, shows the hover state and calls SystemClick. SystemClick fires the left or right click
 * event on the frame that button is pressed, unless the button is Disabled or input is globally
 * locked.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonHome : MonoBehaviour
{
    public UnityEvent OnButton_Click;
    public UnityEvent OnButton_RightClick;

    [SerializeField]
    public bool Disabled;

    private Animator _mAnimator;
    private void SystemClick()
    {
        if (Disabled)
            return;

        // While input is locked, hover is still shown but clicks are ignored.
        if (Static.Static_RuntimeVariable.LockUserInput)
            return;

        // GetMouseButtonDown is true only on the press frame, so holding the button fires the
        // event once.
        if (Input.GetMouseButtonDown(0))
        {
            _mAnimator.SetBool("Hover", false);
            _mAnimator.SetTrigger("Pressed");
            OnButton_Click.Invoke();
        }

        if (Input.GetMouseButtonDown(1))
        {
            _mAnimator.SetBool("Hover", false);
            _mAnimator.SetTrigger("Pressed");
            OnButton_RightClick.Invoke();
        }
    }

    private void OnMouseOver()
    {
        if (Disabled)
            return;

        _mAnimator.SetBool("Hover", true);
        this.SystemClick();
    }

    private void OnMouseExit()
    {
        if (Disabled)
            return;

        _mAnimator.SetBool("Hover", false);
    }

    private void Start()
    {
        _mAnimator = GetComponent<Animator>();
    }
}
