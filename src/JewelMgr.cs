/*
 * Singleton holding a jewel count cached in a field and persisted under one PlayerPrefs key;
 * SpendJewel and AddJewel use the cached field, which reading Jewel reloads.
 */
using UnityEngine;

public class JewelMgr  {
    private static JewelMgr _instance;
    private static readonly string Key_StackJump_JewelNum = "Key_StackJump_JewelNum";
    private int _jewel;

    public JewelMgr() {
        
    }

    public static JewelMgr Instance {
        get {
            if (_instance == null) {
                _instance = new JewelMgr();
            }

            return _instance;
        }
    }

    public int Jewel {
        get {
            // A missing key yields 0.
            _jewel = PlayerPrefs.GetInt(Key_StackJump_JewelNum);
            return _jewel;
        }
    }

    public void InitData() {
        PlayerPrefs.SetInt(Key_StackJump_JewelNum, 10);
    }


    public void AddJewel(int num) {
        _jewel += num;
        PlayerPrefs.SetInt(Key_StackJump_JewelNum, _jewel);
    }

    public bool SpendJewel(int num) {
        // Example: with 5 cached, spending 7 fails and nothing changes; spending 5 leaves 0.
        if (_jewel < num) {
            return false;
        }

        AddJewel(-num);
        return true;
    }

}
