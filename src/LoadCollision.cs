/*
 * Sets the player to Idle on contact unless the player is Static or isStartJumpBrick is set, which
 * happens after the first brick landing or a death.
 */
using UnityEngine;

public class LoadCollision : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {
        

    }

    private void OnCollisionEnter(Collision collisionInfo)
    {
        bool isStart = PlayerControl.Instance.isStartJumpBrick;
        if (collisionInfo.collider.tag == "player" && PlayerControl.Instance.state != PlayerState.Static && isStart == false)
        {
            
            PlayerControl.Instance.state = PlayerState.Idle;
        }

    }
}
