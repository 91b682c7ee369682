using UnityEngine;

/// <summary>
/// ギミック【ホーミング】
/// </summary>
public class GimmickHoming : GimmickBase
{

    /// <summary>
    /// 動作スピード
    /// </summary>
    [SerializeField]
    private float speed = 2.0f;

    /// <summary>
    /// すでにホーミングしてから計った時間
    /// </summary>
    private float totalTime;

    /// <summary>
    /// ホーミング可能最大時間
    /// </summary>
    [SerializeField]
    private float homingTime = 3.0f;

    private bool isHit;

    /// <summary>
    /// Start.
    /// </summary>
    public override void Start()
    {
        base.Start();
        // Needs a scene object named "Character" to home in on.
        target = GameObject.Find("Character");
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


        float speed = Time.deltaTime;
        totalTime += speed;
        // After homingTime seconds (3 by default) or any trigger contact, tracking ends and the
        // object falls straight down at speed.
        if (isHit || totalTime > homingTime)
        {
            transform.position += new Vector3(0.0f, -this.speed * speed, 0.0f);
        }
        else
        {
            // The direction is recomputed each frame, so it follows a moving target.
            Vector2 dir = (Vector2)(target.transform.position - transform.position).normalized;
            // Rotation points the local right axis at the target.
            transform.rotation = LookAt2D(transform, target.transform.position, Vector2.right);

            transform.position += new Vector3(dir.x * this.speed * speed, dir.y * this.speed * speed, 0.0f);
        }
    }

    /// <summary>
    /// ターゲットの方角
    /// </summary>
    /// <returns>The at2 d.</returns>
    /// <param name="self">Self.</param>
    /// <param name="target">Target.</param>
    /// <param name="forward">Forward.</param>
    private Quaternion LookAt2D(Transform self, Vector3 target, Vector2 forward)
    {
        // 差異点を求めて調整
        float diffPoint = GetForwardDiffPoint(forward);

        Vector3 direction = target - self.position;
        // Angle in degrees from +x; a target straight above gives 90.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        return Quaternion.AngleAxis(angle - diffPoint, Vector3.forward);
    }

    /// <summary>
    /// 角度補正
    /// </summary>
    /// <returns>The forward diff point.</returns>
    /// <param name="forward">Forward.</param>
    private float GetForwardDiffPoint(Vector2 forward)
    {

        // Exact component comparison of the boxed vectors; up gives 90, left 180, anything else 0.
        if (Equals(forward, Vector2.up))
        {
            return 90.0f;
        }
        else if (Equals(forward, Vector2.left))
        {
            return 180.0f;
        }
        return 0.0f;
    }

    /// <summary>
    /// On enter collider 2d.
    /// </summary>
    /// <param name="collided">Collided.</param>
    public void OnTriggerEnter2D(Collider2D collided)
    {
        // Any trigger contact, on any layer, ends homing for good.
        isHit = true;
    }
}
