/*
 * Drives the player. A tap while Idle plays the jump animation and sets an upward velocity, and a
 * per-frame impulse pulls the body down. state is the shared flag other scripts read and write:
 * Static before a run, Idle when standing, Jump in the air and Die after a side hit. Init resets
 * the player, bricks and camera; Die frees rotation and pushes the body sideways; Revive puts the
 * player back at the death height. PrefectState runs on each landing, compares the last two bricks
 * to count consecutive perfect landings, and plays the matching sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public static PlayerControl Instance;

    [Header("初始位置")]
    public Vector3 playPos;
    [Header("跳跃速度")]
    public float upSpeed = 10;
    [Header("向下的力")]
    public float downForce = 10;
    [Header("击飞的力")]
    public float flyForce = 10;
    [Header("状态")]
    public PlayerState state;
    /// <summary>
    /// Set after a brick landing and on death, and cleared by Init and Revive; while it is set,
    /// LoadCollision no longer switches the state to Idle.
    /// </summary>
    public bool isStartJumpBrick;

    public GameObject playerBody;

    private Rigidbody _rig;
    /// <summary>
    /// Position at the moment of death; Revive uses its height.
    /// </summary>
    private Vector3 currentPos;


    /// <summary>
    /// Consecutive perfect landings; any imperfect landing resets it to 0.
    /// </summary>
    private int perfectNumber = 0;

    /// <summary>
    /// The two most recently landed bricks, newest at index 0; the list is created in Init, so
    /// PrefectState needs Init to have run first.
    /// </summary>
    private List<Transform> perfectTrans;

    private Animator playAnimator;

    private PlayerModeSystem _playerModeSystem;

    void Awake()
    {
        Instance = this;
        _rig = GetComponent<Rigidbody>();
        playAnimator = playerBody.GetComponent<Animator>();
        _playerModeSystem = GetComponent<PlayerModeSystem>();

    }

    void Start()
    {

    }

    void Update()
    {
        // Extra downward push on top of gravity, scaled by the frame time so the fall speed does
        // not depend on frame rate.
        _rig.AddForce(Vector3.down * downForce * Time.deltaTime, ForceMode.Impulse);
        if (Input.GetMouseButtonDown(0) && state == PlayerState.Idle)
        {
            SoundControl.Instance.PlaySound(SoundType.Jump, 1, 1);
            playAnimator.Play(0);
            // Replaces the whole velocity, clearing any sideways motion, so each jump starts at
            // the same upward speed.
            _rig.velocity = Vector3.up * upSpeed;
            // Jump blocks further taps until a landing sets the state back to Idle.
            state = PlayerState.Jump;
            
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        state = PlayerState.Static;
        isStartJumpBrick = false;
        _rig.constraints = RigidbodyConstraints.FreezeRotation;
        transform.localPosition = playPos;
        transform.localEulerAngles = Vector3.zero;

        perfectTrans = new List<Transform>();

        // Clears the bricks, resets the count and the skybox, then resets the camera.
        CentralPosition.Instance.Init();
        CameraControl.Instance.Init();

        // SetSkinComponent calls back into ReSetSkinInit, which replaces playerBody and
        // playAnimator with the new model.
        _playerModeSystem.SetSkinComponent(SkinMgr.Instance.CurSkinIndex);   
        
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public void Die(BrickType type)
    {
        state = PlayerState.Die;
        SoundControl.Instance.PlaySound(SoundType.Die, 1, 1);
        SoundControl.Instance.PlaySound(SoundType.FlyOut, 1, 1);
        // Keeps LoadCollision from setting Idle again while the body flies off.
        isStartJumpBrick = true;
        CameraControl.Instance.StateForCamera();

        // Lifting the rotation freeze lets the knock-back make the body tumble.
        _rig.constraints = RigidbodyConstraints.None;

        currentPos = transform.position;
        // A Left brick pushes toward +x and a Right brick toward -x, both in the player's own
        // axes.
        var flyDir = type == BrickType.Left ? Vector3.right : Vector3.left;
        _rig.AddRelativeForce(flyDir.normalized * flyForce, ForceMode.Force);
    }

    public void Revive()
    {
        // Removes the unlanded bricks and lowers currentNum before the player is placed back.
        CentralPosition.Instance.Revive(); //复活清除砖块

        _rig.velocity = Vector3.zero;
        // Puts the player back on the vertical axis at the height where it died.
        transform.position = new Vector3(0, currentPos.y, 0);
        transform.localEulerAngles = Vector3.zero;
        CameraControl.Instance.Revive();

        state = PlayerState.Idle;
        isStartJumpBrick = false;
        _rig.constraints = RigidbodyConstraints.FreezeRotation;
    }

    /// <summary>
    /// 计算完美连击
    /// </summary>
    /// <returns></returns>
    public int PrefectState(Transform trans)
    {
        // A landing ends the jump, so the next tap can jump again.
        state = PlayerState.Idle;
        isStartJumpBrick = true;
        bool isPerfect = false;

        // The first two landings fill the list by inserting at the front. After that, the previous
        // brick shifts to index 1 and the new one takes index 0.
        if (perfectTrans.Count < 2)
        {
            perfectTrans.Insert(0, trans);
        }
        else
        {
            perfectTrans[1] = perfectTrans[0];
            perfectTrans[0] = trans;
        }
        
        if(perfectTrans.Count > 1)
        {

            // A landing counts as perfect when the two bricks are one step apart (0.8 ± 0.05 in
            // height) and their quaternion y values differ by under 0.005, meaning both stopped at
            // nearly the same angle. Two adjacent bricks that both swung fully back to zero
            // qualify; a gap of 1.6 resets the streak.
            if (Mathf.Abs(Mathf.Abs(perfectTrans[0].position.y - perfectTrans[1].position.y) - 0.8f) < 0.05f)
            {
                if (Mathf.Abs(perfectTrans[0].localRotation.y - perfectTrans[1].localRotation.y) < 0.005f)
                    isPerfect = true;
                else
                    isPerfect = false;
            }
            else
            {
                isPerfect = false;
            }
        }

        if (isPerfect)
        {
            perfectNumber++;
        }
        else
        {
            perfectNumber = 0;
        }

        SoundPlay(perfectNumber);

        // ScoreMgr turns the streak into the returned bonus; CrossWiseCollision shows effects only
        // when that bonus is nonzero.
        return ScoreMgr.Instance.PrefectAddScore(perfectNumber);
    }


    /// <summary>
    /// 重设一个SkinInit
    /// </summary>
    public void ReSetSkinInit(GameObject obj)
    {
        // Called by PlayerModeSystem when a new skin model replaces the body.
        playerBody = obj;
        playAnimator = playerBody.GetComponent<Animator>();
    }


    private void SoundPlay(int perfectNumber)
    {
        SoundType type = SoundType.None;

        // Streaks of 1 to 11 each have their own sound, 12 and above reuse the last one, and 0
        // plays the imperfect-landing sound.
        switch (perfectNumber)
        {
            case 0:
                type = SoundType.UnPerfectDown;
                break;
            case 1:
                type = SoundType.Perfect_1;
                break;
            case 2:
                type = SoundType.Perfect_2;
                break;
            case 3:
                type = SoundType.Perfect_3;
                break;
            case 4:
                type = SoundType.Perfect_4;
                break;
            case 5:
                type = SoundType.Perfect_5;
                break;
            case 6:
                type = SoundType.Perfect_6;
                break;
            case 7:
                type = SoundType.Perfect_7;
                break;
            case 8:
                type = SoundType.Perfect_8;
                break;
            case 9:
                type = SoundType.Perfect_9;
                break;
            case 10:
                type = SoundType.Perfect_10;
                break;
            case 11:
                type = SoundType.Perfect_11;
                break;
            default:
                type = SoundType.Perfect_12;
               break;
        }
        SoundControl.Instance.PlaySound(type,1, 1);
    }
    
}
