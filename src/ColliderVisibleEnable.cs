/*
 * Turns 2D colliders on and off with on-screen visibility: Awake switches off the collider on this
 * object and on its direct children, then Unity's visibility callbacks switch them on when a
 * renderer on this object is seen by a camera and off again when no camera sees it.
 */
using UnityEngine;

/// <summary>
/// 画面外にいったら当たり判定OFF、入ったら当たり判定ON
/// 子要素の当たり判定も同時に切り替えます
/// </summary>
public class ColliderVisibleEnable : MonoBehaviour
{

    public virtual void Awake()
    {
        if (collider2D != null)
        {
            collider2D.enabled = false;
        }
        // Iterating a Transform visits only direct children, so colliders on grandchildren are
        // left as they are.
        foreach (Transform child in transform)
        {
            if (child.collider2D != null)
            {
                child.collider2D.enabled = false;
            }
        }
    }

    void OnBecameVisible()
    {
        if (collider2D != null)
        {
            collider2D.enabled = true;
        }
        foreach (Transform child in transform)
        {
            if (child.collider2D != null)
            {
                child.collider2D.enabled = true;
            }
        }
    }

    void OnBecameInvisible()
    {
        if (collider2D != null)
        {
            collider2D.enabled = false;
        }
        foreach (Transform child in transform)
        {
            if (child.collider2D != null)
            {
                child.collider2D.enabled = false;
            }
        }
    }
}
