/*
 * Removes the object it is attached to five seconds after it starts.
 */
using UnityEngine;

/// <summary>
/// 销毁脚本
/// </summary>
public class DestroyGameObject : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 5);
    }

    void Update()
    {
        
    }
}
