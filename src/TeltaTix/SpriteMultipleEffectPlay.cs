/*
 * Plays a frame animation from one sprite sheet. Awake loads the texture, and SliceTexture cuts it
 * into a widthNum by highNum grid of sprites. Update then steps through that grid every changeTime
 * seconds. In Once mode it stops on the last frame shown and leaves the object active.
 */
using GameFramework;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;

namespace TeltaTix
{
    public class SpriteMultipleEffectPlay : MonoBehaviour
    {
        public int lastIndex;
        //显示
        private Image image;//默认显示图片
        public int widthNum = 2;
        public int highNum = 2;
        //图片切换时间
        public float changeTime = 0.1f;
        //图片切换时间
        private float leastTime = .1f;
        public SpriteEffectPlayType type;//播放类型
        //开始和结尾图片编号
        private int currentIndex;
        //特效名字：默认路径是EffctName/XXMult.png
        public string effectName = "Effect/";
        bool stopPlay = false;
        public static event GameFrameworkAction SpriteEffectClose;
        private Sprite[] sps;
        // Use this for initialization
        void Awake()
        {
            currentIndex = 0;
            image = GetComponent<Image>();
            ResourceUtility.LoadUISprites(effectName + ".png", SliceTexture, false);
        }


        private void SliceTexture(Texture2D t2d)
        {
            // Texture rows start at the bottom, so rows are stored flipped to put index 0 at the
            // top left; in a 2 by 2 sheet the bottom row becomes 2 and 3.
            sps = new Sprite[widthNum * highNum];
            // E.g. a 512-pixel-wide sheet with widthNum 2 gives 256-pixel cells.
            float cutWidth = (float)t2d.width / widthNum;
            float cutHigh = (float)t2d.height / highNum;
            for (int i = 0; i < highNum; i++)
            {
                for (int j = 0; j < widthNum; j++)
                {
                    sps[(highNum - i - 1) * widthNum + j] = Sprite.Create(t2d, new Rect(j * cutWidth, i * cutHigh, cutWidth, cutHigh), new Vector2(0.5f, 0.5f));
                }
            }
        }

        void Update()
        {
            if (!stopPlay)
            {
                leastTime -= Time.deltaTime;
                if (leastTime < 0)
                {
                    leastTime = leastTime + changeTime;
                    currentIndex += 1;
                    // Frames shown are 1 to lastIndex-1, then 0; lastIndex may be at most the
                    // sprite count.
                    if (currentIndex >= lastIndex)
                    {
                        currentIndex = 0;
                        if (type == SpriteEffectPlayType.Once)
                        {
                            stopPlay = true;
                            return;
                        }
                    }
                    image.sprite = sps[currentIndex];
                }
            }
        }
    }
}
