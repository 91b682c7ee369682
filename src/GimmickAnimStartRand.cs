/*
 * Start launches a coroutine that waits a random time between 0 and 1 second, then fires the
 * Animator trigger "start" on this object.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アニメーションをスタートさせるときのランダムスクリプト
/// </summary>
public class GimmickAnimStartRand : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(waitStart());
    }

    IEnumerator waitStart()
    {
        Animator animator = GetComponent<Animator>();

        float waitTime = Random.Range(0.0f, 1.0f);
        yield return new WaitForSeconds(waitTime);
        animator.SetTrigger("start");
    }
}
