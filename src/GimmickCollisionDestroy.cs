/*
 * Any trigger contact starts a coroutine that destroys this GameObject 0.1 seconds later, and each
 * further contact in that window starts another one.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ギミック 触れた瞬間に破壊
/// </summary>
public class GimmickCollisionDestroy : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D collided)
    {
        StartCoroutine("WaitDestroy");
    }

    private IEnumerator WaitDestroy()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }
}
