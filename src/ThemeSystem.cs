/*
 * Switches the scene theme. SetThemeComponent saves the chosen SceneType through SkinMgr, replaces
 * the floor model and background particles with new instances, and sets the skybox material. Each
 * list is indexed by the scene value minus one, so each needs an entry for every value used;
 * pressing B cycles the value through 2, 3, 4, 5 and back to 1.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 主题的切换
/// </summary>
public class ThemeSystem : MonoBehaviour {

    //天空盒
    [Header("天空盒")]
    public Skybox _skyBox;

    [Header("天空盒材质")]
    public List<Material> skyboxMaterials;

    //板子挂在位置
    [Header("底板位置")]
    public Transform loadPos;

    //板子的预制
    [Header("底板prefabs")]
    public List<GameObject> loadPrefabs;

    public static ThemeSystem Instance;
    //当前的场景类型
    public GameObject loadMode;
    /// <summary>
    /// Starts at 1, so the first B press selects scene 2.
    /// </summary>
    int _sceneNum = 1;

    [Header("粒子位置")]
    public Transform particlePos;


    [Header("背景Particle")]
    public List<GameObject> particlePrefabs;

    //当前的粒子预制
    public GameObject particleObj;
    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.B))
        {
            _sceneNum = _sceneNum + 1;
            // Wraps after 5, keeping the value within 1 to 5.
            if(_sceneNum >= 6)
            {
                _sceneNum = 1;
            }
            SetThemeComponent((SceneType)_sceneNum);
        }
    }

    /// <summary>
    /// 设置各种组件
    /// </summary>
    public void SetThemeComponent(SceneType sceneType)
    {
        //保存场景类型
        SkinMgr.Instance.SetSceneType(sceneType);
        //1.设置底板
        if(loadMode != null)
        {
            // The previous instance is destroyed before a new one is made, so only one floor
            // remains under loadPos.
            Destroy(loadMode);
        }
        // Scene value 1 uses element 0 of loadPrefabs, skyboxMaterials and particlePrefabs.
        loadMode = Instantiate(loadPrefabs[(int)sceneType -1]);
        loadMode.transform.SetParent(loadPos);
        // Zeroing the local position after parenting places the instance exactly at loadPos.
        loadMode.transform.localPosition = Vector3.zero;
        //2.设置天空盒
        _skyBox.material = skyboxMaterials[(int)sceneType - 1];

        //3.设置背景粒子
        if(particleObj != null)
        {
            Destroy(particleObj);
        }
        particleObj = Instantiate(particlePrefabs[(int)sceneType - 1]);
        particleObj.transform.SetParent(particlePos);
        particleObj.transform.localPosition = Vector3.zero;
    }
}
