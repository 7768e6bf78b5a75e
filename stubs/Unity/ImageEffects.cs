// Stand-in for the Standard Assets image effect base: a camera effect with its material; nothing
// is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        Material m_Material;

        protected Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material(shader);
                return m_Material;
            }
        }

        protected virtual void Start() { }
        protected virtual void OnDisable() { }
    }
}
