/*
 * On start, attaches one randomly chosen decoration prefab as a child and applies the local
 * position, scale and rotation set in the inspector.
 */
using UnityEngine;

public class PandentCreate : MonoBehaviour
{
    [Header("挂件")]
    public GameObject[] pandent;
    [Header("位置")]
    public Vector3 localPosition;
    [Header("角度")]
    public Vector3 localEulerAngles;
    [Header("尺寸")]
    public Vector3 localScale;


    void Start()
    {
        CreatePandent();
    }


    void Update()
    {
        
    }

    void CreatePandent()
    {
        // Integer Range excludes its upper bound, so any index from 0 to Length - 1 can be picked.
        var pandentType = UnityEngine.Random.Range( 0, pandent.Length );

        GameObject pandentOb = GameObject.Instantiate(pandent[pandentType] , transform );

        pandentOb.transform.localPosition = localPosition ;
        pandentOb.transform.localScale = localScale;
        pandentOb.transform.localEulerAngles = localEulerAngles;
    }
}
