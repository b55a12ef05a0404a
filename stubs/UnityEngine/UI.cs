// Stand-in for the Unity engine: events, and the UI's button and text.
namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        readonly List<UnityAction> persistentCalls = new List<UnityAction>(), listeners = new List<UnityAction>();

        /// <summary>
        /// A call that the scene sets, as the Inspector does; RemoveAllListeners leaves it.
        /// </summary>
        public void AddPersistentCall(UnityAction call) => persistentCalls.Add(call);

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke() {
            foreach (var call in persistentCalls.Concat(listeners).ToList()) call();
        }
    }
}

namespace UnityEngine.UI {
    public class Button : Component {
        public class ButtonClickedEvent : Events.UnityEvent {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Text : Component {
        public string text;
    }
}
