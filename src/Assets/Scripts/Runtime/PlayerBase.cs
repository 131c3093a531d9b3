/*
 * Drives one of two player characters, red or blue, through a Rigidbody2D and an Animator, and
 * reacts to the scene through Unity's physics callbacks. Input code calls Jump, Move, MoveOnce and
 * the reset methods. The collision handlers keep isGround, canMoveLeft, canMoveRight and LastPOS
 * up to date, and those flags gate jumping and movement. The trigger handlers handle death,
 * collectibles, the two-player victory and switch props, passing results on to GameUI. faceRight
 * is set by Move and read by the collision code, so the blocked side and the LastPOS offset follow
 * the last move.
 */
using UnityEngine;

public class PlayerBase : MonoBehaviour
{
    /// <summary>
    /// Found in Awake. Trigger handlers use it for reviving, counting tasks and victory, and they
    /// reach the other player through its playerRed and playerBlue fields.
    /// </summary>
    GameUI gameUI;
    [SerializeField]
    public PlayerType playerType;
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public Rigidbody2D rigidbody2;
    [HideInInspector]
    public int faceRight;
    /// <summary>
    /// Set only by death triggers and cleared in Start. It stops repeated deaths, DioGreen pickups
    /// and LastPOS updates.
    /// </summary>
    public bool isDie;
    /// <summary>
    /// Set by ground contacts and transport triggers and cleared only by Jump, which allows one
    /// jump per landing.
    /// </summary>
    public bool isGround;
    [HideInInspector]
    public bool isVic;
    void Awake()
    {
        // Looked up in Awake so that it is ready before Start and before any trigger fires.
        gameUI = FindObjectOfType<GameUI>();
    }
    void Start()
    {
        animator = GetComponent<Animator>();
        rigidbody2 = GetComponent<Rigidbody2D>();
        // Animation state names use a RED or BLUE prefix that matches playerType.
        if (playerType.Equals(PlayerType.RED))
        {
            animator.Play("REDIDLE");
        }
        else
        {
            animator.Play("BLUEIDLE");
        }
        canMoveRight = true;
        canMoveLeft = true;
        isDie = false;
    }
    /// <summary>
    /// Vector2.up * 5 is (0, 5), so a jump also cancels horizontal speed.
    /// </summary>
    public void Jump()
    {
        if (isGround)
        {
            isGround = false;
            rigidbody2.velocity = Vector2.up * 5f;
        }
    }
    /// <summary>
    /// Cleared by two-point side contacts in the collision handlers. Every collision exit sets them
    /// back to true.
    /// </summary>
    public bool canMoveRight = true;
    public bool canMoveLeft = true;
    /// <summary>
    /// Sets horizontal speed to 3 and keeps vertical speed, so falls and jumps carry on. If that
    /// side is blocked, neither velocity nor faceRight changes.
    /// </summary>
    public void Move(bool right)
    {
        if (right)
        {
            if (canMoveRight)
            {
                faceRight = 1;
                rigidbody2.velocity = new Vector2(Vector2.right.x * 3f, rigidbody2.velocity.y);
            }
        }
        else
        {
            if (canMoveLeft)
            {
                faceRight = -1;
                rigidbody2.velocity = new Vector2(Vector2.left.x * 3f, rigidbody2.velocity.y);
            }
        }
    }
    /// <summary>
    /// Multiplies each child's x scale by -1 when facing left. A second left call flips it back,
    /// for example 1 to -1 to 1, so ResetLocalScale is needed between calls.
    /// </summary>
    public void MoveOnce(bool right)
    {
        if (playerType.Equals(PlayerType.RED))
        {
            animator.Play("REDRUN");
        }
        else
        {
            animator.Play("BLUERUN");
        }

        int faceDirection = right ? 1 : -1;
        for (int i = 0; i < transform.childCount; i++) 
        {
            var orignalScale = transform.GetChild(i).localScale;
            transform.GetChild(i).localScale = new Vector2(orignalScale.x * faceDirection, orignalScale.y);
        }
    }
    /// <summary>
    /// Makes every child's x and y scale positive, which undoes any flip made by MoveOnce.
    /// </summary>
    public void ResetLocalScale()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var orignalScale = transform.GetChild(i).localScale;
            transform.GetChild(i).localScale = new Vector2(Mathf.Abs(orignalScale.x), Mathf.Abs(orignalScale.y));
        }
    }
    /// <summary>
    /// Stops the body before switching to idle. If idle is already playing it returns early, so the
    /// scale reset runs only when idle starts.
    /// </summary>
    public void ResetToIDLE()
    {
        rigidbody2.velocity = Vector2.zero;
        if (playerType.Equals(PlayerType.BLUE))
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("BLUEIDLE"))
            {
                animator.Play("BLUEIDLE");
            }
            else
            {
                return;
            }
        }
        else
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("REDIDLE"))
            {
                animator.Play("REDIDLE");
            }
            else
            {
                return;
            }
        }
        ResetLocalScale();
    }
    /// <summary>
    /// Works like ResetToIDLE but keeps the current velocity.
    /// </summary>
    public void ResetAnimate()
    {
        if (playerType.Equals(PlayerType.BLUE))
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("BLUEIDLE"))
            {
                animator.Play("BLUEIDLE");
            }
            else
            {
                return;
            }
        }
        else
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("REDIDLE"))
            {
                animator.Play("REDIDLE");
            }
            else
            {
                return;
            }
        }
        ResetLocalScale();

    }
    /// <summary>
    /// Last ground point under the player, moved 0.01 against the facing direction and 0.01 up. For
    /// example, a contact at x 4.00 while facing right gives 3.99.
    /// </summary>
    public Vector2 LastPOS;
    void OnCollisionEnter2D(Collision2D collision)
    {
        // A single contact below the player's pivot counts as standing on ground.
        if (collision.contacts.Length == 1)
        {
            if (collision.contacts[0].point.y < transform.position.y)
            {
                isGround = true;
                if (!isDie)
                {
                    // Objects whose tag contains Player do not update LastPOS, so standing on the
                    // other player is never recorded.
                    if (!collision.gameObject.tag.Contains("Player"))
                    {
                        LastPOS = new Vector2(collision.contacts[0].point.x - faceRight * 0.01f, transform.position.y + 0.01f);
                    }
                }
            }
        }
        else if (collision.contacts.Length == 2)
        {
            // Box contacts return here, before the side-blocking and ground checks. Their ladder
            // parenting is skipped as well.
            if (collision.gameObject.tag.Equals("Box"))
            {
                return;
            }
            // Two contacts whose x values differ by less than 0.01, for example 2.003 and 2.008,
            // form a vertical face, so the side being faced is blocked.
            if (Mathf.Abs(collision.contacts[0].point.x - collision.contacts[1].point.x) < 0.01f)
            {
                if (faceRight.Equals(1))
                {
                    canMoveRight = false;
                }
                if (faceRight.Equals(-1))
                {
                    canMoveLeft = false;
                }
            }

            if (collision.contacts[0].point.y < transform.position.y)
            {
                isGround = true;
            }
        }
        // Riding a Ladder makes the player its child so the player moves with it. On exit the
        // parent becomes the ladder's grandparent.
        if (collision.gameObject.tag.Equals("Ladder"))
        {
            transform.SetParent(collision.transform);
        }
    }
    /// <summary>
    /// Repeats the enter checks on every physics step while contact lasts. It has no two-contact
    /// ground check and no ladder parenting.
    /// </summary>
    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.contacts.Length == 1)
        {
            if (collision.contacts[0].point.y < transform.position.y)
            {
                isGround = true;
                if (!isDie && !collision.gameObject.tag.Contains("Player"))
                {
                    LastPOS = new Vector2(collision.contacts[0].point.x - faceRight * 0.01f, transform.position.y + 0.01f);
                }
            }
        }
        else if (collision.contacts.Length == 2)
        {
            if (collision.gameObject.tag.Equals("Box"))
            {
                return;
            }
            if (Mathf.Abs(collision.contacts[0].point.x - collision.contacts[1].point.x) < 0.01f)
            {
                if (faceRight.Equals(1))
                {
                    canMoveRight = false;
                }
                if (faceRight.Equals(-1))
                {
                    canMoveLeft = false;
                }
            }
        }

        // Calls the parent's PropsOpen3 with true on every step the player stays on it.
        if (collision.gameObject.tag.Equals("TRANSPORT_OPEN3"))
        {
            collision.transform.parent.GetComponent<PropsOpen3>().OnEventCallBack(true);
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        // Any collision ending unblocks both sides, even while a wall is still touching. The stay
        // handler blocks the side again on the next step.
        canMoveLeft = true;
        canMoveRight = true;
        if (collision.gameObject.tag.Equals("Ladder"))
        {
            transform.SetParent(collision.transform.parent.parent);
        }
        if (collision.gameObject.tag.Equals("TRANSPORT_OPEN3"))
        {
            var propsOpen3 = collision.transform.parent.GetComponent<PropsOpen3>();
            // When the switch counts down, leaving it starts the countdown of the linked prop that
            // matches openType. With no link set, it uses the first prop of that type found in the
            // scene.
            if (propsOpen3.isCountDown)
            {
                if (propsOpen3.openType.Equals(PropOpenBase.PropsOpenType.AIR_FUN))
                {
                    if (propsOpen3.propsAirFan != null)
                    {
                        propsOpen3.propsAirFan.StartCountTime();
                    }
                    else
                    {
                        FindObjectOfType<PropsAirFan>().StartCountTime();
                    }

                }
                else if (propsOpen3.openType.Equals(PropOpenBase.PropsOpenType.LADDER))
                {
                    if (propsOpen3.propsLadder != null)
                    {
                        propsOpen3.propsLadder.StartCountTime();
                    }
                    else
                    {
                        FindObjectOfType<PropsLadder>().StartCountTime();
                    }
                 }
                else if (propsOpen3.openType.Equals(PropOpenBase.PropsOpenType.TRANS_PORT))
                {
                    if (propsOpen3.propsTransport != null)
                    {
                        propsOpen3.propsTransport.StartCountTime();
                    }
                    else
                    {
                        FindObjectOfType<PropsTransport>().StartCountTime();
                    }
                }
            }
        }
    }
    /// <summary>
    /// The checks below do not exclude one another, so one trigger can match several branches.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Marks the player dead, plays the lose sound and opens the revive flow.
        if (collision.tag.Equals("Death") && !isDie)
        {
            isDie = true;
            SoundManager.Instance.overridePlayOneShot(SoundType.LOSE);
            gameUI.OnRevive();
        }
        if (collision.tag.Equals("DioGreen") && !isDie)
        {
            collision.gameObject.SetActive(false);
            gameUI.UpdateCurTasks();
        }
        // Each player dies on the hazard of the other color: red on DeathBlue and blue on
        // DeathRed.
        if (playerType.Equals(PlayerType.RED))
        {
            if (collision.tag.Equals("DeathBlue") && !isDie)
            {
                isDie = true;
                SoundManager.Instance.overridePlayOneShot(SoundType.LOSE);
                gameUI.OnRevive();
            }
        }
        else
        {
            if (collision.tag.Equals("DeathRed") && !isDie)
            {
                isDie = true;
                SoundManager.Instance.overridePlayOneShot(SoundType.LOSE);
                gameUI.OnRevive();
            }
        }
        // Pickups of the player's own color ignore isDie. The door animation plays only when
        // IsCurTaskOver returns true, with 1 for red and 2 for blue.
        if (playerType.Equals(PlayerType.RED))
        {
            if (collision.tag.Equals("DioRed"))
            {
                collision.gameObject.SetActive(false);
                gameUI.UpdateCurTasks();
            }
            if (collision.tag.Equals("VicRed"))
            {
                if (gameUI.IsCurTaskOver(1))
                {
                    GameObject.FindGameObjectWithTag("VicRed").GetComponent<Animator>().Play("VicRed");
                }
            }
        }
        else
        {
            if (collision.tag.Equals("DioBlue"))
            {
                collision.gameObject.SetActive(false);
                gameUI.UpdateCurTasks();
            }
            if (collision.tag.Equals("VicBlue"))
            {
                if (gameUI.IsCurTaskOver(2))
                {
                    GameObject.FindGameObjectWithTag("VicBlue").GetComponent<Animator>().Play("VicBlue");
                }
            }
        }
        // While the revive panel is active the red player returns here, which also skips the prop
        // triggers below. The blue player does not return.
        if (playerType.Equals(PlayerType.RED))
        {
            if (gameUI.Revive.activeInHierarchy)
            {
                return;
            }
            if (collision.tag.Equals("VicRed"))
            {
                if (gameUI.IsCurTaskOver(1))
                {
                    isVic = true;
                }
                // Whichever player completes the condition last triggers the win. It hides both
                // players and calls OnVic through DelayMethod with 1.
                if (gameUI.playerBlue.isVic && gameUI.playerRed.isVic && gameUI.IsCurTaskOver(3))
                {
                    SoundManager.Instance.overridePlayOneShot(SoundType.VIC);
                    GameObject.FindGameObjectWithTag("VicBlueRun").GetComponent<Animator>().Play("VicRunBlue");
                    GameObject.FindGameObjectWithTag("VicRedRun").GetComponent<Animator>().Play("VicRunRed");
                    gameUI.playerBlue.gameObject.SetActive(false);
                    gameUI.playerRed.gameObject.SetActive(false);
                    gameUI.DelayMethod(gameUI.OnVic,1);
                }
            }
        }
        else
        {
            if (collision.tag.Equals("VicBlue"))
            {
                if (gameUI.IsCurTaskOver(2))
                {
                    isVic = true;
                }
                if (gameUI.playerBlue.isVic && gameUI.playerRed.isVic && gameUI.IsCurTaskOver(3))
                {
                    SoundManager.Instance.overridePlayOneShot(SoundType.VIC);
                    GameObject.FindGameObjectWithTag("VicBlueRun").GetComponent<Animator>().Play("VicRunBlue");
                    GameObject.FindGameObjectWithTag("VicRedRun").GetComponent<Animator>().Play("VicRunRed");
                    gameUI.playerBlue.gameObject.SetActive(false);
                    gameUI.playerRed.gameObject.SetActive(false);
                    gameUI.DelayMethod(gameUI.OnVic,1);
                }
            }
        }

        // Gives upward speed equal to the prop's GiveVec, counts as grounded and places the player
        // where OnTransport says.
        if (collision.tag.Equals(PropsType.TRANSPORT.ToString()))
        {
            var props = collision.transform.parent.GetComponent<PropsTransport>();
            rigidbody2.velocity = Vector2.up * props.GiveVec;
            isGround = true;
            transform.position = props.OnTransport(collision.gameObject);
        }
        if (collision.tag.Equals("TRANSPORT_OPEN1"))
        {
            var props = collision.transform.parent.GetComponent<PropsOpen1>();
            // curCount counts the players inside, and only the first entry fires true. For
            // example, counts go 0 to 1 (fires) and then 1 to 2 (no call).
            if (props.curCount == 0)
            {
                props.OnEventCallBack(true);
            }
            props.curCount++;
        }
        if (collision.tag.Equals("TRANSPORT_OPEN2"))
        {
            var propsOpen2 = collision.transform.parent.GetComponent<PropsOpen2>();
            // Passes the prop's own show field back to its callback.
            propsOpen2.OnEventCallBack(propsOpen2.show);
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag.Equals(PropsType.AIR_FUN.ToString()))
        {
            // Adds a force of 15 upward on every physics step spent inside.
            rigidbody2.AddForce(Vector2.up * 15f);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        // Skips exit handling while the player is inactive, for example after victory hides both
        // players, so isVic and the doors keep their state.
        if (!this.gameObject.activeInHierarchy) return;
        if (playerType.Equals(PlayerType.RED))
        {
            // Leaving its own zone clears isVic, and the door plays its second animation if that
            // task is done.
            if (collision.tag.Equals("VicRed"))
            {
                isVic = false;
                if (gameUI.IsCurTaskOver(1))
                {
                    GameObject.FindGameObjectWithTag("VicRed").GetComponent<Animator>().Play("VicRed2");
                }
            }
        }
        else
        {
            if (collision.tag.Equals("VicBlue"))
            {
                isVic = false;
                if (gameUI.IsCurTaskOver(2))
                {
                    GameObject.FindGameObjectWithTag("VicBlue").GetComponent<Animator>().Play("VicBlue2");
                }
            }
        }
        if (collision.tag.Equals("TRANSPORT_OPEN1"))
        {
            var props = collision.transform.parent.GetComponent<PropsOpen1>();
            // Fires false only when the last player leaves. With two inside, exits go 2 to 1 (no
            // call) and then 1 to 0 (fires).
            if (props.curCount == 1)
            {
                props.OnEventCallBack(false);
            }
            props.curCount--;
        }
    }
}
