/*
 * Moves the camera to follow the player upward and plays a death sequence relative to a floor
 * board. Init records the camera-to-player offset, and CameraMoveUp eases toward player plus that
 * offset. StateForCamera saves the position and moves forward or back until the board's visibility
 * flips, then sets the player to DieWait. Revive restores the saved position. Awake publishes the
 * instance through the static Instance field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CameraControl : MonoBehaviour
{

    [Header("相机初始位置")]
    public Vector3 cameraPos;
    [Header("主界面相机位置")]
    public Vector3 mainWindowsPos;

    [Header("角色")]
    public Transform player;

    [Header("底板")]
    public Transform loadTransform;

    public CameraState state;

    private Vector3 offset;

    /// <summary>
    /// 相机上移的间距
    /// </summary>
    [Header("相机移动间隔")]
    public float localLength = 1;
    /// <summary>
    /// 相机移动速度
    /// </summary>
    [Header("相机移动速度")]
    public float moveSpeed = 1;

    public static CameraControl Instance;

    Vector3 currentPos;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        // The offset comes from the player's position at this call, so Init must run after the
        // player is placed.
        offset = cameraPos - player.position;
        transform.localPosition = cameraPos;
        transform.localEulerAngles = Vector3.right * 2;
    }

    public void CameraMoveUp()
    {
        StartCoroutine(CameraMove());
    }
    IEnumerator DragCameraOnEnter(Vector3 pos)
    {
        // Only x and z are tested. Each Lerp step covers a fraction of the remaining gap, so the
        // camera nears the target without reaching it, and the 0.05 tolerance ends the loop.
        while (Mathf.Abs(transform.position.x - pos.x) > 0.05f || Mathf.Abs(transform.position.z - pos.z) > 0.05f)
        {
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime);
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }
    IEnumerator CameraMove()
    {
        // The target is fixed when the coroutine starts, so player movement after that is not
        // followed. The loop ends on the y gap alone or when the player dies.
        Vector3 target = offset + player.position;
        while (Mathf.Abs(target.y - transform.position.y) > 0.05f && PlayerControl.Instance.state != PlayerState.Die)
        {
            transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * moveSpeed);
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    public bool IsInView(Vector3 targetPos)
    {
        var viewportPos = Camera.main.WorldToViewportPoint(targetPos);
        var dirNormalized = (targetPos - transform.position).normalized;
        // A positive dot rejects points behind the camera, because their viewport coordinates can
        // still fall inside 0..1.
        var dot = Vector3.Dot(transform.forward, dirNormalized);
        if (dot > 0 && viewportPos.x >= 0 && viewportPos.x <= 1 && viewportPos.y >= 0 && viewportPos.y <= 1)
        {
            return true;
        }
        return false;
    }

    public void StateForCamera()
    {
        // This position is saved for Revive.
        currentPos = transform.position;
        if (!IsInView(loadTransform.position))
            StartCoroutine(AwayFromLoad());
        else
            StartCoroutine(NearToLoad());
    }
    IEnumerator NearToLoad()
    {
        while (IsInView(loadTransform.position))
        {
            transform.position += Vector3.forward * Time.deltaTime * 5;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        yield return new WaitForSeconds(Time.deltaTime);
        PlayerControl.Instance.state = PlayerState.DieWait;
    }
    IEnumerator AwayFromLoad()
    {
        // Speed grows by speed times deltaTime each frame, so it accelerates roughly
        // exponentially: at 60 fps it goes from 20 to about 20.33 after one frame.
        float speed = 20f;
        while (!IsInView(loadTransform.position))
        {
            speed += Time.deltaTime * speed;
            transform.position += Vector3.back * Time.deltaTime * speed;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        yield return new WaitForSeconds(Time.deltaTime);
        PlayerControl.Instance.state = PlayerState.DieWait;
    }
    public void Revive()
    {
        transform.position = currentPos;
    }
}
