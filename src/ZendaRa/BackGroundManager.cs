/*
 * Parallax of the background layers: each child layer follows the camera's x by its own factor and
 * scales with the camera zoom ratio. The background that carries it registers itself as Instance.
 */
using UnityEngine;

namespace ZendaRa
{
    public class BackGroundManager : MonoBehaviour
    {
        public static BackGroundManager Instance { get; private set; }

        public float[] layerFollow;

        public float minScale = 1f;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }

        public void LayerScaleAndMove(float ratio, float cameraX, Direction dir)
        {
            float scale = Mathf.Lerp(minScale, 1f, ratio);
            for (int i = 0; i < transform.childCount && i < layerFollow.Length; i++)
            {
                Transform layer = transform.GetChild(i);
                float x = cameraX * layerFollow[i];
                layer.localPosition = new Vector3(x, layer.localPosition.y, layer.localPosition.z);
                layer.localScale = Vector3.one * scale;
            }
        }
    }
}
