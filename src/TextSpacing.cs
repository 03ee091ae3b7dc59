/*
 * A mesh effect that widens the gaps between the characters of a UI Text, line by line, by moving
 * each character's vertices right by a multiple of _textSpacing. Line maps one text line to its
 * range in the vertex stream, where every character takes six vertices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Line
{
    private int _startVertexIndex;
    private int _endVertexIndex;
    private int _vertexCount;

    /// <summary>
    /// Example: Line(12, 4) covers stream vertices 12 to 35, which is 24 in total.
    /// </summary>
    public Line(int startVertexIndex, int length)
    {
        _startVertexIndex = startVertexIndex;
        _endVertexIndex = length * 6 - 1 + startVertexIndex;
        _vertexCount = length * 6;
    }

    public int StartVertexIndex
    {
        get { return _startVertexIndex; }
    }

    public int EndVertexIndex
    {
        get { return _endVertexIndex; }
    }

    public int VertexCount
    {
        get { return _vertexCount; }
    }
}

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    /// <summary>
    /// Extra horizontal offset added per character position, in the Text's local units.
    /// </summary>
    public float _textSpacing = 1f;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }

        Text text = GetComponent<Text>();
        if (text == null)
        {
            Debug.LogError("Missing Text component");
            return;
        }

        var vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        int count = vh.currentIndexCount;
        string[] lines = text.text.Split(new char[] {'\n'});
        Line[] lineList = new Line[lines.Length];
        // Every line except the last counts one extra character for its trailing newline, which
        // also takes six vertices; a text with only one line also gets the extra one.
        for (int j = 0; j < lineList.Length; j++)
        {
            if (j == 0)
            {
                lineList[j] = new Line(0, lines[j].Length + 1);
            }
            else if (j > 0 && j < lineList.Length - 1)
            {
                lineList[j] = new Line(lineList[j - 1].EndVertexIndex + 1, lines[j].Length + 1);
            }
            else
            {
                lineList[j] = new Line(lineList[j - 1].EndVertexIndex + 1, lines[j].Length);
            }
        }

        for (int j = 0; j < lineList.Length; j++)
        {
            // Starting six vertices in leaves the first character where it is; character k of the
            // line moves right by k times the spacing.
            for (int i = lineList[j].StartVertexIndex + 6; i <= lineList[j].EndVertexIndex; i++)
            {
                // Skips indices past the generated stream, which can be shorter than the computed
                // lines.
                if (i < 0 || i >= vertexList.Count)
                {
                    continue;
                }

                UIVertex v = vertexList[i];
                v.position += new Vector3(_textSpacing * ((i - lineList[j].StartVertexIndex) / 6), 0, 0);
                vertexList[i] = v;
                // Stream vertices 0, 1, 2 and 4 of each character are its four distinct quad
                // vertices, written back at (i / 6) * 4 plus 0, 1, 2 and 3; stream vertices 3 and
                // 5 repeat quad vertices 2 and 0.
                if (i % 6 <= 2)
                {
                    vh.SetUIVertex(v, (i / 6) * 4 + i % 6);
                }

                if (i % 6 == 4)
                {
                    vh.SetUIVertex(v, (i / 6) * 4 + i % 6 - 1);
                }
            }
        }
        
    }
}
