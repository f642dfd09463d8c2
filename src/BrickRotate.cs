/*
 * Spawns and animates one brick. On Start a coroutine picks a mesh for the current scene, may add
 * a jewel, then swings the brick about its vertical axis back toward zero rotation. The swing
 * stops when the player dies or when a landing sets isStop. The speed range widens as
 * CentralPosition.Instance.currentNum grows, so later bricks swing faster. Each BrickMessage row
 * maps a scene type to its candidate meshes; a row's index is the scene type's numeric value minus
 * one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Params;
using System;

[Serializable]
public class BrickMessage

{
    [Header("场景类型")]
    public SceneType type;
    [Header("砖块种类")]
    public GameObject[] brickPrefab;
}

public class BrickRotate : MonoBehaviour
{
    [Header("状态State")]
    public BrickState state;
    [Header("类型Type")]
    public BrickType type;
    /// <summary>
    /// Set to true by CrossWiseCollision when the player lands on this brick; the swing loop checks
    /// it on each step and stops.
    /// </summary>
    public bool isStop;

    public BrickMessage[] brickMessage;
    [Header("场景Type")]
    public SceneType _sceneType;

    [Header("钻石生成位置")]
    public Transform jewelPos;
    [Header("钻石Mode")]
    public GameObject jewelPrefab; 

    /// <summary>
    /// Mesh set for the current scene, filled by CreateBrickPrefabs from the matching BrickMessage
    /// row.
    /// </summary>
    private GameObject[] brickPrefabs;


    /// <summary>
    /// Base of the random swing speed in degrees per second; BrickRotation offsets it per tier,
    /// e.g. with 1 and currentNum 30 the speed is drawn from 1 to 26.
    /// </summary>
    public float rotateSpeed = 1f;

    void Start()
    {
        StartCoroutine("BrickRotation");
    }

    void Update()
    {

    }

    IEnumerator BrickRotation()
    {
        CreateBrickPrefabs();

        float speed = 0;

        // One read serves as the tier selector for both the jewel check and the speed range.
        int currentNum = CentralPosition.Instance.currentNum;

        CreateJewel(currentNum);

        // Five tiers of 20 bricks each; every higher tier raises the bounds of the speed range.
        if (currentNum < 20)
        {
            speed = UnityEngine.Random.Range(rotateSpeed - 5, rotateSpeed + 20);
        }
        else if (currentNum < 40)
        {
            speed = UnityEngine.Random.Range(rotateSpeed, rotateSpeed + 25);
        }
        else if (currentNum < 60)
        {
            speed = UnityEngine.Random.Range(rotateSpeed, rotateSpeed + 30);
        }
        else if (currentNum < 80)
        {
            speed = UnityEngine.Random.Range(rotateSpeed + 5, rotateSpeed + 30);
        }
        else
        {
            speed = UnityEngine.Random.Range(rotateSpeed + 10, rotateSpeed + 35);
        }


        // NotPass is the state in which LengthWaysCollision kills the player and
        // CentralPosition.Revive removes the brick.
        state = BrickState.NotPass;

        if (type == BrickType.Left)
        {
            // Left bricks are spawned at +40 degrees by CentralPosition.CreateBrick, so the speed
            // is negated to turn them back toward zero.
            speed = -speed;
            // localRotation.y is the quaternion's y component, whose sign follows the yaw here;
            // for +40 degrees it is positive, so the loop runs until the brick reaches or passes
            // zero.
            while (transform.localRotation.y > 0 && PlayerControl.Instance.state != PlayerState.Die && !isStop)
            {
                // Waits about one frame per step; each step then turns the brick by deltaTime
                // times speed degrees.
                yield return new WaitForSeconds(Time.deltaTime);
                transform.localEulerAngles += Vector3.up * Time.deltaTime * speed;
            }
            // An overshoot past zero is snapped back to exactly zero so the brick ends square; a
            // stop caused by isStop or death leaves the angle where it was.
            if (transform.localRotation.y < 0)
            {
                transform.localEulerAngles = Vector3.zero;
            }
        }
        else if (type == BrickType.Right)
        {
            // Right bricks start at -40 degrees, so a positive speed turns them toward zero;
            // Rotate applies the same per-step increment in local space.
            while (transform.localRotation.y < 0 && PlayerControl.Instance.state != PlayerState.Die && !isStop)
            {
                yield return new WaitForSeconds(Time.deltaTime);
                transform.Rotate(Vector3.up * Time.deltaTime * speed);
            }
            if (transform.localRotation.y > 0)
            {
                transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    void CreateBrickPrefabs()
    {
        _sceneType = SkinMgr.Instance.GetSceneType();


        // Scene type values are treated as 1-based: type 1 reads brickMessage[0].
        brickPrefabs = brickMessage[(int)_sceneType - 1].brickPrefab;

        // The brick's height is currentNum / 1.25, truncated here; e.g. y 12.8 gives index 12 and
        // mesh 12 % 16 = 12, so every row needs at least 16 meshes.
        int index = (int)transform.localPosition.y;

        int randomType = index % 16;


        GameObject obj = GameObject.Instantiate(brickPrefabs[randomType], transform);
        obj.transform.localScale = Vector3.one;
        // Places the mesh 10 units along the brick's local -z.
        obj.transform.localPosition = Vector3.back * 10;
        obj.transform.localEulerAngles =Vector3.zero;


    }

    void CreateJewel(int num)
    {
        // Jewels appear only when the count is a nonzero multiple of ten: 10, 20, 30 and so on.
        if (num == 0 || (num % 10) != 0)
            return;

        GameObject obj = GameObject.Instantiate(jewelPrefab);
        obj.transform.SetParent(jewelPos);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

}
