/*
 * On the first active frame, builds a Go tween chain with two steps. First the object eases its
 * local position by movement units, to the left or, for Verticality, upward, over time seconds.
 * Then, after a 1 second delay, its scale eases to twice its x scale over time seconds, and the
 * object is destroyed when that finishes. isGoTween keeps the chain from being built more than
 * once, and OnDestroy tears down a chain that is still running.
 */
using UnityEngine;

/// <summary>
/// ギミック【素】
/// </summary>
public class GimmickExplosion : GimmickBase
{
    /// <summary>
    /// 移動タイプ
    /// </summary>
    public enum MoveType
    {
        Holizontality,
        Verticality
    }

    /// <summary>
    /// 移動タイプ
    /// </summary>
    [SerializeField]
    private MoveType moveType;

    /// <summary>
    /// 動作スピード
    /// </summary>
    [SerializeField]
    private float time = 2.0f;

    /// <summary>
    /// 移動距離
    /// </summary>
    [SerializeField]
    private float movement = 2.0f;

    /// <summary>
    /// Goガーテンの可否
    /// </summary>
    private bool isGoTween;

    /// <summary>
    /// Goガーテン残骸
    /// </summary>
    private GoTweenChain goTweenChain;

    /// <summary>
    /// Update.
    /// </summary>
    void Update()
    {
        if (!IsUpdate() || isGoTween)
        {
            return;
        }
        isGoTween = true;

        // The distance is divided by the x scale, e.g. movement 2 at scale 0.5 becomes 4; the
        // field itself is overwritten, which happens once because of isGoTween.
        movement = movement / transform.localScale.x;
        Vector2 pos = transform.localPosition;

        if (moveType == MoveType.Holizontality)
        {
            pos -= new Vector2(movement, 0.0f);
        }
        else
        {
            pos += new Vector2(0.0f, movement);
        }

        GoTween tween1 = new GoTween(transform, time, new GoTweenConfig()
                                                         .localPosition(pos, false)
                                                         .setEaseType(GoEaseType.QuadOut), null);

        // Both scale axes take the x scale, so a non-uniform starting scale ends up uniform.
        GoTween tween2 = new GoTween(transform, time, new GoTweenConfig()
                                                         .scale(new Vector2(transform.localScale.x * 2, transform.localScale.x * 2), false)
                                                         .setEaseType(GoEaseType.QuadOut)
                                                         .setDelay(1.0f)
                                                         .onComplete((tween) =>
                                                                     {
                                                                         Destroy(gameObject);
                                                                     }), null);

        // Any earlier chain is destroyed before the new one replaces it, so at most one chain
        // belongs to this object.
        if (goTweenChain != null)
        {
            goTweenChain.destroy();
        }
        goTweenChain = new GoTweenChain().append(tween1).append(tween2);
        goTweenChain.play();
    }

    /// <summary>
    /// GameObjectの破棄
    /// </summary>
    void OnDestroy()
    {
        if (goTweenChain != null)
        {
            goTweenChain.destroy();
        }
    }
}
