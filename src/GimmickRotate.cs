using UnityEngine;

/// <summary>
/// ギミック【回石】
/// </summary>
public class GimmickRotate : GimmickBase
{
    /// <summary>
    /// 動作スピード
    /// </summary>
    [SerializeField]
    private float speed = 2.0f;

    /// <summary>
    /// 回転度
    /// </summary>
    private float rotate;

    /// <summary>
    /// Update.
    /// </summary>
    void Update()
    {
        // Rotates every frame without checking IsUpdate, at speed degrees per second (2 by
        // default), wrapping past 360.
        float speed = Time.deltaTime;
       
        rotate += speed * this.speed;
        if (rotate > 360.0f)
        {
            rotate -= 360.0f;
        }

        transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotate);

    }
}
