/*
 * Grows and then shrinks a marker with a scale animation, and toggles its first child by the
 * camera's horizontal distance. On Android the object turns to face the Android camera each frame.
 * Otherwise Start takes the AR camera, and the visibility callbacks set canShow, which gates the
 * distance check in Update. The first child is hidden only when no medialLoadBase is linked or its
 * download has finished. OnDisable resets scale and animation state so the next enable replays the
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

namespace TeltaTix
{
    public class CheckSignAndShow : MonoBehaviour
    {
        public bool allCanShow;
        bool canShow;
        private Camera mainCamera;
        public MedialLoadBase medialLoadBase;
        public int animatorStep;
        public float showLenth = 10;
        public float mapRate = 1;
        public float animatorSpeed = 1;

        void Start()
        {
            if (GameConfig.plantform == PlantForm.ios)
            {
                canShow = allCanShow;
                // If no AR camera is found the child is shown at once and stays so, since Update
                // and OnBecameInvisible both stop early without a camera.
                mainCamera = GameEntityCompment.Instances.aRCameraManager.GetComponent<UnityARCameraManager>().m_camera;
                if (mainCamera == null)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                }
            }
        }
        void Update()
        {
            if (GameConfig.plantform == PlantForm.android)
            {
                transform.LookAt(GameEntityCompment.Instances.androidCamera.transform);
                // LookAt turns the forward axis toward the camera; the extra half turn about Y
                // makes the object's back face it instead.
                transform.Rotate(new Vector3(0, 180, 0));
            }
            else
            {
                if (canShow)
                {
                    if (mainCamera == null)
                        return;
                    // Y is ignored, so height does not count: positions (3,5,4) and (0,1,0) give
                    // 5, times mapRate 1, which is within the default showLenth of 10.
                    float lenth = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(mainCamera.transform.position.x, 0, mainCamera.transform.position.z)) * mapRate;
                    //截取合适的显示范围
                    if (lenth <= showLenth)
                    {
                        transform.GetChild(0).gameObject.SetActive(true);
                    }
                    else
                    {
                        if (medialLoadBase != null)
                        {
                            if (medialLoadBase.mediaResourcDownLoadSuccess)
                            {
                                transform.GetChild(0).gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
                }
            }
            // Runs on both platforms, whether or not the child is shown.
            AnimatorUpdate();
 
        }

        void OnBecameVisible()
        {
            canShow = true;
        }
        void OnBecameInvisible()
        {
            if (mainCamera == null)
            {
                // Without a camera, as on Android where Start never assigns one, the child is
                // forced visible.
                transform.GetChild(0).gameObject.SetActive(true);
                return;
            }
            if (allCanShow)
            {
                canShow = true;
            }
            else
            {
                if ( transform.GetChild(0).gameObject != null)
                {
                    if (medialLoadBase != null)
                    {
                        if (medialLoadBase.mediaResourcDownLoadSuccess)
                        {
                            transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                canShow = false;
            }
 
        }

        public void OnDisable()
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
            transform.localScale = Vector3.zero;
            animatorStep = 0;
            // Scale zero and step 0 make AnimatorUpdate grow the object again from nothing when it
            // is next enabled.
            animatorSpeed = 1;
        }

        /// <summary>
        /// Step 0 grows all axes from the x scale at an accelerating speed until it passes 2.8.
        /// Step 1 shrinks at the speed reached until below 2, and step 2 holds at 2. At 60 fps with
        /// speed 1, the first frame adds about 0.05.
        /// </summary>
        private void AnimatorUpdate()
        {
            if (animatorStep == 0)
            {
                if (transform.localScale.x < 2.8f)
                {
                    transform.localScale = Vector3.one * (transform.localScale.x + Time.deltaTime * 3 * animatorSpeed);
                    animatorSpeed = animatorSpeed + Time.deltaTime * 3;
                    if (transform.localScale.x > 2.8f)
                    {
                        transform.localScale = Vector3.one * 2.8f;
                        animatorStep = 1;
                    }
                }
            }
            else if (animatorStep == 1)
            {
                transform.localScale = Vector3.one * (transform.localScale.x - Time.deltaTime * 3 * animatorSpeed);
                if (transform.localScale.x < 2f)
                {
                    transform.localScale = Vector3.one * 2;
                    animatorStep = 2;
                }
            }
        }
    }

}
