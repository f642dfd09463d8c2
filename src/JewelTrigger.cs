/*
 * Spins a jewel in place. When the Idle player comes within 2 units, the jewel detaches and moves
 * toward the player. Touching the player plays a sound, adds one jewel through JewelMgr and
 * destroys the jewel. The jewel is also destroyed as soon as the player dies.
 */
using UnityEngine;

/// <summary>
/// 钻石碰撞
/// </summary>
public class JewelTrigger : MonoBehaviour
{
    private Transform playerTrans;

    public float distance = 1f;
    public float moveSpeed = 1f;


    void Start()
    {
        playerTrans = PlayerControl.Instance.transform;
    }


    void Update()
    {
        if (Vector3.Distance(transform.position,playerTrans.position) < 2 && PlayerControl.Instance.state == PlayerState.Idle)
        {
            // Once unparented, the jewel no longer follows the swinging brick.
            transform.SetParent(null);

            transform.LookAt(playerTrans);

            transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);

        }
        else
        {
            transform.Rotate(Vector3.up * 360 * Time.deltaTime);
        }

        if (PlayerControl.Instance.state == PlayerState.Die)
        {
            Destroy(this.gameObject);
        }

    }

    void OnTriggerEnter(Collider target)
    {
        if (target.tag == "player")
        {
            SoundControl.Instance.PlaySound(SoundType.EatJewel, 0.5f, 1);
            //碰撞音效
            JewelMgr.Instance.AddJewel(1);
            Destroy(gameObject, 0.1f);
        }
    }
}
