// Stand-ins for the Unity assets the scripts use: TextMeshPro's input field and dropdown, the OSA grid
// adapters with frame8's helpers, the QRCode camera scanner, the AndroidWrapper Bluetooth plug-in, and
// the ZXing namespace (imported only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        public string text { get; set; } = "";
    }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
        }

        private int value_;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        /// <summary>The chosen option, kept inside the options' range as the asset does.</summary>
        public int value
        {
            get => value_;
            // Only clamps and notifies no one, unlike TMP_Dropdown, which also refreshes the shown
            // option and raises onValueChanged.
            set => value_ = Math.Max(0, Math.Min(value, Math.Max(0, options.Count - 1)));
        }
    }
}

namespace Com.TheFallenGames.OSA.Core
{
    public interface IOSA
    {
        bool IsInitialized { get; }
        void Init();
        void ResetItems(int itemsCount);
    }
}

namespace Com.TheFallenGames.OSA.CustomAdapters.GridView
{
    using Com.TheFallenGames.OSA.Core;

    [Serializable]
    public class GridConfig
    {
        public RectTransform CellPrefab;
    }

    [Serializable]
    public class GridParams
    {
        public GridConfig Grid = new GridConfig();
    }

    public class CellViewsHolder
    {
        public RectTransform root;
        public RectTransform views;
        public int ItemIndex { get; set; }

        public virtual void CollectViews() { }
    }

    public class CellGroupViewsHolder<TCellVH> where TCellVH : CellViewsHolder, new()
    {
        public TCellVH[] ContainingCellViewsHolders;
    }

    /// <summary>
    /// A grid that shows every item: a cell is cloned from Parameters.Grid.CellPrefab under the adapter
    /// for each item, collected once, then updated with its ItemIndex.
    /// </summary>
    public abstract class GridAdapter<TParams, TCellVH> : MonoBehaviour, IOSA
        where TParams : GridParams, new()
        where TCellVH : CellViewsHolder, new()
    {
        [SerializeField] protected TParams _Params;
        private readonly List<TCellVH> holders = new List<TCellVH>();
        private RectTransform builtFrom;

        public TParams Parameters => _Params ?? (_Params = new TParams());

        public bool IsInitialized { get; private set; }

        public int CellCount => holders.Count(h => h.root.gameObject.activeSelf);

        protected virtual void Start() { Init(); }

        public void Init()
        {
            if (builtFrom != Parameters.Grid.CellPrefab)
            {
                foreach (var h in holders) Destroy(h.root.gameObject);
                holders.Clear();
                builtFrom = Parameters.Grid.CellPrefab;
            }
            IsInitialized = true;
        }

        public void ResetItems(int itemsCount)
        {
            if (!IsInitialized) Init();
            for (int i = 0; i < itemsCount; i++)
            {
                if (i == holders.Count)
                {
                    var vh = new TCellVH();
                    var cell = Instantiate(Parameters.Grid.CellPrefab.gameObject);
                    cell.name = Parameters.Grid.CellPrefab.name + i;
                    cell.transform.SetParent(transform, false);
                    vh.root = vh.views = (RectTransform)cell.transform;
                    vh.CollectViews();
                    holders.Add(vh);
                    OnCellViewsHolderCreated(vh, new CellGroupViewsHolder<TCellVH> { ContainingCellViewsHolders = new[] { vh } });
                }
                holders[i].root.gameObject.SetActive(true);
                holders[i].ItemIndex = i;
                UpdateCellViewsHolder(holders[i]);
            }
            foreach (var h in holders.Skip(itemsCount)) h.root.gameObject.SetActive(false);
        }

        protected abstract void UpdateCellViewsHolder(TCellVH viewsHolder);

        protected virtual void OnCellViewsHolderCreated(TCellVH cellVH, CellGroupViewsHolder<TCellVH> cellGroup) { }
    }
}

namespace Com.TheFallenGames.OSA.DataHelpers
{
    using Com.TheFallenGames.OSA.Core;

    public class SimpleDataHelper<T> : IEnumerable<T>
    {
        private readonly IOSA adapter;

        public SimpleDataHelper(IOSA adapter, bool enableGetItemRectHandling = false) { this.adapter = adapter; }

        public List<T> List { get; } = new List<T>();

        public int Count => List.Count;

        public T this[int index] => List[index];

        public void NotifyListChangedExternally(bool initIfNeeded = true)
        {
            if (!adapter.IsInitialized)
            {
                if (!initIfNeeded) return;
                adapter.Init();
            }
            adapter.ResetItems(List.Count);
        }

        public IEnumerator<T> GetEnumerator() => List.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace frame8.Logic.Misc.Other.Extensions
{
    public static class UnityExtensions
    {
        public static T GetComponentAtPath<T>(this Transform transform, string path, out T foundComponent) where T : Component
        {
            Transform child = transform.Find(path);
            foundComponent = child == null ? null : child.GetComponent<T>();
            return foundComponent;
        }
    }
}

// Imported by the scripts but not used: a namespace only exists in the library with a type in it.
namespace frame8.Logic.Misc.Visual.UI.MonoBehaviours
{
    internal static class ImportedOnly { }
}

namespace ZXing.Common
{
    internal static class ImportedOnly { }
}

namespace QRCode
{
    public class DeviceCameraController : MonoBehaviour
    {
        public bool isPlaying { get; internal set; }
    }

    /// <summary>
    /// Stand-in for the camera scanner: while it works, the camera "sees" the code written in
    /// qrcode.txt under UNITY_DATA_DIR and reports it through onQRScanFinished; with no file nothing
    /// is scanned.
    /// </summary>
    public class QRCodeDecodeController : MonoBehaviour
    {
        public delegate void QRScanFinished(string str);

        public event QRScanFinished onQRScanFinished;

        public DeviceCameraController e_DeviceController = new DeviceCameraController();

        public static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("UNITY_DATA_DIR") ?? ".", "qrcode.txt");

        public void Reset() { }

        public void StartWork() { e_DeviceController.isPlaying = true; }

        private void Update()
        {
            if (!e_DeviceController.isPlaying || !File.Exists(FilePath)) return;
            string code = File.ReadAllText(FilePath).Trim();
            if (code.Length == 0) return;
            e_DeviceController.isPlaying = false;
            onQRScanFinished?.Invoke(code);
        }

        public void StopWork() { e_DeviceController.isPlaying = false; }
    }
}

namespace AndroidWrapper
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }

    /// <summary>Stand-in for the device's Bluetooth adapter: it keeps its state and reports each change.</summary>
    public class BluetoothWrapper : MonoSingleton<BluetoothWrapper>
    {
        private static bool state = true;
        private Action onTurnedOn, onTurnedOff;

        public void Init(Action onTurnedOn, Action onTurnedOff)
        {
            this.onTurnedOn = onTurnedOn;
            this.onTurnedOff = onTurnedOff;
        }

        public bool getBlueToothState() => state;

        public void openBlueTooth()
        {
            if (state) return;
            state = true;
            onTurnedOn?.Invoke();
        }

        public void closeBlueTooth()
        {
            if (!state) return;
            state = false;
            onTurnedOff?.Invoke();
        }
    }
}
