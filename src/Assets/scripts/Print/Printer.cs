using System;
using UnityEngine;

namespace Assets.scripts.Print
{
    /// <summary>
    /// Quantity is text, so totals must convert it back to a number.
    /// </summary>
    public class PrintItems
    {
        public string Item { get; set; }
        public string Point { get; set; }
        public string Qnty { get; set; }
    }
    /// <summary>
    /// Receives Java callbacks through a proxy for the native callback interface. The method names
    /// must match that interface.
    /// </summary>
    public class PrinterCallback : AndroidJavaProxy
    {
        private Action<int> actionOnState;

        private Action<int> actionOnError;

        private Action<PrinterEvent> actionOnEvent;

        public PrinterCallback(Action<int> actionOnState,
                           Action<int> actionOnError, Action<PrinterEvent> actionOnEvent) : base("com.example.hoinprinterlib.module.PrinterCallback")
        {
            this.actionOnState = actionOnState;
            this.actionOnError = actionOnError;
            this.actionOnEvent = actionOnEvent;

        }
        /// <summary>
        /// Printer status listener without parameters.–Tag ConnectState.java 
        /// </summary>
        /// <param name="state">value equals Constant.BT_STATE_CONNECTED, Constant.USB_STATE_CONNECTED or Constant.WIFI_STATE_CONNECTED 
        /// if printer connected to Bluetooth, USB or WIFI or other port,and value equlas 
        /// Constant.BT_STATE_DISCONNECTED, Constant.USB_STATE_DISCONNECTED or Constant.WIFI_STATE_DISCONNECTED if printer is disconnected.</param>
        public void onState(int state)
        {
            actionOnState?.Invoke(state);
        }
        /// <summary>
        /// Printer error status listener.–Tag PrinterError.java
        /// </summary>
        /// <param name="errorCode">Callback error code, value from Constant.java</param>
        public void onError(int errorCode)
        {
            actionOnError?.Invoke(errorCode);
        }
        /// <summary>
        /// Printer event listener.–Tag PrinterEvent.java
        /// </summary>
        /// <param name="printerEvent">you can set event to capture here. Now the OPEN_CASH_DRAWER event output has completed the Demo test
        /// Param printerEvent is defined java class.</param>
        public void onEvent(PrinterEvent printerEvent)
        {
            actionOnEvent?.Invoke(printerEvent);
        }
    }
    /// <summary>
    /// Mirrors the native event class, holding an event code and its payload.
    /// </summary>
    public class PrinterEvent : AndroidJavaClass
    {
        public int Event;
        public object Object;
        public PrinterEvent(int Event, object Object) : base("com.example.hoinprinterlib.module.PrinterEvent")
        {
            this.Event = Event;
            this.Object = Object;
        }
    }
}
