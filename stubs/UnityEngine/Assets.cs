// Stand-in for Unity's assets (UnityEngine): Material, Shader, Texture, Texture2D, TextAsset; blank objects that hold what is set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Does nothing in this stub; Unity's version loads every shader up front, so that first
        /// use of a shader causes no hitch.
        /// </summary>
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { if (source != null) { shader = source.shader; props = new Dictionary<string, object>(source.props); name = source.name; } }
        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST_offset", Vector2.zero); } set { props["_MainTex_ST_offset"] = value; } }

        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public void SetFloat(string name, float value) { props[name] = value; }

        T Get<T>(string key, T fallback) { object v; return props.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; } = "";
        public override string ToString() { return text; }
    }
}
