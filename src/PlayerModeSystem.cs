/*
 * Swaps the player's visible model for a skin. It looks up the skin's model name in SkinConfig,
 * gets a new instance from PlayerModeListConfig, places it under playerModePos and hands it to
 * PlayerControl as the new body. Both configs are taken from StartGame.Instance in Awake, so
 * StartGame must be set up first.
 */
using UnityEngine;



public class PlayerModeSystem : MonoBehaviour
{
    public static PlayerModeSystem Instance;
    private PlayerModeListConfig      _playerModeListConfig;
    private SkinConfig _skinConfig;

  
    [Header("Player模型Pos")]
    public Transform playerModePos;

    public GameObject playerModer;


    private void Awake()
    {
        Instance = this;
        _playerModeListConfig = StartGame.Instance._playerModeListConfig;
        _skinConfig = StartGame.Instance._skinConfig;

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// 设置玩家皮肤
    /// </summary>
    public void SetSkinComponent(int index)
    {
        if (playerModer != null)
        {
            // Removes the previous model so repeated skin changes do not pile up bodies.
            Destroy(playerModer);
        }

        playerModer= _playerModeListConfig.GetPlayerMode(_skinConfig.GetSkinInfo(index).modeName);
        playerModer.transform.SetParent(playerModePos);
        playerModer.transform.localPosition = Vector3.zero;

        PlayerControl.Instance.ReSetSkinInit(playerModer);
    }

}
