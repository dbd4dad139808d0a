// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.Events): the UI types the game uses.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> mListeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { mListeners.Add(call); }
        public void RemoveAllListeners() { mListeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in mListeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public bool preserveAspect;
        /// <summary>
        /// A plain field, so values outside 0 to 1 are kept, whereas Unity's setter clamps them.
        /// </summary>
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override void OnCloned() { onClick = new ButtonClickedEvent(); }
    }
}
