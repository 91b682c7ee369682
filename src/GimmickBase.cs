/*
 * Base for gimmicks that stay idle until the object's x position crosses a threshold: subclasses
 * call IsUpdate at the top of Update and return while it is false. Once the threshold is crossed,
 * isUpdate latches true and every later call returns true at once. With isReverse set, Start hides
 * the sprite and collider, and they reappear only on the frame activation happens.
 */
using UnityEngine;

/// <summary>
/// ギミック基本クラス
/// </summary>
public class GimmickBase : ColliderVisibleEnable
{
    /// <summary>
    /// 動作可能判別
    /// </summary>
    protected bool isUpdate;

    /// <summary>
    /// 判別用の目標
    /// </summary>
    protected GameObject target;

    /// <summary>
    /// 逆に動作判別開始
    /// </summary>
    public bool isReverse ;
    
    /// <summary>
    /// 動作開始までの距離
    /// </summary>
    public float startInterval = 15.0f;
    
    /// <summary>
    /// Start.
    /// </summary>
    public virtual void Start()
    {
        if (isReverse)
        {
            //非表示
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
        }
    }

    /// <summary>
    /// 動作可能かの判定
    /// </summary>
    protected virtual bool IsUpdate()
    {
        if (isUpdate)
        {
            return true;
        }

        if (isReverse)
        {
            // Reverse mode activates once x is below -startInterval, e.g. at x = -15.1 with the
            // default 15; normal mode activates while x is between -15 and 15.
            if (-transform.position.x > startInterval)
            {
                isUpdate = true;
                //表示
                GetComponent<SpriteRenderer>().enabled = true;
                GetComponent<Collider2D>().enabled = true;
            }
        }
        else
        {
            if (Mathf.Abs(transform.position.x) < startInterval)
            {
                isUpdate = true;
            }
        }
        return isUpdate;
    }

    /// <summary>
    /// Update.
    /// </summary>
    void Update()
    {


    }
}
