/*
 * A projectile that stays still until the object named "Character" comes within startInterval of
 * it in x, then flies in a straight line at speed units per second. Start rotates the sprite to
 * angle, then adds 90 so the motion follows the sprite's local up axis.
 */
using UnityEngine;

/// <summary>
/// ギミック【弾丸】
/// </summary>
public class GimmickBullet : GimmickBase
{
    /// <summary>
    /// 初期角度
    /// </summary>
    [SerializeField]
    private float angle;

    /// <summary>
    /// 動作スピード
    /// </summary>
    [SerializeField]
    private float speed = 15.0f;


    /// <summary>
    /// Start.
    /// </summary>
    public override void Start()
    {
        base.Start();
        target = GameObject.Find("Character");

        //姿勢制御
        transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, angle));
        //上座標を弾けさせる方角を示す方向に変える
        angle += 90.0f;
    }

    /// <summary>
    /// Update.
    /// </summary>
    void Update()
    {
        if (!IsUpdate())
        {
            return;
        }

        //スピードを加味した一定速度
        float speed = this.speed * Time.deltaTime;
        // An Inspector angle of 0 becomes 90 here, so the bullet moves straight up.
        transform.position += new Vector3(speed * Mathf.Cos(angle / 180 * Mathf.PI), speed * Mathf.Sin(angle / 180 * Mathf.PI), 0.0f);
    }

    /// <summary>
    /// 動作可能かの判定
    /// ターゲット(自分)を超えた瞬間弾ける
    /// </summary>
    protected override bool IsUpdate()
    {
        if (isUpdate)
        {
            return true;
        }

        // This check ignores isReverse and measures the gap ahead of the target: with
        // startInterval 15, a bullet at x 20 starts once the target passes x 5.
        if (transform.position.x - target.transform.position.x < startInterval)
        {
            isUpdate = true;
        }

        return isUpdate;
    }
}
