/*
 * Widens the spacing between letters in a UI Text by rewriting its mesh. The text is split on
 * newlines, and each line is mapped to a range of six stream vertices per character. Every
 * character is then shifted right by the spacing times its index within its line. Centered and
 * right-aligned lines are moved back so that their midpoint or right edge matches the unshifted
 * layout. Each change is written both to the local vertex list and to the VertexHelper, whose
 * quads hold four vertices instead of six.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class Line
{
    private int _startVertexIndex;// 头部顶点的索引
    private int _endVertexIndex;// 尾部顶点的索引
    private int _vertexCount;


    public int StartVertexIndex
    {
        get
        {
            return _startVertexIndex;
        }
    }

    public int EndVertexIndex
    {
        get
        {
            return _endVertexIndex;
        }
    }

    public int VertexCount
    {
        get
        {
            return _vertexCount;
        }
    }


    /// <summary>
    /// Each character is two triangles, which makes six stream vertices. For example, the text
    /// "ab\ncd" gives Line(0, 3), covering vertices 0 to 17 including the newline, and then
    /// Line(18, 2), covering vertices 18 to 29.
    /// </summary>
    public Line(int startVertexIndex, int length)
    {
        _startVertexIndex = startVertexIndex;
        _endVertexIndex = length * 6 - 1 + startVertexIndex;
        _vertexCount = length * 6;
    }
}

//字间距效果
[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    /// <summary>
    /// The offset added for each preceding character on the same line, in the mesh's local units.
    /// </summary>
    public float _textSpacing = 1f;//间距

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
        List<UIVertex> verticesUI = new List<UIVertex>();
        vh.GetUIVertexStream(verticesUI);

        //每行文本数据list
        string[] myTextlines = text.text.Split('\n');
        // 文本行数
        Line[] lines = new Line[myTextlines.Length];
        UIVertex vertex;

        // Every line except the last counts one extra character for its newline. Each later line
        // starts right after the end of the previous one.
        for (int i = 0; i < lines.Length; i++)
        {
            if (i == 0)
            {
                //1的特殊类, 第0个头顶点的索引=0
                lines[i] = new Line(0, myTextlines[i].Length + 1);
            }
            else if (i > 0 && i < lines.Length - 1)
            {
                //2的特殊类, 从第2行到倒数第2行, 实例化方式
                lines[i] = new Line(lines[i - 1].EndVertexIndex + 1, myTextlines[i].Length + 1);
            }
            else
            {
                //3的特殊类, 最后一行
                lines[i] = new Line(lines[i - 1].EndVertexIndex + 1, myTextlines[i].Length);
            }
        }

        for (int a = 0; a < lines.Length; a++)
        {
            Vector3 start = Vector3.zero;
            Vector3 end = Vector3.zero;
            Vector3 lineStart = Vector3.zero;
            Vector3 lineEnd = Vector3.zero;


            // lineStart and lineEnd keep the first and last original positions, while start and
            // end keep the shifted ones; Vector3.zero stands for "not yet set". Indices beyond the
            // stream are skipped.
            for (int j = lines[a].StartVertexIndex; j <= lines[a].EndVertexIndex; j++)
            {
                if (j >= 0 && j < verticesUI.Count)
                {
                    vertex = verticesUI[j];
                    if (lineStart == Vector3.zero) lineStart = new Vector3(vertex.position.x, vertex.position.y, vertex.position.z);
                    lineEnd = new Vector3(vertex.position.x, vertex.position.y, vertex.position.z);
                    if (j != 0)
                    {
                        // (j - start) / 6 is the character's index within its line, so with a
                        // spacing of 1 the third character moves by 2 and the first never moves.
                        vertex.position += new Vector3((_textSpacing * ((j - lines[a].StartVertexIndex) / 6)), 0, 0);
                    }
                    if (start == Vector3.zero) start = new Vector3(vertex.position.x, vertex.position.y, vertex.position.z);
                    end = new Vector3(vertex.position.x, vertex.position.y, vertex.position.z);
                    verticesUI[j] = vertex;
                    // Each six-vertex group maps onto a four-vertex quad: positions 0 to 2 go to
                    // corners 0 to 2 and position 4 goes to corner 3. Positions 3 and 5 are not
                    // written.
                    if (j % 6 <= 2)
                    {
                        vh.SetUIVertex(vertex, j / 6 * 4 + (j % 6));
                    }
                    if (j % 6 == 4)
                    {
                        vh.SetUIVertex(vertex, j / 6 * 4 + (j % 6 - 1));
                    }

                }
            }

            // Shifting by the gap between the original and shifted midpoints re-centers the line.
            // For a three-character line with a spacing of 1, the last character moved by 2, so
            // the whole line moves back by 1.
            if (text.alignment == TextAnchor.MiddleCenter || text.alignment == TextAnchor.UpperCenter || text.alignment == TextAnchor.LowerCenter)
            {
                Vector3 startLine = lineStart + ((lineEnd - lineStart) / 2);
                Vector3 startNow = start + ((end - start) / 2);
                for (int j = lines[a].StartVertexIndex; j <= lines[a].EndVertexIndex; j++)
                {
                    if (j >= 0 && j < verticesUI.Count)
                    {
                        vertex = verticesUI[j];
                        vertex.position = (vertex.position + startLine - startNow);
                        verticesUI[j] = vertex;
                        if (j % 6 <= 2)
                        {
                            vh.SetUIVertex(vertex, j / 6 * 4 + (j % 6));
                        }
                        if (j % 6 == 4)
                        {
                            vh.SetUIVertex(vertex, j / 6 * 4 + (j % 6 - 1));
                        }
                    }
                }
            }
            // Moving the line back by the last vertex's shift keeps its right edge in place.
            // Left-aligned lines are left alone, since their first character never moves.
            if (text.alignment == TextAnchor.MiddleRight || text.alignment == TextAnchor.UpperRight || text.alignment == TextAnchor.LowerRight)
            {
                Vector3 startLine = lineEnd;
                Vector3 startNow = end;
                for (int j = lines[a].StartVertexIndex; j <= lines[a].EndVertexIndex; j++)
                {
                    if (j >= 0 && j < verticesUI.Count)
                    {
                        vertex = verticesUI[j];
                        vertex.position = (vertex.position + startLine - startNow);
                        verticesUI[j] = vertex;
                        if (j % 6 <= 2)
                        {
                            vh.SetUIVertex(vertex, j / 6 * 4 + (j % 6));
                        }
                        if (j % 6 == 4)
                        {
                            vh.SetUIVertex(vertex, j / 6 * 4 + (j % 6 - 1));
                        }
                    }
                }
            }
        }
    }
}
