/*
 * When the player passes through, hides the plain line, shows the score line and plays the pass
 * sound. It then disables the box collider so this fires only once, and destroys the object after
 * two seconds.
 */
using UnityEngine;

public class PassLineTrigger : MonoBehaviour
{
    public GameObject lineObj;
    public GameObject scoreLineObj;

    void Start()
    {

    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider info)
    {
        if (info.tag == "player")
        {
            lineObj.SetActive(false);
            scoreLineObj.SetActive(true);
            GetComponent<BoxCollider>().enabled = false;
            SoundControl.Instance.PlaySound(SoundType.PassLine, 1.0f, 1);
            Destroy(this.gameObject, 2);
        }
    }
}
