/*
 * Lazily created singleton that buys by asking the jewel singleton to spend the price, then
 * reports the outcome through the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpendMgr  {
    private static ExpendMgr _instance;

    public ExpendMgr() {
        
    }

    public static ExpendMgr Instance {
        get {
            if (_instance == null) {
                _instance = new ExpendMgr();
            }
            return _instance;
        }
    }

    /// <summary>
    /// callBack is invoked on both outcomes, so it must be non-null.
    /// </summary>
    public void Buy(int price,System.Action<bool> callBack) {
        bool isSpend = JewelMgr.Instance.SpendJewel(price);
        if (isSpend) {
            callBack.Invoke(true);
        } else {
            callBack.Invoke(false);
        }
    }
}
