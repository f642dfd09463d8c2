/*
 * Kills the player when they hit a brick's side while that brick is still NotPass and the player
 * is alive. It passes the brick's side type, so PlayerControl knocks the player in the matching
 * direction.
 */
using UnityEngine;

public class LengthWaysCollision : MonoBehaviour
{
    private BrickRotate brickRotate;

    void Start()
    {
        brickRotate = transform.parent.parent.GetComponent<BrickRotate>();
    }

    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "player" && brickRotate.state == BrickState.NotPass && PlayerControl.Instance.state != PlayerState.Die)
        {
            PlayerControl.Instance.Die(brickRotate.type);
        }
    }

}
