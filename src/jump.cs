/*
 * Drives the player's vertical motion. StartJump begins a lift, and FixedUpdate calls Lift or Fall
 * each step while the player is jumping, unpaused and alive. Lift shrinks speed step by step until
 * it drops below 0.1, and init_fall_variables then switches to a fall that adds diff each step.
 * The fall ends when the player lands at min_y_pos_jump, which resets the jump count. The animator
 * flags isLifting, isFalling and isRunning follow these phases, and GlobalScript's close_fun_used
 * freezes both phases and the animator.
 */
using UnityEngine;

/// <summary>
/// Jump physics: a decaying lift then accelerating fall, with a third jump when the Jump modifier
/// is on.
/// </summary>
public class jump : MonoBehaviour
{
    public float min_y_pos_jump;
    public Animator anim;
    public float init_speed;
    public float init_acc;

    private float speed;
    private float acc;
    private float diff;
    private float lift_time;

    private bool isJumping;
    public bool IsJumping
    {
        get
        {
            return isJumping;
        }
        set
        {
            isJumping = value;
        }
    }
    private bool going_up;

    /// <summary>
    /// Counts presses made while airborne: 0 after the first jump, 1 after the second and 2 after
    /// the third. Landing resets it to 0.
    /// </summary>
    private uint jump_state_number;
    private int jump_limit;

    GameObject MainCamera;
    GameObject savegame;
    public GameObject dust;
    Achievement achv_jump;

    public void Start()
    {
        MainCamera = GameObject.Find("Main Camera");
        savegame = GameObject.Find("SaveGameObject");

        speed = init_speed;

        diff = 0.0f;
        jump_state_number = 0;

        dust.SetActive(false);

        // The Jump modifier raises the limit to 2; CanJumpMore compares jump_state_number against it.
        jump_limit = savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Jump) == true ? 2 : 1;

        achv_jump = GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().SetIncrementalAchievement(AchievementCollection.JumpAchievement, savegame.GetComponent<SaveObj>().savegame.NumberOfJumps());
    }

    private void init_lift_variables()
    {
        lift_time = 0.0f;

        acc = init_acc;
        anim.SetBool("isFalling", false);
        going_up = true;
        
        speed = init_speed;
        anim.SetBool("isLifting", true);
    }
    private void Lift()
    {
        // lift_time keeps advancing while close_fun_used freezes the lift, so the first 0.1 s
        // phase can pass during a freeze.
        lift_time += Time.deltaTime;
        
        if (MainCamera.GetComponent<GlobalScript>().close_fun_used == true)
        {
            return;
        }

        // Speed is multiplied each step by 0.995 times init_acc during the first 0.1 s, then by
        // 0.725 times init_acc. init_acc must stay below about 1.38, or speed never falls under
        // 0.1 and the fall never starts. For example, init_acc 1 and init_speed 10 leave about
        // 9.75 after 0.1 s of 0.02 s steps, and speed drops below 0.1 some 15 steps later.
        if (lift_time < 0.1f)
        {
            acc = init_acc * 0.995f;
        }
        else
        {
            acc = init_acc * 0.725f;
        }
        speed = speed * acc;

        // The movement multiplies by acc a second time, so the player moves slightly slower than
        // speed alone would give.
        transform.Translate(Vector2.up * speed * acc * Time.deltaTime);

        if (speed < 0.1f)
        {
            init_fall_variables();
        }
    }

    private void init_fall_variables()
    {
        // When second_run is non-zero, a gentler gravity is used: 0.675 instead of 0.8 added per
        // step.
        if (MainCamera.GetComponent<MainScriptWrapper>().second_run == 0)
        {
            diff = 0.8f;
        }
        else
        {
            diff = 0.675f;
        }

        anim.SetBool("isLifting", false);
        going_up = false;
        
        // The fall starts from rest, and speed grows by diff each fixed step, for example diff 0.8
        // gives 8 units per second after 10 steps.
        speed = 0.0f;
        anim.SetBool("isFalling", true);
    }

    private void Fall()
    {
        if (MainCamera.GetComponent<GlobalScript>().close_fun_used == true)
        {
            return;
        }
        speed += diff;

        transform.Translate(Vector2.down * speed * Time.deltaTime);
        
        // A step that ends within 0.01 above the ground, or anywhere below it, counts as landing.
        // The position is then snapped exactly to min_y_pos_jump.
        if (transform.position.y <= min_y_pos_jump + 0.01f)
        {
            IsJumping = false;
            jump_state_number = 0;

            transform.position = new Vector3(transform.position.x, min_y_pos_jump, 0);

            FindObjectOfType<AudioManager>().Play("jump_end");
            
            anim.SetBool("isFalling", false);
            anim.SetBool("isLifting", false);
            anim.SetBool("isRunning", true);
            
            dust.SetActive(true);
            Invoke("StopDust", 0.29f);
        }
    }

    public void StopDust()
    {
        dust.SetActive(false);
    }

    public void StartJump()
    {
        // Presses during the first 2 s of MainScriptWrapper's gameplay_timer are ignored.
        if (MainCamera.GetComponent<MainScriptWrapper>().gameplay_timer < 2.0f)
        {
            return;
        }

        if (IsJumping == true)
        {
            jump_state_number++;
        }
        
        lift_time = 0.0f;
        acc = init_acc;
        anim.SetBool("isFalling", false);
        going_up = IsJumping = true;

        // The first and second presses start at init_speed, and the third at 1.33 times it. The
        // 1.1 factor applies only to counts above 2, which CanJumpMore reports as not allowed
        // under limits of 1 and 2.
        if (jump_state_number > 1)
        {
            speed = init_speed * (jump_state_number == 2 ?
                   1.33f : 1.1f);
        }
        else
        {
            speed = init_speed;
        }

        anim.SetBool("isLifting", true);

        FindObjectOfType<AudioManager>().Play("jump_start");

        // Counted in memory on every jump; the next SaveData stores it.
        savegame.GetComponent<SaveObj>().savegame.IncreaseNumberOfJumps();
        if (achv_jump.mask() != AchievementCollection.VanillaNULL.mask())
            GameObject.Find("AchievementHandler").GetComponent<AchievementHandler>().CheckIncrementalAchievement(ref achv_jump, ref AchievementCollection.JumpAchievement, savegame.GetComponent<SaveObj>().savegame.NumberOfJumps());
    }

    public bool CanJumpMore()
    {
        return jump_state_number < jump_limit;
    }
    
    /// <summary>
    /// Snaps the player to the ground and sets the fall state but leaves IsJumping as it was. If
    /// the player was jumping, the next Fall step finds the ground and runs the landing reset.
    /// </summary>
    public void RestartPlayerPosition()
    {
        transform.position = new Vector3(transform.position.x, min_y_pos_jump, 0);
        init_fall_variables();
    }

    public void FixedUpdate()
    {
        // The running animation shows only on the ground, while unpaused and after the 2 s start
        // delay.
        anim.SetBool("isRunning", !IsJumping &&
                                  !(MainCamera.GetComponent<GlobalScript>().is_paused) &&
                                  (MainCamera.GetComponent<GlobalScript>().gameplay_timer() > 2.0f));

        // The animator is paused while either pause_ended or close_fun_used is set, and it is
        // enabled again only when both are clear.
        if (MainCamera.GetComponent<GlobalScript>().pause_ended == true ||
            MainCamera.GetComponent<GlobalScript>().close_fun_used == true)
        {
            anim.enabled = false;
        }
        else if (MainCamera.GetComponent<GlobalScript>().close_fun_used == false)
        {
            anim.enabled = true;
        }

        if (IsJumping == true && !(MainCamera.GetComponent<GlobalScript>().is_paused) &&
            MainCamera.GetComponent<GlobalScript>().player_alive() == true)
        {
            if (going_up == true)
            {
                Lift();
            }
            else
            {
                Fall();
            }
        }
    }
}
