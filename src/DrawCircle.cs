/*
 * Builds one outline of two overlapping unit circles as parallel x and y lists. Each circle is
 * sampled as 2N+1 points, and the points of each circle that lie nearer the other circle's center
 * are dropped. The surviving points are spliced into xNewPoints and yNewPoints. A refresh runs
 * only through SetTrsCircle and starts by clearing every list, so repeated refreshes don't pile up
 * points.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawCircle : MonoBehaviour
{
    List<List<float>> RoundPoints1 = new List<List<float>>();
    List<float> xPoints1 = new List<float>();
    List<float> yPoints1 = new List<float>();

    List<List<float>> RoundPoints2 = new List<List<float>>();
    List<float> xPoints2 = new List<float>();
    List<float> yPoints2 = new List<float>();

    List<int> DeleteIndex1 = new List<int>();
    List<int> DeleteIndex2 = new List<int>();

    List<float> xNewPoints = new List<float>();
    List<float> yNewPoints = new List<float>();

    public Vector3 CicleCenter1 = new Vector3(-0.3f, 0, 0);
    public Vector3 CicleCenter2 = new Vector3(1, 0, 0);


    public LineRenderer lr;

    int Pos_Z;
    /// <summary>
    /// Sets the sampling step 2/N across each half circle, so it must be positive for the sampling
    /// and the splice below to work.
    /// </summary>
    public int N;

    void Start()
    {

    }

    void Update()
    {
        // Runs every frame and draws the merged outline, so nothing is drawn until a refresh has
        // filled it.
        lr.positionCount = xNewPoints.Count;
        for (int i = 0; i < xNewPoints.Count; i++)
        {
            lr.SetPosition(i, new Vector3(xNewPoints[i], yNewPoints[i], Pos_Z));
        }
    }

    void RefreshDrawCircle()
    {
        ClearAllList();
        for (int j = 0; j < N; j++)
        {
            // This is the upper half of the first circle, going left to right from x = -1.3. The
            // literal center -0.3 in the formula matches the default of CicleCenter1, which only
            // the distance tests below read.
            float x1 = -1.3f + j * (2f / N);
            float y1 = Mathf.Sqrt(1 - Mathf.Pow(x1 - (-0.3f), 2));
            xPoints1.Add(x1);
            yPoints1.Add(y1);
        }
        // The lower half runs back from right to left starting at x = 0.7 and includes j = 2N,
        // which gives 2N+1 points in all, so the list goes once around the circle.
        for (int j = N; j < 2 * N + 1; j++)
        {
            float x1 = 0.7f - (j - N) * (2f / N);
            float y1 = -Mathf.Sqrt(1 - Mathf.Pow(x1 - (-0.3f), 2));
            xPoints1.Add(x1);
            yPoints1.Add(y1);
        }

        for (int j = 0; j < N; j++)
        {
            float x2 = 0f + j * (2f / N);
            float y2 = Mathf.Sqrt(1 - Mathf.Pow(x2 - 1, 2));
            xPoints2.Add(x2);
            yPoints2.Add(y2);
        }
        for (int j = N; j < 2 * N + 1; j++)
        {
            float x2 = 2 - (j - N) * (2f / N);
            float y2 = -Mathf.Sqrt(1 - Mathf.Pow(x2 - 1, 2));
            xPoints2.Add(x2);
            yPoints2.Add(y2);
        }
        RoundPoints1.Add(xPoints1);
        RoundPoints1.Add(yPoints1);
        RoundPoints2.Add(xPoints2);
        RoundPoints2.Add(yPoints2);
        // A point of the first circle is dropped when it lies nearer the second center. For
        // example, with N = 4 the step is 0.5, and only index 4 at (0.7, 0) lies past the midpoint
        // x = 0.35. The second circle loses indices 0 and 8, which are both at (0, 0).
        for (int j = 0; j < 2 * N + 1; j++)
        {
            float dis11 = Vector3.Distance(CicleCenter1, new Vector3(xPoints1[j], yPoints1[j], 0));
            float dis12 = Vector3.Distance(CicleCenter2, new Vector3(xPoints1[j], yPoints1[j], 0));
            if (dis11 > dis12)
            {
                DeleteIndex1.Add(j);
            }

        }
        for (int j = 0; j < 2 * N + 1; j++)
        {
            float dis21 = Vector3.Distance(CicleCenter1, new Vector3(xPoints2[j], yPoints2[j], 0));
            float dis22 = Vector3.Distance(CicleCenter2, new Vector3(xPoints2[j], yPoints2[j], 0));

            if (dis21 < dis22)
            {
                DeleteIndex2.Add(j);
            }
        }
        // Indices were collected in ascending order, so removing them from the end keeps the
        // earlier indices valid.
        for (int j = DeleteIndex1.Count - 1; j >= 0; j--)
        {
            xPoints1.RemoveAt(DeleteIndex1[j]);
            yPoints1.RemoveAt(DeleteIndex1[j]);
        }
        for (int j = DeleteIndex2.Count - 1; j >= 0; j--)
        {
            xPoints2.RemoveAt(DeleteIndex2[j]);
            yPoints2.RemoveAt(DeleteIndex2[j]);
        }


        // The splice takes the first circle's points before its first gap, then the whole
        // remaining second circle, then the rest of the first circle. DeleteIndex1[0] requires at
        // least one removed point. With N = 4 this gives 4 upper points, 7 points around the
        // second circle and 4 lower points, 15 in total.
        for (int j = 0; j < DeleteIndex1[0]; j++)
        {
            xNewPoints.Add(xPoints1[j]);
            yNewPoints.Add(yPoints1[j]);
        }
        for (int j = 0; j < xPoints2.Count; j++)
        {
            xNewPoints.Add(xPoints2[j]);
            yNewPoints.Add(yPoints2[j]);
        }
        for (int j = DeleteIndex1[0]; j < xPoints1.Count; j++)
        {
            xNewPoints.Add(xPoints1[j]);
            yNewPoints.Add(yPoints1[j]);
        }
    }

    void ClearAllList()
    {
        RoundPoints1.Clear();
        xPoints1.Clear();
        yPoints1.Clear();

        RoundPoints2.Clear();
        xPoints2.Clear();
        yPoints2.Clear();

        DeleteIndex1.Clear();
        DeleteIndex2.Clear();

        xNewPoints.Clear();
        yNewPoints.Clear();
    }


    public void SetTrsCircle(Transform trs1, Transform trs2)
    {
        RefreshDrawCircle();
    } 
}
