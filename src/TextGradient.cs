/*
 * Recolours a Text component's mesh with a vertical two-colour gradient. ModifyMesh copies every
 * vertex out of the VertexHelper and finds the lowest and highest y across all of them. It turns
 * each vertex's y into a 0 to 1 fraction of that span, takes the colour for that fraction from
 * CenterColor, and writes the vertex back. The center field moves the height at which the blend
 * reaches the halfway mix of the two colours.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[AddComponentMenu("UI/Effects/TextGradient")]
[RequireComponent(typeof(Text))]
public class TextGradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;
    [Range(0, 1)]
    public float center = 0.5f;
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())//如果组件关闭状态不在进行为字体进行修改颜色
        {
            return;
        }
        // Empty text has no vertices, and returning here keeps vertexs[0] below from being read on
        // an empty list.
        int count = vh.currentVertCount;//顶点的个数
        if (count == 0)
        {
            return;
        }
        //将VertexHelper转化为UIVertex中
        List<UIVertex> vertexs = new List<UIVertex>();
        for (int i = 0; i < count; i++)
        {
            UIVertex temp = new UIVertex();
            vh.PopulateUIVertex(ref temp, i);//将vh位置中的数据传给temp
            vertexs.Add(temp);//加到顶点位置中去
        }
        //找到最高点和最低点用于做渐变的标准，这里的高度都是本地坐标减去了offset的高度得到渐变的效果（以条为基础渐变）
        //找出字体最高点
        float highY = vertexs[0].position.y;//最高点标准设置为字体顶点的第一个值
        //找到字体最低点
        float lowY = vertexs[0].position.y; //最低点标准设置为字体顶点的第一个值
        // The extremes are taken over every vertex, so the gradient spans the whole block of text
        // rather than each glyph.
        for (int i = 1; i < count; i++)
        {
            float y = vertexs[i].position.y;
            if (y > highY)
            {
                //最高点
                highY = y;
            }
            else if (y < lowY)
            {
                //最低点
                lowY = y;
            }
        }
        float height = highY - lowY;
        //改变颜色
        for (int i = 0; i < count; i++)
        {
            UIVertex temp = vertexs[i];
            // Example: with lowY 0 and highY 40, a vertex at y 10 gets the fraction 0.25.
            Color32 color = CenterColor(bottomColor, topColor, (temp.position.y - lowY) / height);
            temp.color = color;
            vh.SetUIVertex(temp, i);//修改
        }
    }

    //输入两个颜色做插值，输出时间的中间颜色
    Color32 CenterColor(Color32 bc, Color32 tc, float time)
    {
        if (center == 0)
        {
            //直接就是底部的颜色
            return bc;
        }
        if (center == 1)
        {
            return tc;
        }
        // The even mix of the two colours is the colour reached exactly when time equals center.
        Color32 currentColor = Color32.Lerp(bottomColor, topColor, 0.5f);
        Color32 newColor = tc;//用顶部颜色对此进行覆盖
        if (time < center)
        {
            // Example: with center 0.5 and time 0.25, this blends halfway from bottom to the mid
            // colour.
            newColor = Color32.Lerp(bottomColor, currentColor, time / center);
            return newColor;
        }
        else
        {
            // Example: with center 0.25 and time 0.625, (0.625 - 0.25) / 0.75 gives 0.5, so the
            // colour sits halfway from the mid colour to top.
            newColor = Color32.Lerp(currentColor, topColor, (time - center) / (1 - center));
            return newColor;
        }
    }
}
