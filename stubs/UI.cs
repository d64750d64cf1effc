// Stand-in of Unity's UI (not Unity): graphics, buttons, sliders, mesh effects and events; only the
// members that the game's scripts and the start call. See README.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                try
                {
                    call();
                }
                catch (System.Exception e)
                {
                    Engine.Report(e, call.Method.Name);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Vector2 size = new Vector2(160, 30);

        /// <summary>The drawn quad: its vertices after every mesh effect on this object has modified it.</summary>
        public List<UIVertex> Draw()
        {
            var helper = new VertexHelper();
            // Corners run from the object's origin to size, not over a RectTransform rect around
            // its pivot as Unity's Graphic does.
            foreach (var corner in new[] { new Vector3(0, 0), new Vector3(0, size.y), new Vector3(size.x, size.y), new Vector3(size.x, 0) })
                helper.AddVert(new UIVertex { position = corner, color = color });
            helper.AddTriangle(0, 1, 2);
            helper.AddTriangle(2, 3, 0);
            foreach (BaseMeshEffect effect in gameObject.components.OfType<BaseMeshEffect>())
                effect.ModifyMesh(helper);
            return helper.vertices;
        }
    }

    public sealed class Image : Graphic
    {
        public Sprite sprite;
    }

    public sealed class Text : Graphic
    {
        public string text = "";
    }

    public sealed class Button : UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public sealed class Slider : UIBehaviour
    {
        float current, max = 1;

        public float minValue;
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>
        /// Only clamps; Unity's Slider also rounds under wholeNumbers and raises onValueChanged.
        /// </summary>
        public float value { get => current; set => current = value < minValue ? minValue : value > max ? max : value; }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public sealed class VertexHelper
    {
        internal readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount => vertices.Count;
        public void AddVert(UIVertex v) => vertices.Add(v);
        public void AddTriangle(int a, int b, int c) => indices.AddRange(new[] { a, b, c });
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = vertices[i];
        public void SetUIVertex(UIVertex vertex, int i) => vertices[i] = vertex;

        /// <summary>One vertex for each corner of each triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(indices.Select(i => vertices[i]));
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
