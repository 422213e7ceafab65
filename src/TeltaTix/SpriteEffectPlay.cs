/*
 * Plays a frame animation on an Image by loading numbered sprites under effectName, one every
 * changeTime seconds. In Once mode it hides its object after the last frame and raises
 * SpriteEffectClose, a static event shared by all instances.
 */
using GameFramework;
using GameFramework.Event;
using GameFramework.Resource;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class SpriteEffectPlay : MonoBehaviour
    {
        public int lastIndex;
        //显示
        private Image image;//默认显示图片
        //图片切换时间
        public float changeTime = 0.1f;
        public SpriteEffectPlayType type;
        //图片切换时间
        private float leastTime = .1f;
        //开始和结尾图片编号
        private int currentIndex;
        //特效名字：默认路径是EffctName/XX.png 【00到lastIndex】
        public string effectName = "SpriteEffct/";
        public static event GameFrameworkAction SpriteEffectClose;
        // Use this for initialization
        void Awake()
        {
            currentIndex = 0;
            image = GetComponent<Image>();
        }

        void Update()
        {
            leastTime -= Time.deltaTime;
            if (leastTime < 0)
            {
                // Adding changeTime keeps the overshoot, e.g. -0.03 with changeTime 0.1 gives
                // 0.07, so the rate stays steady.
                leastTime = leastTime + changeTime;
                currentIndex += 1;
                if (currentIndex > lastIndex)
                {
                    currentIndex = 0;
                    if (type == SpriteEffectPlayType.Once)
                    {
                        gameObject.SetActive(false);
                        if (SpriteEffectClose != null) SpriteEffectClose();
                        return;
                    }
                }
				// The index is padded to two digits, so frame 5 loads 05.png; frame 00 is loaded
				// only when a non-Once play wraps.
				ResourceUtility.LoadUISprite (effectName + currentIndex.ToString ("00") + ".png", image, false);
            }
        }
    }
}
