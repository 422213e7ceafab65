/*
 * Widens UI text by shifting each character's quad right by _textSpacing times its index, so the
 * first character stays put and the third moves two units.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1f;
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }
        List<UIVertex> _list = new List<UIVertex>();
        vh.GetUIVertexStream(_list);
        int _count = vh.currentIndexCount;
        UIVertex _vertex;
        for(int i = 6, _size = _count; i < _size; i++)
        {
            _vertex = _list[i];
            _vertex.position += new Vector3(_textSpacing * (i / 6), 0f, 0f);
            _list[i] = _vertex;
            if (i % 6 <= 2)
            { 
                // The stream lists 6 vertices per quad (0,1,2,2,3,0) while the helper stores 4, so
                // slots 0-2 and 4 map back; e.g. i=10 writes vertex 7.
                vh.SetUIVertex(_vertex, i/6 * 4 + i % 6);
            }
            if(i % 6 == 4)
            {
                vh.SetUIVertex(_vertex, i / 6 * 4 + i % 6 - 1);
            }
        }
    }
}
