/*
 * Once activated, moves the object back and forth for as long as it exists. Start turns movement
 * into a target along x or y. setGoTween chains an eased move to that local position, then to its
 * negative, each taking time seconds. The second tween's onComplete calls setGoTween again, which
 * builds a fresh chain, so the loop keeps going until OnDestroy destroys the current chain.
 */
using UnityEngine;

/// <summary>
/// ギミック【往復】
/// </summary>
public class GimmickRepetitive : GimmickBase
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
    /// 最大動作時間
    /// </summary>
    [SerializeField]
    private float time = 2.0f;

    /// <summary>
    /// 移動距離
    /// </summary>
    [SerializeField]
    private float movement = 2.0f;

    /// <summary>
    /// 移動ポジション
    /// </summary>
    private Vector2 movePos;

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

        // The argument is unused by setGoTween; the parameter exists only so the method matches
        // the onComplete callback it is also passed to.
        setGoTween(null);
    }

    /// <summary>
    /// Start.
    /// </summary>
    public override void Start()
    {
        base.Start();

        if (moveType == MoveType.Holizontality)
        {
            // With Holizontality and movement 2, the object travels to local (2, 0), then (-2, 0),
            // and repeats; the positions are absolute, not offsets from the start.
            movePos = new Vector2(movement, 0.0f);
        }
        else
        {
            movePos = new Vector2(0.0f, movement);
        }
    }

    /// <summary>
    /// GoTweenの作成
    /// </summary>
    /// <param name="tween">Tween.</param>
    private void setGoTween(AbstractGoTween tween)
    {
        GoTween tween1 = new GoTween(transform, time, new GoTweenConfig()
                                                         .localPosition(movePos, false)
                                                         .setEaseType(GoEaseType.QuadOut), null);

        GoTween tween2 = new GoTween(transform, time, new GoTweenConfig()
                                                         .localPosition(-movePos, false)
                                                         .setEaseType(GoEaseType.QuadOut)
                                                         .onComplete(setGoTween), null);

        // When called from onComplete, this destroys the chain that just finished before its
        // replacement is built.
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
