// Plain stand-in for the Unity engine and its UI, text and input packages, not the packages
// themselves: events, buttons, text and the values that input actions carry.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        readonly object value;
        /// <summary>The host's side: the value an input action sends.</summary>
        public InputValue(object value) => this.value = value;
        public T Get<T>() where T : struct => (T)value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
