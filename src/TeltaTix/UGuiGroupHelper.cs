/*
 * Gives each interface group its own Canvas, raycaster and screen scaler, and stretches it over
 * its parent. Awake creates the Canvas before the framework can call SetDepth. Start then sets the
 * render mode, sorting and scaling, and makes the rect fill its parent. Depth becomes sorting
 * order in steps of DepthFactor, which leaves a wide band of orders inside each group.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;
using GameFramework;
namespace TeltaTix
{
    public class UGuiGroupHelper : UIGroupHelperBase
    {
        /// <summary>
        /// Example: depth 2 gives the group a sorting order of 20000.
        /// </summary>
        public const int DepthFactor = 10000;
        private int m_Depth = 0;
        private Canvas m_CachedCanvas = null;
        public override void SetDepth(int depth)
        {           
            m_Depth = depth;
            m_CachedCanvas.overrideSorting = true;
            m_CachedCanvas.sortingOrder = DepthFactor * depth;
           

        }
        private void Awake()
        {

            m_CachedCanvas = gameObject.GetOrAddComponent<Canvas>();//添加遥挂在游戏物体之下
            gameObject.GetOrAddComponent<GraphicRaycaster>();
        }
        private void Start()
        {
            InitCanvas();
            RectTransform rect = GetComponent<RectTransform>();
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.anchoredPosition = Vector2.zero;
            // Full-stretch anchors with zero position and size delta make the rect cover its
            // parent exactly.
            rect.sizeDelta = Vector2.zero;
        }
        private void InitCanvas()
        {
            m_CachedCanvas = gameObject.GetOrAddComponent<Canvas>();
            // A depth of -1 switches the group to render through the camera named UICamera on a
            // sorting layer named after this object, instead of an overlay canvas ordered by
            // depth.
            if (m_Depth == -1)//表示UICanvas本身挂在UICanvasCached中的
            {
                m_CachedCanvas.renderMode = RenderMode.ScreenSpaceCamera;
                m_CachedCanvas.worldCamera = GameObject.Find("UICamera").GetComponent<Camera>();
                m_CachedCanvas.sortingLayerName = name;
            }
            else
            {
                m_CachedCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                m_CachedCanvas.overrideSorting = true;
                m_CachedCanvas.sortingOrder = DepthFactor * m_Depth;
            }
            CanvasScaler scaler = gameObject.GetOrAddComponent<CanvasScaler>();
            scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            // In every branch the reference width is 1080 and the height keeps the screen's aspect
            // ratio; for example, a 720 by 1280 screen gives 1080 by 1920.
            if (Screen.width < 1080)
            {
                int widthReal =1080;
                int heightREAL = (int)((Screen.height * 1080f) / Screen.width);
                scaler.referenceResolution = new Vector2(widthReal,heightREAL);
            }
            else if (Screen.width > 1080)
            {
                int widthReal = 1080;
                int heightREAL = (int)((Screen.height * 1080f) / Screen.width);
                scaler.referenceResolution = new Vector2(widthReal, heightREAL);
            }
            else
            {
                scaler.referenceResolution = new Vector2(Screen.width, Screen.height);  
            }
            scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            // The reference shares the screen's aspect ratio, so matching on height scales by the
            // same factor as width would; the 720 by 1280 example gives 1280 / 1920, about 0.67.
            scaler.matchWidthOrHeight = 1f;
            gameObject.GetOrAddComponent<GraphicRaycaster>();
        }
    }
}
