/*
 * Drains a countdown ring over timeLimit seconds each time it is shown, then refills it and stops.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIRevive : MonoBehaviour
{
    [Header("复活的圈圈")]
    public Image reviveImage;

    [Header("读秒时间")]
    public float timeLimit = 3;
    private float currentTime = 0;

    private bool isStop = false;



    private void OnEnable()
    {
        currentTime = 0;
        isStop = false;
    }
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(currentTime < timeLimit && !isStop)
        {
            currentTime += Time.deltaTime;
            // With the default 3 seconds, after 1.5 seconds the fill is (3 - 1.5) / 3 = 0.5.
            reviveImage.fillAmount = (timeLimit - currentTime) / timeLimit;
        }
        else
        {
            isStop = true;
            reviveImage.fillAmount = 1;
        }
	}
}
