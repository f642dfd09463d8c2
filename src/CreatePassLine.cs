/*
 * Places a pass-line marker under this transform each time the brick count passes a growing
 * threshold. plies runs 3, 7, 15, 31, so lines appear once the count exceeds 9, 21, 45 and 93, at
 * heights 19, 31, 55 and 103.
 */
using UnityEngine;

public class CreatePassLine : MonoBehaviour
{
    public GameObject passLinePrefab;

    int plies = 3;

    void Start()
    {

    }

    void Update()
    {
        int num = CentralPosition.Instance.currentNum;

        if (num > plies * 3)
        {
            CreatePassLinePrefab(plies * 3 + 10);
            plies += plies;
            plies++;
        }
    }

    void CreatePassLinePrefab(float height)
    {
        GameObject line = GameObject.Instantiate(passLinePrefab);
        line.transform.SetParent(transform);
        line.transform.localScale = Vector3.one;
        line.transform.localPosition = Vector3.up * height;
        line.SetActive(true);
    }
}
