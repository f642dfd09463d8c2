/*
 * On a left click, logs a run of the same kind of running-total search that PrefectAddScore
 * performs.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    private bool isEnter;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !isEnter)
        {
            // The flag blocks repeat runs until a right click clears it.
            isEnter = true;
            // Random.Range with ints excludes the upper bound, so num is 5 to 19.
            int num = Random.Range(5, 20);

            Debug.LogError("num === " + num);
            for (int i = 1; i < num; i++)
            {
                int temp = 0;
                for (int j = i; j > 0; j--)
                {
                    temp = temp + j;
                    Debug.LogError("temp = " + temp);
                }
                // For num 10 the totals run 1, 3, 6, 10, 15, and i 5 is logged, since 10 is not
                // greater than 10.
                if (temp > num)
                {
                    Debug.LogError("i === " + i);
                    break;
                }
            }
        }
        if (Input.GetMouseButtonDown(1))
        {
            isEnter = false;
        }
    }
}
