/*
 * Builds the brick tower over time, spawning one brick under this transform per interval. It
 * counts the bricks in currentNum, which other scripts read as the difficulty level. Update draws
 * a random gap for each brick, with gaps shrinking as currentNum grows, and advances the timer
 * only while the player is Idle or Jump. Revive removes the top bricks not yet landed on, Init
 * clears everything for a new run, and MoveSkyBox tilts the skybox as the tower grows. Instance is
 * set in Awake, so other scripts can use it only after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CentralPosition : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; bricks, the player and the collision scripts all reach this object through it.
    /// </summary>
    public static CentralPosition Instance;

    [Header("间隔时间")]
    public float intervalTime = 2f;
    [Header("砖块")]
    public GameObject brickObj;
    /// <summary>
    /// Bricks spawned so far; it also fixes each new brick's height and the difficulty tier.
    /// </summary>
    [Header("当前砖块个数")]
    public int currentNum;
    [Header("天空盒旋转")]
    public Transform skyboxObj;
    [Header("画布")]
    public Canvas _canvas;
    [Header("主相机")]
    public Camera _mainCamera;

    /// <summary>
    /// Seconds accumulated toward the next spawn; any leftover carries past each spawn.
    /// </summary>
    private float timeClick;

    /// <summary>
    /// Current gap in seconds; 0 means a new gap must be drawn.
    /// </summary>
    private float curTimes;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

    }



    void Update()
    {

        // A gap is drawn once per brick: curTimes is 0 until the next spawn needs one.
        if (curTimes <= 0)
        {
            // With the default 2 seconds, the tiers give gaps of 1.6–2, 1.3–1.9, 0.9–1.6, 0.8–1.4
            // and then 0.7–1.3 seconds.
            if (currentNum < 20)
            {
                curTimes =UnityEngine.Random.Range(intervalTime - 0.4f, intervalTime);
            }
            else if (currentNum < 40)
            {
                curTimes = UnityEngine.Random.Range(intervalTime - 0.7f, intervalTime - 0.1f );
            }
            else if (currentNum < 60)
            {
                curTimes = UnityEngine.Random.Range(intervalTime - 1.1f, intervalTime - 0.4f);
            }
            else if (currentNum < 80)
            {
                curTimes = UnityEngine.Random.Range(intervalTime - 1.2f, intervalTime - 0.6f);
            }
            else
            {
                curTimes = UnityEngine.Random.Range(intervalTime - 1.3f, intervalTime - 0.7f);
            }
        }


        // The timer pauses in every other state, such as Static before a run or Die.
        if (PlayerControl.Instance.state == PlayerState.Idle || PlayerControl.Instance.state == PlayerState.Jump)
        {
                timeClick += Time.deltaTime;

                if (timeClick >= curTimes)
                {
                    CreateBrick();
                    // Subtracting instead of zeroing keeps any overshoot: timeClick 2.05 with a
                    // gap of 2 leaves 0.05 toward the next brick.
                    timeClick -= curTimes;
                    curTimes = 0;
                    currentNum++;
                }
                
        }
        
    }

    /// <summary>
    /// 创造砖块
    /// </summary>
    void CreateBrick()
    {       
        GameObject brick = GameObject.Instantiate(brickObj,transform);
        // Integer Range returns 0–99, so values 51–99 (49 in 100) pick Left and 0–50 pick Right.
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            brick.transform.localEulerAngles = Vector3.up * 40;
            brick.gameObject.GetComponent<BrickRotate>().type = BrickType.Left;
        }
        else
        {
            brick.transform.localEulerAngles = Vector3.down * 40;
            brick.gameObject.GetComponent<BrickRotate>().type = BrickType.Right;

        }
        // Brick n sits at n / 1.25, which puts each brick 0.8 units above the one before; e.g. n 5
        // gives y 4.
        brick.transform.localPosition = new Vector3(brick.transform.localPosition.x, currentNum / 1.25f, brick.transform.localPosition.z);

        
        // Activating the brick runs BrickRotate.Start, which begins the swing.
        brick.SetActive(true);
    }

    /// <summary>
    /// 复活清除砖块
    /// </summary>
    public void Revive()
    {
        timeClick = 0;

        // Walks from the newest child downward, removing unlanded bricks and stopping at the first
        // landed one, so the bricks below it stay. Each removal lowers currentNum, so the next
        // spawn refills the same height.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            var child = transform.GetChild(i);
            if (child.GetComponent<BrickRotate>().state == BrickState.NotPass)
            {
                Destroy(child.gameObject);
                currentNum--;
            }
            else
            {

                return;
            }
                
        }
            
    }

    public void Init()
    {
        ClearAll();
        currentNum = 0;
        curTimes = 0;
        skyboxObj.localEulerAngles = Vector3.zero;
    }

    void ClearAll()
    {
     
        if (transform.childCount == 0)
        {
            return;
        }

        for (int i = transform.childCount-1; i >=0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 天空盒旋转
    /// </summary>
    /// <returns></returns>
    public IEnumerator MoveSkyBox()
    {
        bool isStop = false;
        // The tilt target changes only for counts 6 through 35. It is 10 degrees about x scaled by
        // (currentNum - 5) / 30, so a count of 20 gives 5 degrees; outside that range the method
        // does nothing.
        if (currentNum > 5 && currentNum <= 35)
        {
            Vector3 target = Vector3.right * 10 * (currentNum - 5) / 30;
            while (!isStop)
            {
                // Each step moves the skybox 20% of the remaining way, and the loop ends once it
                // is within 0.05 of the target.
                skyboxObj.localEulerAngles = Vector3.Lerp(skyboxObj.localEulerAngles, target, 0.2f);
                yield return new WaitForSeconds(Time.deltaTime);

                if (Vector3.Distance(skyboxObj.localEulerAngles, target) < 0.05f)
                {
                    isStop = true;
                }

            }
        }
    }

    /// <summary>
    /// Converts a world position to canvas units by dividing the screen-pixel position by the
    /// CanvasScaler factor. That factor blends the width and height ratios by matchWidthOrHeight;
    /// e.g. a 1080-wide reference on a 2160-wide screen with match 0 gives factor 2. The result is
    /// measured from the screen's bottom-left corner.
    /// </summary>
    Vector3 WordToUIPoint(Canvas canvas, Transform worldTran, UnityEngine.Camera camera)
    {
        
        CanvasScaler scaler = canvas.GetComponent<CanvasScaler>();
        float referenceWidth = scaler.referenceResolution.x;
        float referenceHeight = scaler.referenceResolution.y;
        var scaleFactor = Screen.width / referenceWidth * (1 - scaler.matchWidthOrHeight) + Screen.height / referenceHeight * scaler.matchWidthOrHeight;
        var worldCameraPos = RectTransformUtility.WorldToScreenPoint(camera, worldTran.position);
        return new Vector3(worldCameraPos.x / scaleFactor, worldCameraPos.y / scaleFactor);
    }

    /// <summary>
    /// Public entry point that uses the configured canvas and main camera.
    /// </summary>
    public Vector3 GetUIPoint(Transform wordPos)
    {
        return WordToUIPoint(_canvas, wordPos, _mainCamera);
    }

    void WordToScreenVector(Vector3 wordPos)
    {
        Vector2 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(wordPos);
    }
}
