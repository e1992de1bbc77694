/*
 * Moves the player while swimming. Each frame with isSwimming set, it reads the horizontal and
 * vertical CnControls axes. It sets the Rigidbody2D velocity on a pressed axis to plus or minus
 * m_MaxSpeed and leaves the other component as it was. RotateSwimmer tilts the body by ±60° or
 * ±120° to match the diagonal of travel. MoveHorizontal flips the x scale to face the direction of
 * motion. EnterWater enables this script and sets isSwimming and m_MaxSpeed on entry, and turns
 * them off on exit.
 */
using UnityEngine;

using CnControls;

public class SwimmerController : MonoBehaviour
{
    public GameObject player;

    [SerializeField]
    public float m_MaxSpeed = 5f;
    public bool isSwimming = false;

    Rigidbody2D m_Rigidbody2D;
    float swimZRotation;
    public float rotationSmooth = 1;
    public float minVelRotate;

    /// <summary>
    /// These are the four diagonal tilts as RotateSwimmer uses them: rotation1 is up-right (−60°),
    /// rotation2 up-left (60°), rotation3 down-left (120°) and rotation4 down-right (−120°).
    /// </summary>
    Quaternion rotation1;
    Quaternion rotation2;
    Quaternion rotation3;
    Quaternion rotation4;

    public Vector3 theScale;

    // Use this for initialization
    void Start()
    {
        rotation1 = Quaternion.Euler(0, 0, -60);
        rotation2 = Quaternion.Euler(0, 0, 60);
        rotation3 = Quaternion.Euler(0, 0, 120);
        rotation4 = Quaternion.Euler(0, 0, -120);
        m_Rigidbody2D = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        // Cached once. Each flip changes this copy and writes it back, so any other change to
        // localScale is replaced on the next flip.
        theScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (isSwimming)
        {
            MoveHorizontal();
            MoveVertical();
        }
    }
    public void MoveHorizontal()
    {
        // With no horizontal input, the x velocity is left to physics and the drag that EnterWater
        // sets.
        if (CnInputManager.GetAxis("Horizontal") > 0)
        {
            m_Rigidbody2D.velocity = new Vector2(m_MaxSpeed, m_Rigidbody2D.velocity.y);
            // Rotation is re-evaluated if the body still tilts to the left, or if the vertical
            // speed passes minVelRotate in either direction. Otherwise the current tilt is kept.
            if (transform.localRotation == rotation2 || transform.localRotation == rotation3)
            {
                RotateSwimmer();
            }
            else if(m_Rigidbody2D.velocity.y > minVelRotate)
            {
                RotateSwimmer();
            }
            else if (m_Rigidbody2D.velocity.y < -minVelRotate)
            {
                RotateSwimmer();
            }
        }
        else if (CnInputManager.GetAxis("Horizontal") < 0)
        {
            m_Rigidbody2D.velocity = new Vector2(-m_MaxSpeed, m_Rigidbody2D.velocity.y);
            if(transform.localRotation == rotation1 || transform.localRotation == rotation4)
            {
                RotateSwimmer();
            }
            else if (m_Rigidbody2D.velocity.y > minVelRotate)
            {
                RotateSwimmer();
            }
            else if (m_Rigidbody2D.velocity.y < -minVelRotate)
            {
                RotateSwimmer();
            }
        }
        // Flips the x scale only when the horizontal speed passes minVelRotate against the current
        // facing. For example, with minVelRotate 0.5, vx 5 and scale.x −1, scale.x becomes 1.
        if (m_Rigidbody2D.velocity.x > minVelRotate && theScale.x < 0)
        {
            theScale.x *= -1;
            transform.localScale = theScale;
        }
        else if (m_Rigidbody2D.velocity.x < -minVelRotate && theScale.x > 0)
        {
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
    public void MoveVertical()
    {
        if (CnInputManager.GetAxis("Vertical") > 0)
        {
            m_Rigidbody2D.velocity = new Vector2(m_Rigidbody2D.velocity.x, m_MaxSpeed);
            // Pressing up re-evaluates the rotation from a downward tilt, or when the horizontal
            // speed passes minVelRotate. Pressing down mirrors this from an upward tilt.
            if (transform.localRotation == rotation4 || transform.localRotation == rotation3)
            {
                RotateSwimmer();
            }
            else if (m_Rigidbody2D.velocity.x > minVelRotate)
            {
                RotateSwimmer();
            }
            else if (m_Rigidbody2D.velocity.x < -minVelRotate)
            {
                RotateSwimmer();
            }
        }
        else if (CnInputManager.GetAxis("Vertical") < 0)
        {
            m_Rigidbody2D.velocity = new Vector2(m_Rigidbody2D.velocity.x, -m_MaxSpeed);
            if ( transform.localRotation == rotation1 || transform.localRotation == rotation2)
            {
                RotateSwimmer();
            }
            else if (m_Rigidbody2D.velocity.x > minVelRotate)
            {
                RotateSwimmer();
            }
            else if (m_Rigidbody2D.velocity.x < -minVelRotate)
            {
                RotateSwimmer();
            }
        }
    }
    public void RotateSwimmer()
    {
        // If either velocity component is exactly zero, no branch matches and the rotation is
        // kept. rotationSmooth is a Lerp fraction: 1 snaps straight to the target, while 0.5 moves
        // halfway on each call.
        if (m_Rigidbody2D.velocity.x > 0)
        {
            if (m_Rigidbody2D.velocity.y > 0)
            {
                m_Rigidbody2D.transform.localRotation = Quaternion.Lerp(m_Rigidbody2D.transform.localRotation, rotation1, rotationSmooth);
            }
            else if (m_Rigidbody2D.velocity.y < 0)
            {
                m_Rigidbody2D.transform.localRotation = Quaternion.Lerp(m_Rigidbody2D.transform.localRotation, rotation4, rotationSmooth);
            }
        }
        else if (m_Rigidbody2D.velocity.x < 0)
        {
            if (m_Rigidbody2D.velocity.y > 0)
            {
                m_Rigidbody2D.transform.localRotation = Quaternion.Lerp(m_Rigidbody2D.transform.localRotation, rotation2, rotationSmooth);
            }
            else if (m_Rigidbody2D.velocity.y < 0)
            {
                m_Rigidbody2D.transform.localRotation = Quaternion.Lerp(m_Rigidbody2D.transform.localRotation, rotation3, rotationSmooth);
            }
        }
    }
}
