/*
 * Shop marker in the AR scene. InitArContent stores the content, downloads its image onto the logo
 * material and shows its name on the TextMesh. Each frame the marker turns toward the camera using
 * only the camera's x and z, so it turns on the horizontal plane only. The camera is the Android
 * camera on Android and the UnityARCameraManager camera otherwise.
 */
using UnityEngine;
namespace TeltaTix
{
    /// <summary>
    /// 商铺信息控制脚本
    /// </summary>
    public class RoomMediaMarketInfo : MonoBehaviour
    {
        //arcontent信息.
        public ArContentList arcontent;

        //小logo.
        public MeshRenderer logoMeshRender;

        public TextMesh textShopTitle;


        /// <summary>
        /// 初始化.
        /// </summary>
        public void InitArContent(ArContentList content)
        {
            arcontent = content;

            //icon图.
            GameEntry.ImageDownLoadHelper.DownLoadImage(arcontent.image, logoMeshRender.material);
            //shop名称.
            textShopTitle.text = arcontent.name;
        }

        // Update is called once per frame
        void Update()
        {
            LookAtCamera();            
        }

        void LookAtCamera()
        {
            Transform camera = GetMainCamera();
            // Only x and z are passed, so the camera's height is ignored.
            UnityExtension.LookAt2D(this.transform, new Vector2(camera.position.x, camera.position.z));
        }

        Transform GetMainCamera()
        {
            if (GameConfig.plantform == PlantForm.android)
            {
                return GameEntityCompment.Instances.androidCamera.GetComponent<Camera>().transform;
            }
            else
            {
                return GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera.transform;
            }
        }
    }
}
