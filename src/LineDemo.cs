/*
 * Lets the player draw lines with the left mouse button. Pressing takes a pooled line anchored at
 * the cursor, holding drags its end, releasing leaves it in place, and Clear hides all active
 * lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineDemo : MonoBehaviour
{
    public LineFactory lineFactory;
    Vector2 start;
    Line drawnLine;

    void Update()
    {
        //Drawing
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            drawnLine = lineFactory.GetLine(position, position, 0.02f, Color.black);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            drawnLine = null;
        }

        if (drawnLine != null)
        {
            // The z of the world point is dropped when it is assigned to the Vector2 end.
            drawnLine.end = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    public void Clear()
    {
        List<Line> active = lineFactory.GetActive();
        foreach (Line line in active)
        {
            line.gameObject.SetActive(false);
        }
    }
}
