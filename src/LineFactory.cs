/*
 * Keeps a fixed pool of line objects made from a prefab at Start, all inactive and parented to
 * this object. GetLine hands them out in round-robin order, so after maxLines calls the oldest
 * line is reinitialised and reused. GetActive lists the lines currently shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineFactory : MonoBehaviour
{
    public GameObject linePrefab;
    public int maxLines = 50;

    Line[] pooledLines;
    int currentIndex;

    void Start()
    {
        pooledLines = new Line[maxLines];
        for (int i = 0; i < maxLines; i++)
        {
            GameObject go = Instantiate(linePrefab);
            go.SetActive(false);
            go.transform.SetParent(transform);
            pooledLines[i] = go.GetComponent<Line>();
        }
    }

    public Line GetLine(Vector2 start, Vector2 end, float width, Color color)
    {
        Line line = pooledLines[currentIndex];
        // Width is passed as both min and max, so the line's width does not follow
        // percentOverview.
        line.Initialise(start, end, width, width, color);
        line.gameObject.SetActive(true);
        currentIndex = (currentIndex + 1) % pooledLines.Length;
        return line;
    }

    public List<Line> GetActive()
    {
        List<Line> active = new List<Line>();
        foreach (Line line in pooledLines)
        {
            if (line.gameObject.activeSelf)
            {
                active.Add(line);
            }
        }

        return active;
    }
}
