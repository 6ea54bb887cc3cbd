// Stand-in for Unity's UI and events: texts, images, buttons, toggles and the mesh that a graphic hands to its effects.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public class VertexHelper
    {
        readonly List<UIVertex> triangles = new List<UIVertex>();
        public void GetUIVertexStream(List<UIVertex> stream) => stream.AddRange(triangles);
        public void Clear() => triangles.Clear();
        public void AddUIVertexTriangleStream(List<UIVertex> verts) => triangles.AddRange(verts);
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        /// <summary>The triangles of the last rebuild, after the mesh effects.</summary>
        public List<UIVertex> mesh = new List<UIVertex>();

        // Rebuilds the graphic's 100 x 100 quad in its colour and hands it to each mesh effect on the object.
        public void SetVerticesDirty()
        {
            var corners = new[] { new Vector3(-50, -50, 0), new Vector3(-50, 50, 0), new Vector3(50, 50, 0), new Vector3(50, -50, 0) };
            var helper = new VertexHelper();
            helper.AddUIVertexTriangleStream(new[] { 0, 1, 2, 2, 3, 0 }.Select(i => new UIVertex { position = corners[i], color = color }).ToList());
            foreach (BaseMeshEffect effect in gameObject.components.OfType<BaseMeshEffect>())
                effect.ModifyMesh(helper);
            mesh = new List<UIVertex>();
            helper.GetUIVertexStream(mesh);
        }
    }

    public class Image : Graphic { }

    public class TextGenerator
    {
        /// <summary>
        /// The stub never sets this, so it stays 0 unless a caller assigns it, whereas Unity fills
        /// it in when it generates text with best fit.
        /// </summary>
        public int fontSizeUsedForBestFit;
    }

    public class Text : Graphic
    {
        public string text = "";
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;
        public TextGenerator cachedTextGenerator = new TextGenerator();
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        protected Graphic graphic => GetComponent<Graphic>();
        public bool IsActive() => isActiveAndEnabled;
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ToggleGroup : MonoBehaviour { }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        public bool interactable = true;
        bool on;

        // In a group, turning one on turns the others off, and the last one on stays on.
        public bool isOn
        {
            get => on;
            set
            {
                Toggle[] others = group ? FindObjectsOfType<Toggle>().Where(t => t.group == group && t != this).ToArray() : new Toggle[0];
                if (on == value || (!value && group && !others.Any(t => t.on)))
                    return;
                on = value;
                if (value)
                    foreach (Toggle other in others)
                        other.isOn = false;
                onValueChanged.Invoke(on);
            }
        }
    }
}
