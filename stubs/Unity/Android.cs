// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy). Java classes
// are looked up in a small table; the Bluetooth receipt printer class is routed to TextPrinter, and every
// other class is an inert object whose calls return default values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal object peer;

        /// <summary>
        /// Only the printer class gets a peer here, so calls on any other class do nothing and
        /// return defaults, whereas Unity creates the Java object and throws for a class it cannot
        /// find.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            if (className == TextPrinter.ClassName) peer = TextPrinter.Instance;
        }

        internal AndroidJavaObject(object peer, bool wrap) { this.peer = peer; }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(methodName, args));

        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(methodName, args));

        /// <summary>
        /// Always returns the default of T, unlike Unity, which reads the Java static field.
        /// </summary>
        public T GetStatic<T>(string fieldName) => default(T);

        private object Invoke(string methodName, object[] args)
        {
            if (peer == null) return null;
            var method = peer.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
            // A missing method gives null here, unlike Unity, which throws.
            return method?.Invoke(peer, args);
        }

        private static T Wrap<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value, true);
            if (typeof(T) == typeof(AndroidJavaObject[])) return (T)(object)((IEnumerable<object>)value).Select(v => new AndroidJavaObject(v, true)).ToArray();
            return (T)value;
        }

        /// <summary>
        /// Does nothing, unlike Unity, which releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        /// <summary>Calls the proxy's method of that name, as the Java side would.</summary>
        public virtual object Invoke(string methodName, object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public)?.Invoke(this, args);
    }

    /// <summary>
    /// Stand-in for the Bluetooth receipt printer and its Java library: it connects to one of its paired
    /// addresses, reports the state through the registered callback proxy, and appends everything printed,
    /// as text, to printer.txt under UNITY_DATA_DIR.
    /// </summary>
    public class TextPrinter
    {
        public const string ClassName = "com.example.hoinprinterlib.HoinPrinter";
        private const int StateConnected = 3, StateDisconnected = 0, ErrorUnableToConnect = 1001;

        public static readonly TextPrinter Instance = new TextPrinter();

        /// <summary>The printers paired with the device: address and name.</summary>
        public static readonly Dictionary<string, string> PairedPrinters = new Dictionary<string, string>
        {
            { "00:11:22:33:44:01", "Receipt Printer 1" },
            { "00:11:22:33:44:02", "Receipt Printer 2" },
        };

        private AndroidJavaProxy callback;

        public string ConnectedAddress { get; private set; }

        public static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("UNITY_DATA_DIR") ?? ".", "printer.txt");

        public TextPrinter getInstance(object activity, int mode, AndroidJavaProxy callback)
        {
            this.callback = callback;
            return this;
        }

        public void connect(string address)
        {
            if (PairedPrinters.ContainsKey(address))
            {
                ConnectedAddress = address;
                callback?.Invoke("onState", new object[] { StateConnected });
            }
            else
            {
                callback?.Invoke("onError", new object[] { ErrorUnableToConnect });
            }
        }

        public void destroy()
        {
            if (ConnectedAddress != null) callback?.Invoke("onState", new object[] { StateDisconnected });
            ConnectedAddress = null;
            callback = null;
        }

        public DeviceList getPairedDevice() => new DeviceList { Devices = PairedPrinters.Select(p => new Device(p.Key, p.Value)).ToArray() };

        public void setCenter(bool center) { }

        public void printText(string text, bool bold, bool underline, bool doubleSize, bool newLine) => Write(text);

        public void printImage(string path, bool center) => Write("[image " + path + "]");

        public void printQRCode(string code) => Write("[QR " + code + "]");

        public void testCutting() => Write("------------- cut -------------");

        private void Write(string text)
        {
            if (ConnectedAddress == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.AppendAllText(FilePath, text + Environment.NewLine);
        }

        public class DeviceList
        {
            internal Device[] Devices;
            public object[] toArray() => Devices;
        }

        public class Device
        {
            private readonly string address, deviceName;
            public Device(string address, string name) { this.address = address; deviceName = name; }
            public string getName() => deviceName;
            public string getAddress() => address;
        }
    }
}
