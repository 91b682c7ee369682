/*
 * Once activated, moves the object left at speed units per second while spinning it about z at 720
 * degrees per second.
 */
using UnityEngine;

/// <summary>
/// ギミック【枝】
/// </summary>
public class GimmickBranch : GimmickBase
{
    /// <summary>
    /// 回転度
    /// </summary>
    private float angle;

    /// <summary>
    /// 動作スピード
    /// </summary>
    [SerializeField]
    private float speed = 4.0f;

    /// <summary>
    /// Update.
    /// </summary>
    void Update()
    {
        if (!IsUpdate())
        {
            return;
        }

        float speed = Time.deltaTime * this.speed;
        Vector2 op = (Vector2)transform.position;
        op -= new Vector2(speed, 0.0f);
        transform.position = op;

        angle += Time.deltaTime * 720.0f;
        // The angle is wrapped by one subtraction, which keeps it within 0..360 as long as a frame
        // lasts no more than half a second.
        if (angle > 360.0f)
        {
            angle -= 360.0f;
        }

        transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
    }
}
