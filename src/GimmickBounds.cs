using UnityEngine;

/// <summary>
/// ギミック【跳ねまくる】
/// </summary>
public class GimmickBounds : GimmickBase
{

    /// <summary>
    /// ベクトル
    /// </summary>
    [SerializeField]
    private Vector2 velocity;

    /// <summary>
    /// 跳ねる力
    /// </summary>
    [SerializeField]
    private float bounce = 0.0f;

    /// <summary>
    /// Start.
    /// </summary>
    public override void Start()
    {
        base.Start();
        // The starting velocity is applied at Start, whether or not IsUpdate has allowed
        // activation yet.
        rigidbody2D.velocity = (Vector2)velocity;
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

    }

    /// <summary>
    /// On enter collider 2d.
    /// </summary>
    /// <param name="collided">Collided.</param>
    public void OnTriggerEnter2D(Collider2D collided)
    {

        GameObject go = collided.gameObject;
        // Ground keeps the horizontal direction and flips the vertical one; bounce 0.8 turns (3,
        // -5) into (2.4, 4). Any other layer reverses both axes.
        string layerName = LayerMask.LayerToName(go.layer);
        Debug.Log("collid");
        //地面に触れたら
        if (layerName == "Ground")
        {
            //高速移動
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * bounce, rigidbody2D.velocity.y * -bounce);
        }
        else
        {
            //高速移動
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * -bounce, rigidbody2D.velocity.y * -bounce);
        }

    }
}
