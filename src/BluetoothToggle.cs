/*
 * Keeps a ToggleButton in step with the device's Bluetooth state through the BluetoothWrapper
 * singleton. Start registers on and off callbacks with the wrapper and sets the toggle from the
 * current state. On pointer release, the wrapper is asked to open or close Bluetooth, depending on
 * the toggle's IsOn value at that moment.
 */
using AndroidWrapper;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(ToggleButton))]
public class BluetoothToggle : MonoBehaviour, IPointerUpHandler
{
    ToggleButton ToggleControl;

    private void Start()
    {
        ToggleControl = GetComponent<ToggleButton>();
        MonoSingleton<BluetoothWrapper>.Instance.Init(SetOnToggle, SetOffToggle);
        InitToggle();
    }

    private void InitToggle()
    {
        SetIsOnToggle(MonoSingleton<BluetoothWrapper>.Instance.getBlueToothState());
    }

    private void SetOnToggle()
    {
        SetIsOnToggle(true);
    }

    private void SetOffToggle()
    {
        SetIsOnToggle(false);
    }

    private void SetIsOnToggle(bool isOn)
    {
        ToggleControl.IsOn = isOn;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (ToggleControl.IsOn)
        {
            MonoSingleton<BluetoothWrapper>.Instance.openBlueTooth();
        }
        else
        {
            MonoSingleton<BluetoothWrapper>.Instance.closeBlueTooth();
        }
    }

}
