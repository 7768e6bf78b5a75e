// Stand-ins for engine assets (materials, textures, sprites, clips, text files): plain data holders,
// as nothing is drawn or played.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Material source) { name = source.name; }
        public Material(Shader shader) { }
        internal Material() { }
        public void CopyPropertiesFromMaterial(Material mat) { }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
}

namespace UnityEngine
{
    public class Sprite : Object { }
}
