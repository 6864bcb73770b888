// Part of a stand-in for the Unity engine, not the engine: renderers that draw nothing and keep their settings.
namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
        public Vector2 size = new Vector2(1f, 1f);
    }
}
