/*
 * Moves a character along a path of grid points and performs a tool action (water, dig or cut) on
 * a target tile, changing the status of the Fire, Ground, Tree and House objects found there.
 * PathStart stores the path and runs the MovePath coroutine. When the walk ends, a queued
 * doActionAfterMove becomes doAction, which Update turns into isDoingAction before starting the
 * DoAction coroutine. DoAction faces the target, waits for the animator to reach an
 * "action"-tagged state, plays the tool's sound, waits out the clip and then applies the effect.
 * IsActionAllowed and IsActionAllowedUnderChar let callers check the tool rules before ordering an
 * action.
 */
using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour {
    /// <summary>
    /// Current movement path in world positions; it stays null until PathStart is first called.
    /// </summary>
    public Vector2[] path1;
    /// <summary>
    /// World position the next action applies to; (-10,-10) marks "no target" and is restored after
    /// every action.
    /// </summary>
    public Vector2 actionTarget;
    /// <summary>
    /// Set by callers to run an action once the current walk ends; MovePath copies it into doAction
    /// and then clears it.
    /// </summary>
    public bool doActionAfterMove = false;
    /// <summary>
    /// One-shot request that Update consumes on its next frame to begin an action.
    /// </summary>
    public bool doAction = false;
    public bool isDoingAction = false;
    public bool isMoving = false;

    /// <summary>
    /// Keeps DoAction from starting twice for one request; it is cleared only when Update consumes
    /// doAction.
    /// </summary>
    private bool actionStarted = false;

    private int pathSpeed;
    private bool walkanimation = false;
    private Sprite charSprite;
    public Animator charAnimator;

    private string tool = "Water";
    private string directionStr = "down";

    /// <summary>
    /// Last point of the current path, or (100,100) when no path has been set yet.
    /// </summary>
    public Vector2 EndPosition
    {
        get
        {
            if (path1 == null)
            {
                return new Vector2(100, 100);
            }

            return path1[path1.Length - 1];

        }
    }

    // Use this for initialization
    void Start ()
    {
        actionTarget = new Vector2(-10, -10);
        charAnimator = (Animator)GetComponent(typeof(Animator));

        charAnimator.SetInteger("Tool", 1);
        // Set to true so that Update does not start DoAction until a request arrives.
        actionStarted = true;
        // Starts facing down, with 270 degrees on the same scale that GetAngle produces.
        charAnimator.SetInteger("Direction", 270);
    }

    /// <summary>
    /// Sends the raw index to the animator, and maps 0, 1 and 2 to Dig, Water and Cut for the sound
    /// and effect logic; any other index leaves the tool name unchanged.
    /// </summary>
    public void setTool(int toolIndex)
    {
        charAnimator.SetInteger("Tool", toolIndex);
        if(toolIndex == 0)
        {
            tool = "Dig";
        }
        else if (toolIndex == 1)
        {
            tool = "Water";
        }
        else if (toolIndex == 2)
        {
            tool = "Cut";
        }
    }

	// Update is called once per frame
	void Update ()
    {

        charAnimator.SetBool("Moving", isMoving);
        // Lower objects draw in front; for example, y = -0.5 gives order 50 and y = 0.5 gives -50.
        GetComponent<Renderer>().sortingOrder = (int)(-transform.position.y * 100);

        string currentAnim = string.Empty;

        // A pending request is consumed here, and actionStarted is cleared so the check below
        // starts DoAction in this same frame.
        if (doAction)
        {
            doAction = false;
            actionStarted = false;
            isDoingAction = true;
        }
        else
        {
            if (IsMoving())
            {
                string direction = GetDirection();

                currentAnim = "spr_" + tool;
                if (pathSpeed == DefaultConstants.char_run_speed)
                {
                    currentAnim += "Run_";
                }
                else
                {
                    currentAnim += "Walk_";
                }
                currentAnim += directionStr;
            }
        }

        if (isDoingAction && !actionStarted)
        {
            actionStarted = true;
            StartCoroutine(DoAction());
        }

        // Read from the animator every frame, so isDoingAction is true only while the base layer
        // plays an "action"-tagged state.
        isDoingAction = charAnimator.GetCurrentAnimatorStateInfo(0).IsTag("action");
    }

    public IEnumerator DoAction()
    {
        // When the target is the character's own tile, this vector is near zero; the facing is
        // then kept and underChar is set instead.
        Vector2 direction = actionTarget - (Vector2)transform.position;

        if (direction.magnitude > 0.01f)
        {
            charAnimator.SetInteger("Direction", GetAngle(direction));
            charAnimator.SetBool("underChar", false);
        }
        else
        {
            charAnimator.SetBool("underChar", true);
        }

        charAnimator.SetBool("DoAction", true);

        // Polls at the end of each frame until the animator has entered the action state, so the
        // clip length read below belongs to that state.
        while (!charAnimator.GetCurrentAnimatorStateInfo(0).IsTag("action"))
        {
            yield return new WaitForEndOfFrame();
        }

        //PLAY SOUND
        if (tool == "Water")
        {
            Singleton<SoundsManager>.Instance.PlaySound(SoundType.Spray);
        }
        else if (tool == "Dig")
        {
            Singleton<SoundsManager>.Instance.PlaySound(SoundType.Shovel);
        }
        else if (tool == "Cut")
        {
            Singleton<SoundsManager>.Instance.PlaySound(SoundType.Axe);
        }


        // Applies the effect only after waiting the length of the action state.
        yield return new WaitForSeconds(charAnimator.GetCurrentAnimatorStateInfo(0).length);

        charAnimator.SetBool("DoAction", false);

        // Looks up each kind of object at the target within 0.001 units; a null result means that
        // kind is not on the tile.
        GameObject fire = Utilities.InstancePosition(actionTarget, "Fire", 0.001f);
        GameObject ground = Utilities.InstancePosition(actionTarget, "Ground", 0.001f);
        GameObject tree = Utilities.InstancePosition(actionTarget, "Tree", 0.001f);
        GameObject house = Utilities.InstancePosition(actionTarget, "House", 0.001f);
        GameObject character = Utilities.InstancePosition(actionTarget, "Char", 0.001f);

        // Water removes fire, marks ground and trees burnt, and moves a house one stage: normal
        // becomes burnt1, and burnt1 becomes burnt2.
        if (tool == "Water")
        {
            if (fire != null)
            {
                Destroy(fire);
            }
            if (ground != null)
            {
                Ground groundScript = (Ground)ground.GetComponent(typeof(Ground));
                groundScript.status = "burnt";
            }
            if (tree != null)
            {
                Tree treeScript = (Tree)tree.GetComponent(typeof(Tree));
                treeScript.status = "burnt";
            }
            if (house != null)
            {
                House houseScript = (House)house.GetComponent(typeof(House));
                if (houseScript.status == "normal")
                {
                    houseScript.status = "burnt1";
                }
                else if (houseScript.status == "burnt1")
                {
                    houseScript.status = "burnt2";
                }
            }
        }
        else if (tool == "Dig")
        {
            // Digging removes fire and turns normal or burnt ground, burnt or cut trees, and
            // burnt2 houses into holes.
            if (fire != null)
            {
                Destroy(fire);
            }
            if (ground != null)
            {
                Ground groundScript = (Ground)ground.GetComponent(typeof(Ground));
                if (groundScript.status == "normal" || groundScript.status == "burnt")
                {
                    groundScript.status = "hole";
                }
            }
            if (tree != null)
            {
                Tree treeScript = (Tree)tree.GetComponent(typeof(Tree));
                if (treeScript.status == "burnt" || treeScript.status == "cut")
                {
                    treeScript.status = "hole";
                }
            }
            if (house != null)
            {
                House houseScript = (House)house.GetComponent(typeof(House));
                if (houseScript.status == "burnt2")
                {
                    houseScript.status = "hole";
                }
            }
        }
        else if (tool == "Cut")
        {
            // Cutting only changes a normal tree on a tile without fire, turning it to cut.
            if (tree != null && fire == null)
            {
                Tree treeScript = (Tree)tree.GetComponent(typeof(Tree));
                if (treeScript.status == "normal")
                {
                    treeScript.status = "cut";
                }
            }
        }

        // Resets the target to the no-target marker, which IsMovePathPoint also compares against.
        actionTarget = new Vector2(-10, -10);

        isDoingAction = false;
        charAnimator.SetTrigger("Idle");
    }

    public bool IsMoving()
    {
        return isMoving;
    }

    public bool IsDoingAction()
    {
        // An action queued for the end of a walk counts as in progress, so the character reads as
        // busy while walking to it.
        return doActionAfterMove || isDoingAction;
    }

    public bool IsNeighbor(Vector2 target)
    {
        Vector2 position = transform.position;
        // Six neighbours of the staggered grid: the tiles directly below and above at 2*snap_y,
        // and four diagonals offset by snap_x and snap_y. From (0,0), the upper right neighbour is
        // about (0.1332, 0.0758), and the target must lie within 0.01 of one of them.
        Vector2[] neighbors = new Vector2[6] { new Vector2(position.x, position.y - 2 * DefaultConstants.snap_y), new Vector2(position.x + DefaultConstants.snap_x, position.y - DefaultConstants.snap_y), new Vector2(position.x + DefaultConstants.snap_x, position.y + DefaultConstants.snap_y), new Vector2(position.x, position.y + 2 * DefaultConstants.snap_y), new Vector2(position.x - DefaultConstants.snap_x, position.y + DefaultConstants.snap_y), new Vector2(position.x - DefaultConstants.snap_x, position.y - DefaultConstants.snap_y) };

        foreach (var neighbor in neighbors)
        {
            if (Vector2.Distance(neighbor, target) < 0.01)
            {
                return true;
            }
        }

        return false;
    }

    string GetDirection()
    {
        return string.Empty;
    }

    /// <summary>
    /// True only while moving, when position lies within 0.1 of any path point or of actionTarget.
    /// </summary>
    public bool IsMovePathPoint(Vector2 position)
    {
        if (path1 == null || !isMoving)
        {
            return false;
        }

        for(int i=0; i<path1.Length; i++)
        {
            if(Vector2.Distance(position, path1[i]) < 0.1f)
            {
                return true;
            }
        }

        if (Vector2.Distance(position, actionTarget) < 0.1f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks whether the tile at target holds something the current tool can act on; a tile with
    /// any other tool name falls through to false.
    /// </summary>
    public bool IsActionAllowed(Vector2 target)
    {
        GameObject fire = Utilities.InstancePosition(target, "Fire", 0.001f);
        GameObject ground = Utilities.InstancePosition(target, "Ground", 0.001f);
        GameObject tree = Utilities.InstancePosition(target, "Tree", 0.001f);
        GameObject house = Utilities.InstancePosition(target, "House", 0.001f);
        GameObject character = Utilities.InstancePosition(target, "Char", 0.001f);

        // A tile with a character on it never allows an action, whatever the tool.
        if (character != null)
            return false;

        if (tool == "Water")
        {
            // Water is allowed on a burnt1 house or on any fire.
            if (house != null)
            {
                House houseScript = (House)house.GetComponent(typeof(House));
                if (houseScript.status == "burnt1")
                {
                    return true;
                }
            }
            if (fire != null)
            {
                return true;
            }
        }
        else if (tool == "Dig")
        {
            // Fire blocks digging. Otherwise digging is allowed on normal or burnt ground, cut or
            // burnt trees, and burnt2 houses.
            if (fire != null)
            {
                return false;
            }
            if (ground != null)
            {
                Ground groundScript = (Ground)ground.GetComponent(typeof(Ground));
                if (groundScript.status == "normal" || groundScript.status == "burnt")
                {
                    return true;
                }
            }
            if (tree != null)
            {
                Tree treeScript = (Tree)tree.GetComponent(typeof(Tree));
                if (treeScript.status == "cut" || treeScript.status == "burnt")
                {
                    return true;
                }
            }
            if (house != null)
            {
                House houseScript = (House)house.GetComponent(typeof(House));
                if (houseScript.status == "burnt2")
                {
                    return true;
                }
            }
        }
        else if (tool == "Cut")
        {
            // Cutting needs a normal tree and no fire on the tile.
            if (fire != null)
            {
                return false;
            }
            else if (tree != null)
            {
                Tree treeScript = (Tree)tree.GetComponent(typeof(Tree));
                if (treeScript.status == "normal")
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only digging is possible on the character's own tile, and a character must be found there.
    /// The first object found, in the order ground, tree, house, decides the result: true unless it
    /// is already a hole. Any other tool, or a tile with none of these objects, gives false.
    /// </summary>
    public bool IsActionAllowedUnderChar(Vector2 targetUnderChar)
    {
        GameObject character = Utilities.InstancePosition(targetUnderChar, "Char", 0.001f);

        //if no character on tile
        if (character == null)
            return false;

        if (tool == "Dig")
        {
            GameObject ground = Utilities.InstancePosition(targetUnderChar, "Ground", 0.001f);
            GameObject tree = Utilities.InstancePosition(targetUnderChar, "Tree", 0.001f);
            GameObject house = Utilities.InstancePosition(targetUnderChar, "House", 0.001f);

            if(ground != null)
            {
                Ground groundScript = (Ground)ground.GetComponent(typeof(Ground));
                return groundScript.status != "hole";
            }
            else if( tree != null)
            {
                Tree treeScript = (Tree)tree.GetComponent(typeof(Tree));
                return treeScript.status != "hole";
            }
            else if( house != null)
            {
                House houseScript = (House)house.GetComponent(typeof(House));
                return houseScript.status != "hole";
            }
        }

        return false;
    }

    bool IsCharTarget(Vector2 target)
    {
        GameObject character = Utilities.InstancePosition(target, "Char", 0.001f);

        return (character != null);
    }

    public void PathStart(Vector2[] path, float speed)
    {
        path1 = path;
        pathSpeed = 22;
        isMoving = true;
        // isMoving stays true until MovePath finishes.
        StartCoroutine(MovePath());
    }

    public IEnumerator MovePath()
    {
        bool interrupted = false;
        // Paths with more than two points play the running animation.
        charAnimator.SetBool("Running", path1.Length > 2);
        // i advances only once point i is reached, so each point takes several frames.
        for (int i = 0; i < path1.Length; )
        {
            // Each point is checked again before moving toward it, so a tile that becomes blocked
            // mid-walk stops the walk and cancels the queued action.
            if (!Path.IsAllowedPathPoint(path1[i]))
            {
                TouchListener.Instance.showNoSelect = true;
                interrupted = true;

                //Snap to last position; on the first point the character stays where it is
                if (i > 0)
                {
                    transform.position = path1[i - 1];
                }

                doActionAfterMove = false;
                break;
            }

            Vector2 direction = (path1[i] - (Vector2)transform.position).normalized;
            // At 0.5 units per second and 60 frames per second, a step is about 0.0083 units, so a
            // diagonal tile of about 0.153 units takes roughly 18 frames.
            float speed = 0.5f;
            float step = speed * Time.deltaTime; // calculate distance to move
            transform.position = Vector2.MoveTowards((Vector2)transform.position, path1[i], step);

            int angle = GetAngle(direction);

            // A point already reached gives a zero direction, whose angle is 0; skipping 0 for
            // single-point paths keeps the previous facing.
            if (path1.Length == 1)
            {
                if (angle != 0)
                {
                    charAnimator.SetInteger("Direction", angle);
                }
            }
            else
            {
                charAnimator.SetInteger("Direction", angle);
            }

            yield return new WaitForEndOfFrame();

            // MoveTowards never overshoots, so the final step lands on the point and meets the
            // 0.005 threshold.
            if (Vector2.Distance(transform.position, path1[i]) < 0.005)
            {
                i++;
            }
        }

        // Snaps to the final point only after a full walk; an interrupted walk keeps the position
        // set above.
        if (path1.Length > 0 && !interrupted)   //Snap to last position
        {
            transform.position = path1[path1.Length - 1];
        }

        isMoving = false;
        isDoingAction = false;
        // Passes the queued action to Update, which starts it on the next frame.
        doAction = doActionAfterMove;
        doActionAfterMove = false;
    }

    string GetDirection(Vector2 direction)
    {
        return string.Empty;
    }

    /// <summary>
    /// Converts a direction to degrees counterclockwise from +x in [0,360), then rounds to the
    /// nearest multiple of 30. For example, (0.133, 0.076) gives about 29.7 degrees and becomes 30,
    /// while (0,-1) gives 270. Angles just under 360, such as 355, round to 360, not 0.
    /// </summary>
    int GetAngle(Vector2 direction)
    {
        // Find the angle in degrees.
        float angle_degrees = Mathf.Atan2(direction.y, direction.x)
            * (180 / Mathf.PI);

        // Make sure the angle has a value between 0 and 360.
        if (angle_degrees < 0) angle_degrees += 360;

        return Mathf.RoundToInt((angle_degrees / 30)) * 30;
    }
}
