/*
 * Framework component holding two render cameras assigned in the Inspector and exposing them
 * read-only; GameEntry publishes it as entityRenderManager.
 */
namespace TeltaTix
{
    using GameFramework.Entity;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityGameFramework.Runtime;

    public class EntityRenderComponent : GameFrameworkComponent
    {
        [SerializeField] private Camera renderCameraNo1;
        [SerializeField] private Camera renderCameraNo2;
        public Camera RenderCameraNo1
        {
            get
            {
                return renderCameraNo1;
            }
        }
        public Camera RenderCameraNo2
        {
            get
            {
                return renderCameraNo2;
            }
        }
    }
}
