/*
 * Image carousel shown in the AR scene. InitArContent splits remark1 on ';' into image ids and
 * shows the first. SetImageLeft and SetImageRight, called by the click handlers of the left and
 * right arrows, step the index with wraparound and download the chosen image onto the logo
 * material. Update plays a pop-in effect: the scale grows to 2.8 with rising speed, shrinks back
 * to 2 and stays there, and on Android the object also faces the camera. OnDisable zeroes the
 * scale and resets the step so the effect replays on the next enable.
 */
using UnityEngine;
namespace TeltaTix
{
    public class RoomMediaPicturePlayer : MonoBehaviour
    {
        //arcontent信息.
        public ArContentList arcontent;

        //图片组.
        public string[] images;

        public int index;
        public float animatorSpeed = 1;
        public int animatorStep = 0;

        //小logo.
        public MeshRenderer logoMeshRender;


        /// <summary>
        /// 初始化图片内容.
        /// </summary>
        /// <param name="content"></param>
        public void InitArContent(ArContentList content)
        {
            arcontent = content;
            //图片ID数组.
            images = arcontent.remark1.Split(';');
            //显示图片.
            SetImage();
        }

        /// <summary>
        /// 设置物体贴图.
        /// </summary>
        public void SetImage()
        {
            // Resets the index so the left and right steps start from the first image.
            index = 0;
            GameEntry.ImageDownLoadHelper.DownLoadImage(images[0], logoMeshRender.material);
        }


        /// <summary>
        /// 点击左侧.
        /// </summary>
        public void SetImageLeft()
        {
            //索引自减.
            index = index - 1;

            if (index<0)
            {
                // With three images, index 0 becomes -1 and wraps to 2.
                index = images.Length-1;
            }

            //图片.
            GameEntry.ImageDownLoadHelper.DownLoadImage(images[index], logoMeshRender.material);
        }

        /// <summary>
        /// 点击右侧.
        /// </summary>
        public void SetImageRight()
        {
            //索引自增.
            index = index + 1;

            if (index >= images.Length)
            {
                // With three images, index 2 becomes 3 and wraps to 0.
                index = 0;
            }

            //图片.
            GameEntry.ImageDownLoadHelper.DownLoadImage(images[index], logoMeshRender.material);
        }

        public void OnDisable()
        {
            // OnDisable also runs when only this component is disabled; the object is then still
            // active and is deactivated here.
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
            this.transform.localScale = Vector3.zero;
            animatorStep = 0;
            animatorSpeed = 1;
        }

        void Update()
        {
            //开始.
            if (animatorStep == 0)
            {
                if (this.transform.localScale.x < 2.8f)
                {
                    // The scale grows by 3 × animatorSpeed per second while animatorSpeed itself
                    // rises by 3 per second, so the growth accelerates.
                    this.transform.localScale = Vector3.one * (this.transform.localScale.x + Time.deltaTime * 3 * animatorSpeed);
                    animatorSpeed += Time.deltaTime * 3;

                    //如果超出，那么就停留在预定大小并进入下一步.
                    if (this.transform.localScale.x > 2.8f)
                    {
                        this.transform.localScale = Vector3.one * 2.8f;
                        animatorStep = 1;
                    }
                }
            }
            //增大后变小.
            else if (animatorStep == 1)
            {
                // The shrink reuses the speed reached while growing, and that speed no longer
                // rises.
                this.transform.localScale = Vector3.one * (this.transform.localScale.x - Time.deltaTime * 3 * animatorSpeed);
                if (this.transform.localScale.x < 2)
                {
                    this.transform.localScale = Vector3.one * 2;
                    // Step 2 matches neither branch, so scaling stops at 2.
                    animatorStep = 2;
                }
            }

            //是否为Android.
            if (GameConfig.plantform == PlantForm.android)
            {
                this.transform.LookAt(GameEntityCompment.Instances.GetCurrentCamera().transform);
                // LookAt points the forward axis at the camera; the 180° turn about y makes the
                // opposite side face it.
                this.transform.Rotate(new Vector3(0, 180, 0));
            }
        }
    }
}
