// Stand-in for UnityEngine.Events: UnityEvent and UnityEvent<T> call their listeners in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal UnityEventBase Copy() => (UnityEventBase)MemberwiseClone();
    }

    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners = new List<UnityAction>(listeners) { call };

        public void Invoke()
        {
            foreach (var listener in listeners) listener();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners = new List<UnityAction<T0>>(listeners) { call };

        public void Invoke(T0 arg0)
        {
            foreach (var listener in listeners) listener(arg0);
        }
    }
}
