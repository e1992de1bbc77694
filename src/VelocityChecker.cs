/*
 * Spinning probe, placed by VelocityTool, that measures any Rigidbody2D passing through its
 * trigger. It writes the speed, with a sign, to the tool's text and changes its own spin rate with
 * that speed. The sign comes from whichever velocity component is larger. It flashes the tool
 * button on entry and sets it back to the selected color on exit while the tool is on.
 */
using UnityEngine;

public class VelocityChecker : MonoBehaviour
{
    public VelocityTool velToolScript;

    public float zRotation;
    public float baseRotation = -15f;
    public float rotationEffectFactor = -10f;
    private float objectVelocity;

    private bool positiveVelocity;
    // Start is called before the first frame update
    void Start()
    {
        // Detaching from the parent lets VelocityTool place the probe by world position without
        // the parent moving it.
        transform.parent = null;
        zRotation = baseRotation;
    }

    // Update is called once per frame
    void Update()
    {
        // zRotation is in degrees per second, because it is scaled by the frame time.
        transform.Rotate(new Vector3(0,0,zRotation) * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        GameObject otherObject = other.gameObject;
        if(otherObject.GetComponent<Rigidbody2D>() != null)
        {
            velToolScript.velButton.image.color = velToolScript.flashColor;
            float vx = otherObject.GetComponent<Rigidbody2D>().velocity.x;
            float vy = otherObject.GetComponent<Rigidbody2D>().velocity.y;
            // Speed is the magnitude of the velocity; for example, (3, 4) gives 5.
            objectVelocity = Mathf.Sqrt(Mathf.Pow(vx, 2) + Mathf.Pow(vy, 2));
            // Ties count as vertical, so (3, -3) is reported as negative because vy is below zero.
            bool yMoreThanX = Mathf.Abs(vy) >= Mathf.Abs(vx);

            if(yMoreThanX)
            {
                if(vy >= 0)
                {
                    positiveVelocity = true;
                }
                else
                {
                    positiveVelocity = false;
                }
            }
            else if(!yMoreThanX)
            {
                if (vx >= 0)
                {
                    positiveVelocity = true;
                }
                else
                {
                    positiveVelocity = false;
                }
            }

            if (positiveVelocity)
            {
                velToolScript.velText.text = objectVelocity.ToString("n" + velToolScript.decimals) + " m/s";
                // With base -15 and factor -10, a speed of 2 gives -35 degrees per second. The
                // negative case gives 15 + 20 = 35, so the probe spins the other way.
                zRotation = baseRotation + rotationEffectFactor * objectVelocity;
            }
            else
            {
                velToolScript.velText.text = "-" + objectVelocity.ToString("n" + velToolScript.decimals) + " m/s";
                zRotation = -baseRotation + rotationEffectFactor * (-objectVelocity);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(velToolScript.buttonPressed)
        {
            velToolScript.velButton.image.color = velToolScript.selectedColor;
        }
    }
}
