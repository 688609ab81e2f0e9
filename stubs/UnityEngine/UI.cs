// Stand-in for the Unity engine (not Unity's code): the UI components that the scripts in src/ use,
// which print what they would show, and the UI event delivery of the event system.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                Host.Print($"{gameObject.name} text \"{value.Replace("\n", "\\n")}\"");
            }
        }
    }

    public class Image : Behaviour
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set
            {
                fill = value;
                Host.Print($"{gameObject.name} fillAmount {value:0.00}");
            }
        }
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        /// <summary>
        /// What a button's On Click or an Event Trigger does: calls the public method of the first active
        /// component of the named type, with the string argument if the method takes one. False when
        /// there is no such component or method.
        /// </summary>
        public static bool Execute(string type, string method, string argument)
        {
            var target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.isActiveAndEnabled && b.GetType().Name == type);
            var m = target?.GetType().GetMethod(method);
            if (m == null)
                return false;
            m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { argument });
            return true;
        }
    }
}
