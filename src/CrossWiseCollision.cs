/*
 * Handles the player landing on a brick's top face. The first landing on a given brick adds one
 * point and starts the skybox tilt. Every landing raises the camera, marks the owning BrickRotate
 * as passed and stopped, and asks PlayerControl for the perfect-combo bonus. A nonzero bonus shows
 * a "+n" label and starts two particle bursts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrossWiseCollision : MonoBehaviour
{
    [Header("框粒子")]
    public GameObject particle_kung;
    [Header("星星粒子")]
    public GameObject particle_xingxing;
    [Header("生成位置")]
    public Transform combosPos;

    [Header("分数显示")]
    public GameObject _scoreUIPre;

    /// <summary>
    /// Limits the point and the skybox move to the first contact with this brick; later contacts
    /// still run the rest of the handler.
    /// </summary>
    private bool isFirstEnter = false;

    void Start()
    {

    }

    void Update()
    {


    }

    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "player" && PlayerControl.Instance.state != PlayerState.Die)
        {
            if (!isFirstEnter)
            {
                ScoreMgr.Instance.AddScore(1);
                StartCoroutine(CentralPosition.Instance.MoveSkyBox());
            }

            CameraControl.Instance.CameraMoveUp();
            // The BrickRotate lives on the grandparent of this collider's object.
            BrickRotate _brick = transform.parent.parent.GetComponent<BrickRotate>();
            _brick.state = BrickState.Pass;
            _brick.isStop = true;

            isFirstEnter = true;

            // This call also returns the player to Idle and records this brick for the combo
            // check.
            int prefectNum = PlayerControl.Instance.PrefectState(_brick.transform);

            if (prefectNum != 0)
            {
                

                CreateScoreUIForCombos(prefectNum);
                StartCoroutine(CreateParticle_Kung(prefectNum));
                StartCoroutine(CreateParticle_Xingxing(prefectNum));          
            }
        }
    }
    IEnumerator CreateParticle_Kung(int num)
    {
        // Caps the bursts at five frame effects, spaced 0.15 seconds apart.
        if (num >= 5)
            num = 5;
        for (int i = 0; i < num; i++)
        {
            GameObject kuang = GameObject.Instantiate(particle_kung, transform);
            kuang.transform.localScale = Vector3.one;
            kuang.transform.localEulerAngles = Vector3.zero;

            kuang.transform.localPosition = Vector3.up * 0.35f;

            yield return new WaitForSeconds(0.15f);
        }
    }

    IEnumerator CreateParticle_Xingxing(int num)
    {
        // Caps the bursts at three star effects, one per frame.
        if (num >= 3)
            num = 3;
        for (int i = 0; i < num; i++)
        {
            GameObject xingxing = GameObject.Instantiate(particle_xingxing, transform);
            xingxing.transform.localScale = Vector3.one;
            xingxing.transform.localEulerAngles = Vector3.zero;
            xingxing.transform.localPosition = Vector3.forward * 0.35f;
            yield return null;
        }
    }


    void CreateScoreUIForCombos(int num)
    {
        GameObject showScoreUI = GameObject.Instantiate(_scoreUIPre);
        showScoreUI.transform.SetParent(combosPos);
        showScoreUI.SetActive(true);
        showScoreUI.transform.localPosition = Vector3.left * 0.3f;
        showScoreUI.transform.localScale = new Vector3(0.1f, 1.6f, 1);
        showScoreUI.gameObject.GetComponent<ShowScoreCombos>().combosText.text = "+" + num;
    }

}
