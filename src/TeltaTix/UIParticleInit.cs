/*
 * Puts every renderer on this object and its children onto the sorting layer of the nearest parent
 * Canvas, sortingValue orders above it, so particle effects draw over their own interface. It runs
 * once in Start, and renderers added later keep their old settings.
 */
using UnityEngine;
using GameFramework;

namespace TeltaTix
{
    public class UIParticleInit : MonoBehaviour
    {
        private Renderer[] particlesRenderer;
        private Canvas parentCanvas;
        public int sortingValue = 1;
        void Start()
        {
            particlesRenderer = this.transform.GetComponentsInChildren<Renderer>();
            parentCanvas = this.transform.GetComponentInParent<Canvas>();
            string sortingLayerName = parentCanvas.sortingLayerName;
            // Example: in a group at depth 2 (order 20000), the default sortingValue of 1 gives
            // 20001.
            int sortingOrder = parentCanvas.sortingOrder + sortingValue;
            Log.Info("sortingLayerName = "+ sortingLayerName + "    sortingOrder = "+ sortingOrder);
            for (int i = 0; i < particlesRenderer.Length; i++)
            {
                particlesRenderer[i].sortingLayerName = sortingLayerName;
                particlesRenderer[i].sortingOrder = sortingOrder;
            }
        }
    }
}
