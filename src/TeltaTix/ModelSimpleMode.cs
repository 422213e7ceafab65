/*
 * Moves a model forward and sideways every frame after a wait, and puts it back at its starting
 * local position with a fresh wait each time it is re-enabled.
 */
using UnityEngine;
using GameFramework.Event;

namespace TeltaTix
{
    /// <summary>
    /// 恐龙车移动
    /// </summary>
    public class ModelSimpleMode : MonoBehaviour
    {		
        /// <summary>
        /// 前进速度
        /// </summary>
        public float movespeedfront = 1.0f;

        /// <summary>
        /// 左移速度
        /// </summary>
        public float movespeedleft = 1.0f;

        /// <summary>
        /// 初始等待时间
        /// </summary>
        public float waittime = 1.0f;

        private float currentTime = 0;

        private Vector3 orgPosition;

        bool isstart = false;

        void Start()
        {
            isstart = true;
            orgPosition = transform.localPosition;
        }

        // Update is called once per frame
        void Update()
        {
            if (currentTime > 0)
            {
                currentTime -= Time.deltaTime;
            }
            else
            {
                // Speeds are scaled by deltaTime, so 1.0 means one unit per second on each axis.
                transform.Translate(transform.forward * Time.deltaTime * movespeedfront, Space.World);
                transform.Translate(transform.right * Time.deltaTime * movespeedleft, Space.World);
            }
        }

        void OnEnable()
        {
            // On the first enable OnEnable runs before Start, so isstart is still false and
            // movement starts at once with no wait.
            if (isstart)
            {
                currentTime = waittime;
                transform.localPosition = orgPosition;
            }
        }
    }

}
