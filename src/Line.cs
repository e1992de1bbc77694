/*
 * Draws a straight segment by placing, rotating and stretching a sprite between two 2D points,
 * with a small Vector3 helper that replaces just the y component. Each property setter stores its
 * value and immediately reapplies it to the transform or renderer. Initialise must run before the
 * line is used, because it looks up the OverviewCamera object and its alternate-target script,
 * whose percentOverview drives the width. It also records this line on that camera script, so the
 * most recently initialised line is the one stored there.
 */
using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// Returns a copy with only y replaced, so the width can change without touching length or
    /// depth.
    /// </summary>
    public static Vector3 WithY(this Vector3 a, float y)
    {
        return new Vector3(a.x, y, a.z);
    }
}

[RequireComponent(typeof(SpriteRenderer))]
public class Line : MonoBehaviour
{
    GameObject overviewCamera;
    OverviewCamera overviewCameraScript;
    AlternateCameraTarget AlternateTargetScript;
    float minimumWidth;
    float maximumWidth;

    Vector2 startPosition;
    Vector2 endPosition;
    float lineWidth;
    Color lineColor;
    SpriteRenderer lineRenderer;

    public Vector2 start
    {
        get { return startPosition; }
        set
        {
            startPosition = value;
            UpdatePosition(startPosition, endPosition);
        }
    }

    public Vector2 end
    {
        get { return endPosition; }
        set
        {
            endPosition = value;
            UpdatePosition(startPosition, endPosition);
        }
    }

    public float width
    {
        get { return lineWidth; }
        set
        {
            lineWidth = value;
            UpdateWidth();
        }
    }

    public Color color
    {
        get { return lineColor; }
        set
        {
            lineColor = value;
            UpdateColor();
        }
    }

    void Awake()
    {
        lineRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Min and max width are stored before the update calls, because UpdateWidth interpolates
    /// between them.
    /// </summary>
    public void Initialise(Vector2 start, Vector2 end, float minWidth, float maxWidth, Color color)
    {
        startPosition = start;
        endPosition = end;
        lineColor = color;
        overviewCamera = GameObject.Find("OverviewCamera");
        overviewCameraScript = overviewCamera.GetComponent<OverviewCamera>();
        AlternateTargetScript = overviewCameraScript.AlternateTargetScript;
        overviewCameraScript.line = gameObject;
        minimumWidth = minWidth;
        maximumWidth = maxWidth;
        UpdatePosition(startPosition, endPosition);
        UpdateWidth();
        UpdateColor();
    }

    /// <summary>
    /// The parameters shadow the fields of the same name. Example: start (0,0) and end (4,0) give a
    /// midpoint of (2,0) at depth -2, an angle of 0 and an x scale of 4/2 = 2, since the sprite is
    /// taken as 2 units long.
    /// </summary>
    public void UpdatePosition(Vector3 startPosition, Vector3 endPosition)
    {
        Vector3 vec = endPosition - startPosition;
        float magnitude = vec.magnitude;
        Vector3 dir = vec.normalized;

        Vector3 normalPos = new Vector3((startPosition.x + endPosition.x) / 2f, (startPosition.y + endPosition.y) / 2f, -2);
        lineRenderer.transform.position = normalPos;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        lineRenderer.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        float imageWidth = 2f;
        lineRenderer.transform.localScale = new Vector3(magnitude / imageWidth, width, lineRenderer.transform.localScale.z);
    }

    public void UpdateWidth()
    {
        // Mathf.Lerp clamps percentOverview to 0..1, and when min and max are equal the width
        // stays fixed.
        lineWidth = Mathf.Lerp(minimumWidth, maximumWidth, AlternateTargetScript.percentOverview);
        lineRenderer.transform.localScale = lineRenderer.transform.localScale.WithY(lineWidth);
    }

    void UpdateColor()
    {
        lineRenderer.color = lineColor;
    }
}
