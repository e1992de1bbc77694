/*
 * Exercises the player character: walking, jumping and crouching through Platformer2DUserControl,
 * swimming through EnterWater and SwimmerController, carrying boxes with PickupObject and
 * teleporting with PortalJump. Walker turns a Player body into a walking character. Tests feed
 * input with Host.SetAxis, Host.Press and Host.PressButton, run frames, then read the Rigidbody2D
 * velocity, the facing from localScale.x and the rotation. The carrying and portal tests open
 * scene 2 so the player has a Manager, whose playerIsCarrying and carriedObject fields tie the
 * box, the portal and the player together.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// The Animator and SpriteRenderer added here are the ones later checked for the Crouch flag,
    /// the swimming sprite and being switched off in water.
    /// </summary>
    static Rigidbody2D Walker()
    {
        GameObject p = Body("Player").gameObject;
        p.AddComponent<Animator>();
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<Platformer2DUserControl>();
        return p.GetComponent<Rigidbody2D>();
    }

    [Fact]
    public void AxisAndJumpMoveTheBodyUntilControlsAreOff()
    {
        Rigidbody2D body = Walker();
        DisableCharacter controls = Add<DisableCharacter>();
        Image[] images = { controls.left = Add<Image>(), controls.right = Add<Image>(), controls.up = Add<Image>(), controls.down = Add<Image>(), controls.jump = Add<Image>() };
        Host.SetAxis("Horizontal", 1);
        Host.Frame();
        // Full right input gives 10 on x and faces right (scale x 1).
        Assert.Equal(new Vector2(10, 0), body.velocity);
        Assert.Equal(1f, body.transform.localScale.x);
        Host.SetAxis("Horizontal", -1);
        Host.PressButton("Jump");
        // The jump is read after two frames: -10 on x with 12 upward, and the body has turned to
        // face left.
        Host.Frame();
        Host.Frame();
        Assert.Equal(new Vector2(-10, 12), body.velocity);
        Assert.Equal(-1f, body.transform.localScale.x);
        // Pressing jump while moving down at -3 leaves y unchanged, so no jump is taken in that
        // state.
        body.velocity = new Vector2(0, -3);
        Host.PressButton("Jump");
        Host.Run(0.1f);
        Assert.Equal(-3f, body.velocity.y);

        // Disabling the character zeroes velocity despite the jump press and hides all five
        // on-screen control images. Enabling it restores walking at -10 from the still-held axis.
        controls.CharacterDisable();
        Host.PressButton("Jump");
        Host.Run(0.1f);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.All(images, i => Assert.False(i.enabled));
        controls.CharacterEnable();
        Host.Frame();
        Assert.Equal(new Vector2(-10, 0), body.velocity);
        Assert.All(images, i => Assert.True(i.enabled));
    }

    [Theory]
    [InlineData(KeyCode.C, 0f)]
    [InlineData(KeyCode.None, -1f)]
    public void CrouchingSlowsTheWalk(KeyCode key, float vertical)
    {
        Rigidbody2D body = Walker();
        Host.SetAxis("Horizontal", 1);
        Host.SetAxis("Vertical", vertical);
        Host.Press(key);
        Host.Frame();
        Assert.Equal(3.6f, body.velocity.x, 4);
        Assert.True(body.GetComponent<Animator>().GetBool("Crouch"));
    }

    [Fact]
    public void WaterSwapsWalkingForSwimming()
    {
        Rigidbody2D body = null;
        EnterWater water = null;
        Host.Build(() =>
        {
            body = Walker();
            body.gameObject.AddComponent<SwimmerController>();
            water = Add<EnterWater>();
            water.splash = water.gameObject.AddComponent<AudioSource>();
            water.splashParticles = Add<ParticleSystem>();
            water.splashParticles.transform.SetParent(water.transform);
            water.upButton = new GameObject("Up");
            water.jumpButton = new GameObject("Jump");
            water.swimmingSprite = new Sprite();
            water.playerVelocity = 4;
        });
        GameObject p = body.gameObject;
        Host.Run(0.3f);
        // Entering water plays the splash and turns off the walking control, the character and the
        // Animator. It also sets drag to 3, shows the up button instead of jump and swaps in the
        // swimming sprite.
        Enter(water, body.GetComponent<Collider2D>());
        Assert.True(water.splash.isPlaying);
        Assert.False(p.GetComponent<Platformer2DUserControl>().enabled || p.GetComponent<PlatformerCharacter2D>().enabled || p.GetComponent<Animator>().enabled);
        Assert.Equal(3f, body.drag);
        Assert.True(water.upButton.activeSelf && !water.jumpButton.activeSelf);
        Assert.Same(water.swimmingSprite, p.GetComponent<SpriteRenderer>().sprite);

        Host.SetAxis("Horizontal", 1);
        Host.SetAxis("Vertical", 1);
        Host.Frame();
        // Each axis maps to playerVelocity 4, and the body rotates with its motion: z 300 for
        // up-right, and 120, exactly 180 degrees away, for down-left, with scale x -1.
        Assert.Equal(new Vector2(4, 4), body.velocity);
        Assert.Equal(300f, p.transform.eulerAngles.z, 3);
        Host.SetAxis("Horizontal", -1);
        Host.SetAxis("Vertical", -1);
        Host.Frame();
        Assert.Equal(new Vector2(-4, -4), body.velocity);
        Assert.Equal(120f, p.transform.eulerAngles.z, 3);
        Assert.Equal(-1f, p.transform.localScale.x);

        Exit(water, body.GetComponent<Collider2D>());
        Host.SetAxis("Vertical", 0);
        Host.Frame();
        // Leaving water with vertical input 0 gives x -10 from walking speed, while y keeps -4
        // from the last swim velocity. Drag, rotation, Animator and buttons return to their
        // walking state.
        Assert.Equal(new Vector2(-10, -4), body.velocity);
        Assert.Equal(0f, body.drag);
        Assert.Equal(Quaternion.identity, p.transform.rotation);
        Assert.True(p.GetComponent<Animator>().enabled && water.jumpButton.activeSelf && !water.upButton.activeSelf);
    }

    [Fact]
    public void LasersDoNotSplashAndSplashesAreSpaced()
    {
        EnterWater water = null;
        Host.Build(() =>
        {
            Walker().gameObject.AddComponent<SwimmerController>();
            water = Add<EnterWater>();
            water.splash = water.gameObject.AddComponent<AudioSource>();
            water.splashParticles = Add<ParticleSystem>();
        });
        Host.Run(0.3f);
        // A body tagged Laser is expected not to trigger a splash.
        Enter(water, Body("Laser"));
        Assert.False(water.splash.isPlaying);
        BoxCollider2D box = Body("Moveable");
        box.transform.position = new Vector3(2, 3, 0);
        Enter(water, box);
        Assert.True(water.splashParticles.isPlaying);
        // For a box at (2, 3), the particles are expected at (2, 2, 0).
        Assert.Equal(new Vector3(2, 2, 0), water.splashParticles.transform.position);
        // The sound is stopped and one frame run, and the box's exit right after still plays no
        // splash because it comes too soon after the last one.
        water.splash.Stop();
        Host.Frame();
        Exit(water, box);
        Assert.False(water.splash.isPlaying);
        // The player never entered, so its character stays enabled.
        Assert.True(GameObject.FindWithTag("Player").GetComponent<PlatformerCharacter2D>().enabled);
    }

    /// <summary>
    /// Simulates a mouse click by sending the OnMouseDown message.
    /// </summary>
    static void Click(Component c)
    {
        c.gameObject.SendMessage("OnMouseDown");
    }

    /// <summary>
    /// Creates a Moveable box that can be carried, with gravity 2, which a drop is expected to
    /// restore, and an AllowPickupObject range with a halo, linked both ways to the box.
    /// </summary>
    static PickupObject Box(Vector3 at)
    {
        PickupObject box = Body("Moveable").gameObject.AddComponent<PickupObject>();
        box.transform.position = at;
        box.GetComponent<Rigidbody2D>().gravityScale = 2;
        box.carryDistance = 1.5f;
        box.carryHeight = 0.5f;
        box.AllowPickupScript = Add<AllowPickupObject>();
        box.AllowPickupScript.halo = box.AllowPickupScript.gameObject.AddComponent<Light>();
        box.AllowPickupScript.PickupObjectScript = box;
        return box;
    }

    [Fact]
    public void AClickInRangeCarriesTheBoxBesideThePlayer()
    {
        Open(2);
        GameObject p = GameObject.FindWithTag("Player");
        Manager manager = p.GetComponent<Manager>();
        PickupObject box = Box(new Vector3(3, 0, 0));
        PickupObject other = Box(new Vector3(-3, 0, 0));
        Host.Frame();
        // A click before the player is in range does nothing; entering the range lights the halo.
        Click(box);
        Assert.False(box.carrying);
        Enter(box.AllowPickupScript, p.GetComponent<Collider2D>());
        Assert.True(box.AllowPickupScript.halo.enabled);
        // Picking up sets gravity to 0, moves the box to layer 9, records it as the Manager's
        // carried object and turns the halo off. Dropping it later restores gravity 2 and layer 7
        // and clears both Manager fields.
        Click(box);
        Assert.Equal(0f, box.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(9, box.gameObject.layer);
        Assert.Same(box.gameObject, manager.carriedObject);
        Assert.False(box.AllowPickupScript.halo.enabled);
        Host.Run(1);
        // After a second the box sits at carryDistance 1.5 on x and carryHeight 0.5 on y; flipping
        // the player's scale x to -1 moves it to -1.5.
        Assert.Equal(1.5f, box.transform.position.x, 3);
        Assert.Equal(0.5f, box.transform.position.y, 3);
        p.transform.localScale = new Vector3(-1, 1, 1);
        Host.Run(1);
        Assert.Equal(-1.5f, box.transform.position.x, 3);

        Enter(other.AllowPickupScript, p.GetComponent<Collider2D>());
        // A second box is refused while one is already carried.
        Click(other);
        Assert.False(other.carrying);
        Click(box);
        Assert.Equal(2f, box.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(7, box.gameObject.layer);
        Assert.False(manager.playerIsCarrying);
        Assert.Null(manager.carriedObject);
    }

    [Fact]
    public void ThePortalSendsWhatIsInsideOnUpOrClickWithThePlayerInside()
    {
        Open(2);
        Collider2D p = GameObject.FindWithTag("Player").GetComponent<Collider2D>();
        PortalJump portal = Add<PortalJump>();
        portal.teleportSound = portal.gameObject.AddComponent<AudioSource>();
        portal.otherPortal = new GameObject("Other");
        portal.otherPortal.transform.position = new Vector3(20, 5, 3);
        BoxCollider2D box = Body("Moveable");
        GameObject carried = new GameObject("Carried");
        p.GetComponent<Manager>().playerIsCarrying = true;
        p.GetComponent<Manager>().carriedObject = carried;
        Vector3 there = new Vector3(20, 5, 0);

        // The box is inside, but Up is pressed before the player enters and the click comes after
        // the player has left, so nothing moves and no sound plays.
        Enter(portal, box);
        Host.Press(KeyCode.UpArrow);
        Host.Frame();
        Enter(portal, p);
        Exit(portal, p);
        Click(portal);
        Assert.Equal(Vector3.zero, box.transform.position);
        Assert.False(portal.teleportSound.isPlaying);

        Enter(portal, p);
        Host.Press(KeyCode.UpArrow);
        Host.Frame();
        // With the player inside, Up sends the box, the player and the carried object to the other
        // portal's x and y with z 0, not the portal's z of 3.
        Assert.Equal(there, box.transform.position);
        Assert.Equal(there, p.transform.position);
        Assert.Equal(there, carried.transform.position);
        Assert.True(portal.teleportSound.isPlaying);

        Exit(portal, box);
        box.transform.position = Vector3.zero;
        p.transform.position = Vector3.zero;
        // After the box has left, a click with the player still inside moves only the player.
        Click(portal);
        Assert.Equal(Vector3.zero, box.transform.position);
        Assert.Equal(there, p.transform.position);
    }
}
