/*
 * Applies beauty filters to a Texture2D: each public entry point reads all pixels, marks which
 * pixels look like skin in a bool array parallel to the pixel array, then runs whitening,
 * smoothing or both and returns a new texture. The mask and color array share one index space, row
 * by row with width pixels per row, which the neighbour tests rely on to find adjacent pixels.
 * SkinWhitening and Dermabrasion change the color array they are given in place and also return
 * it, so in the combined filter the smoothing sees the already whitened colors. The source texture
 * must be readable for GetPixels, and it is never modified.
 */
using UnityEngine;
/// <summary>
/// 美颜功能
/// </summary>
public static class BeautyUtil
{
    /// <summary>
    /// 磨皮美白算法拓展方法
    /// </summary>
    public static Texture2D BeautySkinWhiteningDermabrasion(this Texture2D texture2D)
    {
        // GetPixels returns a fresh copy, so every later in-place change leaves the source texture
        // untouched.
        Color[] curColor = texture2D.GetPixels();
        int pixelNum = curColor.Length;
        bool[] isFace = new bool[pixelNum];
        var length = curColor.Length;
        const double c1 = -1.8423;
        const double w1 = 1.5294;
        const double c2 = 0.0422;
        const double c3 = -0.7279;
        const double w2 = 0.6066;
        const double c4 = 0.1766;
        for (int i = 0; i < length; i++)
        {
            float red = (curColor[i].r * 255);
            float green = (curColor[i].g * 255);
            float blue = (curColor[i].b * 255);
            float sum = red + green + blue;

            // Each channel is divided by the channel sum plus one, giving chromaticity fractions.
            // For red 200, green 120, blue 90 the sum is 410, nR is about 0.487 and nG about
            // 0.292.
            float nR = red / (sum + 1);
            float nG = green / (sum + 1);
            float nB = blue / (sum + 1);

            // A pure black pixel has sum zero and is skipped, so its mask entry keeps the default
            // false.
            if (sum != 0)
            {
                var h = 1.0743 * nR + 0.1452 - 1.3767 * nR * nR;  // h[r]
                var h1 = 0.5601 * nR + 0.1766 - 0.7760 * nR * nR;
                var nDis = (nR - 0.33) * (nR - 0.33) + (nG - 0.33) * (nG - 0.33);


                // Integer fixed-point color differences shifted right by 20 bits; the weights in
                // each line add up to zero and the constant term contributes 128, so any gray
                // pixel with equal channels lands at sR = sG = 128.
                var sR = (-176933 * (int)red - 347355 * (int)green + 524288 * (int)blue + 134217728) >> 20;
                var sG = (524288 * (int)red - 439026 * (int)green - 85262 * (int)blue + 134217728) >> 20;

                // With the sample pixel, nR 0.487 exceeds 95/410 (0.232) and is below 1 - 90/410
                // (0.780), nG 0.292 exceeds 50/410 (0.122), and nR - nG is 0.195, above 30/410
                // (0.073) and below 0.2, so it counts as skin.
                if (nR > 95 / sum && nR < 1 - 90 / sum && nG > 50 / sum && (nR - nG) > 30 / sum && (nR - nG) < 0.2f)
                {
                    isFace[i] = true;
                }
                else if (sR > 77 && sR < 127 && sG > 133 && sG < 173)
                {
                    isFace[i] = true;
                }
                else
                {
                    isFace[i] = false;
                }
            }
        }
        // SkinWhitening changes curColor in place, so Dermabrasion on the next line smooths the
        // whitened colors even though the returned array is not passed on.
        Color[] skinWhiteningColor = SkinWhitening(curColor, isFace);
        Color[] dermabrasionColor = Dermabrasion(curColor, isFace, texture2D.width, texture2D.height);
        // The result is a new texture of the same size, and Apply uploads the pixels so the
        // texture can be displayed.
        Texture2D dermabrasionTexture2D = new Texture2D(texture2D.width, texture2D.height);
        dermabrasionTexture2D.SetPixels(dermabrasionColor);
        dermabrasionTexture2D.Apply();
        return dermabrasionTexture2D;
    }
    /// <summary>
    /// 美白算法拓展方法
    /// </summary>
    public static Texture2D BeautySkinWhitening(this Texture2D texture2D)
    {
        Color[] curColor = texture2D.GetPixels();
        int pixelNum = curColor.Length;
        bool[] isFace = new bool[pixelNum];
        var length = curColor.Length;
        for (int i = 0; i < length; i++)
        {
            // These two filters scale by 256 rather than 255 and use only the ratio test, so a
            // pixel's skin decision can differ slightly from the combined filter.
            float red = (curColor[i].r * 256);
            float green = (curColor[i].g * 256);
            float blue = (curColor[i].b * 256);
            float sum = red + green + blue;

            float nR = red / (sum + 1);
            float nG = green / (sum + 1);
            float nB = blue / (sum + 1);

            if (sum != 0)
            {
                if (nR > 95f / sum && nR < 1f - 90f / sum && nG > 50f / sum && (nR - nG) > 30f / sum && (nR - nG) < 0.2f)
                {
                    isFace[i] = true;
                }
                else
                {
                    isFace[i] = false;
                }
            }
        }
        Color[] skinWhiteningColor = SkinWhitening(curColor, isFace);
        Texture2D dermabrasionTexture2D = new Texture2D(texture2D.width, texture2D.height);
        dermabrasionTexture2D.SetPixels(skinWhiteningColor);
        dermabrasionTexture2D.Apply();
        return dermabrasionTexture2D;
    }
    /// <summary>
    /// 磨皮算法拓展方法
    /// </summary>
    public static Texture2D BeautyDermabrasion(this Texture2D texture2D)
    {
        Color[] curColor = texture2D.GetPixels();
        int pixelNum = curColor.Length;
        bool[] isFace = new bool[pixelNum];
        var length = curColor.Length;
        for (int i = 0; i < length; i++)
        {
            float red = (curColor[i].r * 256);
            float green = (curColor[i].g * 256);
            float blue = (curColor[i].b * 256);
            float sum = red + green + blue;

            float nR = red / (sum + 1);
            float nG = green / (sum + 1);
            float nB = blue / (sum + 1);

            if (sum != 0)
            {
                if (nR > 95f / sum && nR < 1f - 90f / sum && nG > 50f / sum && (nR - nG) > 30f / sum && (nR - nG) < 0.2f)
                {
                    isFace[i] = true;
                }
                else
                {
                    isFace[i] = false;
                }
            }
        }
        Color[] dermabrasionColor = Dermabrasion(curColor, isFace, texture2D.width, texture2D.height);
        Texture2D dermabrasionTexture2D = new Texture2D(texture2D.width, texture2D.height);
        dermabrasionTexture2D.SetPixels(dermabrasionColor);
        dermabrasionTexture2D.Apply();
        return dermabrasionTexture2D;
    }

    /// <summary>
    /// 美白算法
    /// </summary>
    public static Color[] SkinWhitening(Color[] skinColorList, bool[] isFace)
    {
        // Adds 0.15 to every channel of every skin pixel (isFace) in the array, clamping each to the
        // range 0 to 1. A channel of 0.9 becomes 1 and 0.5 becomes 0.65, and alpha is left unchanged.
        int skincolorlistLength = skinColorList.Length;//数组长度
        var inputNum = 0.15F; //美白数值
        //遍历数组，一个个修改值
        for (int i = 0; i < skincolorlistLength; i++)
        {
            if (!isFace[i])
            {
                continue;
            }
            //取出三原色，加上美白值，重新赋值到数组          
            var red = skinColorList[i].r + inputNum;
            var green = skinColorList[i].g + inputNum;
            var blue = skinColorList[i].b + inputNum;
            if (red < 0)
            {
                red = 0;
            }
            if (red > 1)
            {
                red = 1;
            }
            if (green < 0)
            {
                green = 0;
            }
            if (green > 1)
            {
                green = 1;
            }
            if (blue < 0)
            {
                blue = 0;
            }
            if (blue > 1)
            {
                blue = 1;
            }
            // Writing back into the caller's array is what lets the combined filter smooth the
            // whitened colors.
            skinColorList[i].r = red;
            skinColorList[i].g = green;
            skinColorList[i].b = blue;
        }
        return skinColorList;
    }

    /// <summary>
    /// The modulo test rejects the first pixel of each row, so a pixel in column 0 never takes its
    /// neighbour from the end of the previous row.
    /// </summary>
    public static bool IsLeftBound(int width, int now, bool[] isFace)
    {
        //左侧存在
        if (now - 1 >= 0 && now % width != 0 && isFace[now - 1])
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    public static bool IsLeft2Bound(int width, int now, bool[] isFace)
    {
        //左侧存在
        if (now - 2 >= 0 && now % width != 0 && isFace[now - 2])
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// The neighbour one row back in the array is at now - width. Pixels in the first stored row
    /// have none, because that index would be negative.
    /// </summary>
    public static bool IsUpBound(int width, int height, int now, bool[] isFace)
    {
        //上侧存在
        if ((now - width) >= 0 && isFace[now - width])
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static bool IsUp2Bound(int width, int height, int now, bool[] isFace)
    {
        //上侧存在
        if ((now - 2 * width) >= 0 && isFace[now - 2 * width])
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool IsRightBound(int width, int height, int now, bool[] isFace)
    {
        //右侧存在
        if ((now + 1) < width * height && (now + 1) % width != 0 && isFace[now + 1])
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static bool IsRight2Bound(int width, int height, int now, bool[] isFace)
    {
        //右侧存在
        if ((now + 2) <= width * height && (now - 2) % width != 0 && isFace[now + 2])
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The neighbour one row forward is at now + width, and pixels in the last stored row have
    /// none, because that index reaches width * height.
    /// </summary>
    public static bool IsDownBound(int width, int height, int now, bool[] isFace)
    {
        //下侧存在
        if ((now + width) < width * height && isFace[now + width])
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public static bool IsDown2Bound(int width, int height, int now, bool[] isFace)
    {
        //下侧存在
        if ((now + 2 * width) <= width * height && (now + 2 * width) <= isFace.Length && isFace[now + width + width])
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// 磨皮算法
    /// </summary>
    public static Color[] Dermabrasion(Color[] skinColorList, bool[] isFace, int width, int height)
    {
        // Results go to a separate buffer so that every average is built from the unsmoothed
        // colors. Writing in place would feed already averaged pixels into their later neighbours.
        var tmpSkinColorList = new Color[width * height];
        //遍历数组，一个个修改值
        var length = tmpSkinColorList.Length;
        // Assumes isFace and skinColorList hold at least width * height entries, which holds when
        // both come from the same texture.
        for (int i = 0; i < length; i++)
        {
            if (isFace[i])
            {
                Color c1 = SkinDermabrasion(skinColorList, skinColorList[i], isFace, i, width, height);
                tmpSkinColorList[i].r = c1.r;
                tmpSkinColorList[i].g = c1.g;
                tmpSkinColorList[i].b = c1.b;
            }
            else
            {
                tmpSkinColorList[i].r = skinColorList[i].r;
                tmpSkinColorList[i].g = skinColorList[i].g;
                tmpSkinColorList[i].b = skinColorList[i].b;
            }
        }
        // Only red, green and blue are copied back, so each pixel keeps its original alpha in the
        // returned array.
        for (int j = 0; j < length; j++)
        {
            skinColorList[j].r = tmpSkinColorList[j].r;
            skinColorList[j].g = tmpSkinColorList[j].g;
            skinColorList[j].b = tmpSkinColorList[j].b;
        }
        return skinColorList;
    }
    /// <summary>
    /// 磨皮算法
    /// </summary>
    public static Color SkinDermabrasion(Color[] skinColorList, Color sourceSkinColor, bool[] isFace, int now, int width, int height)
    {
        // Starts from the pixel itself and adds each of its four direct neighbours that is also
        // marked as skin. A skin pixel whose left and upper neighbours are skin ends up as the
        // mean of three colors. A pixel with no skin neighbours keeps its color, since the total
        // stays one.
        int totalColor = 1;
        float red = sourceSkinColor.r;
        float green = sourceSkinColor.g;
        float blue = sourceSkinColor.b;

        //left
        if (IsLeftBound(width, now, isFace))
        {
            totalColor++;
            red = red + skinColorList[now - 1].r;
            green = green + skinColorList[now - 1].g;
            blue = blue + skinColorList[now - 1].b;
        }
        //up
        if (IsUpBound(width, height, now, isFace))
        {
            totalColor++;
            red = red + skinColorList[now - width].r;
            green = green + skinColorList[now - width].g;
            blue = blue + skinColorList[now - width].b;
        }
        //right
        if (IsRightBound(width, height, now, isFace))
        {
            totalColor++;
            red = red + skinColorList[now + 1].r;
            green = green + skinColorList[now + 1].g;
            blue = blue + skinColorList[now + 1].b;

        }
        //down
        if (IsDownBound(width, height, now, isFace))
        {
            totalColor++;
            red = red + skinColorList[now + width].r;
            green = green + skinColorList[now + width].g;
            blue = blue + skinColorList[now + width].b;
        }
        // Alpha comes unchanged from sourceSkinColor because only red, green and blue are
        // overwritten.
        sourceSkinColor.r = red / totalColor;
        sourceSkinColor.g = green / totalColor;
        sourceSkinColor.b = blue / totalColor;

        return sourceSkinColor;
    }

}
