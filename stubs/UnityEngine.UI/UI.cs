// Stand-in for Unity's UI package (UnityEngine.UI): Text, Image and Button, with the members the
// scripts call. Nothing is drawn; the host prints texts on request.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>Base of the UI graphics; their objects carry a RectTransform.</summary>
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<UnityEngine.Events.UnityAction> listeners = new List<UnityEngine.Events.UnityAction>();
            public void AddListener(UnityEngine.Events.UnityAction call) { listeners.Add(call); }
            /// <summary>Calls each listener as Unity does: an exception is logged and the rest still run.</summary>
            public void Invoke()
            {
                foreach (var call in listeners.ToArray()) Engine.Invoke(call.Target, call.Method);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
