/*
 * Plays a one-shot combo popup. The object grows to 1.2 times its starting scale while moving to
 * its parent's origin, holds for 1.3 seconds, then shrinks to zero, fades its text and slides
 * right before deactivating itself. Because the animation runs as the Start coroutine, it plays
 * once per component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示连击
/// </summary>
public class ShowScoreCombos : MonoBehaviour {

    public Text combosText;
    
    IEnumerator Start()
    {
        Vector3 vec = transform.localScale * 1.2f;
        bool isStop = false;

        while (!isStop)
        {
            // Each step closes 20% of the remaining gap, so the loop ends only once the scale is
            // within 0.005 of the target.
            transform.localScale = Vector3.Lerp(transform.localScale, vec, 20.0f * 0.01f);
            transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.zero, 20.0f * 0.01f);

            yield return new WaitForSeconds(Time.deltaTime);
            if (Vector3.Distance(transform.localScale, vec) < 0.005f)
            {
                isStop = true;
            }
        }
        yield return new WaitForSeconds(1.3f);

        bool isDestory = false;
        while (!isDestory)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 10 * 0.01f);
            // Keeps the text's RGB and lerps only the alpha toward zero, so the colour fades
            // without changing hue.
            combosText.color = Color.Lerp(combosText.color, new Color(combosText.color.r, combosText.color.g, combosText.color.b, 0.0f), 10 * 0.01f);
            transform.localPosition = Vector3.Lerp(transform.localPosition, Vector3.right * 0.7f, 10 * 0.01f);
            yield return new WaitForSeconds(Time.deltaTime);
            if (Vector3.Distance(transform.localScale, Vector3.zero) < 0.005f)
            {
                isDestory = true;
            }
        }
        gameObject.SetActive(false);
    }
   
    void Update()
    {
        
    }
}
