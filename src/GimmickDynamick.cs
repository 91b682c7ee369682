/*
 * Once activated, moves the object each frame at speed units per second in one of five fixed
 * directions set in the Inspector.
 */
using UnityEngine;

/// <summary>
/// ギミック【ダッシュする】
/// </summary>
public class GimmickDynamick : GimmickBase
{
    /// <summary>
    /// 方角の種類
    /// </summary>
    public enum Direction
    {
        Holizontality,
        VerticalityUp,
        VerticalityDown,
        DiagonallyUp,
        DiagonallyDown
        
        }

    /// <summary>
    /// 動作スピード
    /// </summary>
    [SerializeField]
    private float speed = 2.0f;

    /// <summary>
    /// 進行方角
    /// </summary>
    [SerializeField]
    private Direction direction;

    /// <summary>
    /// Update.
    /// </summary>
    void Update()
    {
        
        
        if (!IsUpdate())
        {
            return;
        }

        // This local holds only the frame time, and each case multiplies it by the speed field.
        float speed = Time.deltaTime;
        Vector2 op = (Vector2)transform.position;
        switch (direction)
        { 
        // Horizontal movement is to the left, toward decreasing x.
        case Direction.Holizontality:
                op -= new Vector2(speed * this.speed, 0.0f);
            break;

            case Direction.VerticalityUp:
                op += new Vector2(0.0f, speed * this.speed);
                break;

            case Direction.VerticalityDown:
                op -= new Vector2(0.0f, speed * this.speed);
                break;

            case Direction.DiagonallyUp:
                // Subtracting (s, -s) moves left and up, while DiagonallyDown subtracts (s, s) to
                // move left and down. Both diagonals move s on each axis, so their total speed is
                // about 1.41 times speed.
                op -= new Vector2(speed * this.speed,-speed * this.speed);
                break;

            case Direction.DiagonallyDown:
                op -= new Vector2(speed * this.speed, speed * this.speed);
                break;
        }
        // Converting the Vector2 back to Vector3 sets z to 0.
        transform.position = (Vector3)op; 
    }
}
