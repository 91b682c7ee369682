/*
 * Once activated, moves the object around a circle of radius units at speed degrees per second,
 * counter-clockwise for Left and clockwise for Rihgt. The circle's centre drifts left each frame
 * by the movement value that Start reads from BgManager.
 */
using UnityEngine;

/// <summary>
/// ギミック【ぐるぐる】
/// </summary>
public class GimmickCircle : GimmickBase
{
    /// <summary>
    /// 回転方角
    /// </summary>
    public enum Direction
    {
        Rihgt,
        Left,
    }

    /// <summary>
    /// 動作スピード
    /// </summary>
    [SerializeField]
    private float speed = 100.0f;

    /// <summary>
    /// 回転距離
    /// </summary>
    [SerializeField]
    private float radius = 2.0f;

    /// <summary>
    /// 回転方角
    /// </summary>
    [SerializeField]
    private Direction direction;

    /// <summary>
    /// 初期角度
    /// </summary>
    [SerializeField]
    private float angle;

    /// <summary>
    /// 初期ポジション
    /// </summary>
    private Vector2 startPos;

    /// <summary>
    /// 初回判定
    /// </summary>
    private bool isFist;

    /// <summary>
    /// 背景の動作スピード
    /// </summary>
    private float movement;

    /// <summary>
    /// 背景の動作による補正
    /// </summary>
    private float movePosX;

    /// <summary>
    /// Start.
    /// </summary>
    public override void Start()
    {
        base.Start();
        isFist = true;
        movement = BgManager.Instance.movement;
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

        if (isFist)
        {
            // startPos is captured on the first active frame, and the centre sits radius to its
            // left. With startPos (10, 3) and radius 2, the centre is (8, 3), and angle 0 puts the
            // object back at (10, 3).
            startPos = (Vector2)transform.position ;
            isFist = false;
        }

        // movement is read once in Start, so later changes on BgManager are not followed.
        startPos.x -= movement * Time.deltaTime;

        switch (direction)
        { 
            case Direction.Left:
                angle += speed * Time.deltaTime;
                transform.position = new Vector2(radius * Mathf.Cos(angle / 180 * Mathf.PI), radius * Mathf.Sin(angle / 180 * Mathf.PI))
                    + new Vector2(startPos.x - radius, startPos.y);

                break;
            case Direction.Rihgt:
                angle -= speed * Time.deltaTime;
                transform.position = new Vector2(radius * Mathf.Cos(angle / 180 * Mathf.PI), radius * Mathf.Sin(angle / 180 * Mathf.PI))
                    + new Vector2(startPos.x -radius,startPos.y);

                break;
        }

        // Each check adds or subtracts 360 only once per frame.
        if (angle > 360.0f)
        {
            angle -= 360.0f;
        }

        if (angle < 0)
        {
            angle += 360.0f;
        }
    }
}
