/*
 * Builds a ring of child parts around this object in Start. Once activated, the whole group slides
 * left at speed until it has travelled interval units from where activation began. After that,
 * each part flies outward along its own angle at burstSpeed. The state moves from Holizontality to
 * Burst once and has no way back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ギミック【弾ける】
/// </summary>
public class GimmickBirst : GimmickBase
{
    /// <summary>
    /// 動作用列挙型
    /// </summary>
    private enum State
    {
        Holizontality,//横一列
        Burst,//弾ける
    }

    /// <summary>
    /// パーツ構造体
    /// </summary>
    private class PartsInfo
    {
        public float angle;//角度
        public GameObject go;//GO
    }

    /// <summary>
    /// 動作スピード
    /// </summary>
    [SerializeField]
    private float speed = 4.0f;

    /// <summary>
    /// 【弾ける】スピード
    /// </summary>
    [SerializeField]
    private float burstSpeed = 10.0f;

    /// <summary>
    /// Prefab
    /// </summary>
    [SerializeField]
    public GameObject prefab;

    /// <summary>
    /// 【弾ける】パーツの距離
    /// </summary>
    [SerializeField]
    private float radius = 2.0f;

    /// <summary>
    /// 【弾ける】パーツ数
    /// </summary>
    [SerializeField]
    private float partsNum = 0;

    /// <summary>
    /// 【弾ける】パーツまでの待機時間
    /// </summary>
    [SerializeField]
    private float interval = 5.0f;

    /// <summary>
    /// 初期起動地点
    /// </summary>
    private float startPosX;

    /// <summary>
    /// 動作可能かの判定
    /// </summary>
    private bool isFirst;

    /// <summary>
    /// 動作判別
    /// </summary>
    private State state;

    /// <summary>
    /// 【弾ける】パーツリスト
    /// </summary>
    private List<PartsInfo> partsList;

    /// <summary>
    /// Start.
    /// </summary>
    public override void Start()
    {
        base.Start();
        partsList = new List<PartsInfo>();
        isFirst = true;
        state = State.Holizontality;

        Vector2 pos = transform.position;
        for (int i = 0; i < partsNum; i++)
        {
            PartsInfo info = new PartsInfo();
            // Parts are spaced evenly: with partsNum 4 the angles are 0, 90, 180 and 270 degrees;
            // with the default partsNum 0 the loop is skipped and no parts exist.
            info.angle = (360.0f / partsNum) * i;
            //今のポジションを取得
            info.go = (GameObject)Instantiate(prefab, Vector2.zero, Quaternion.identity);
            info.go.transform.parent = transform;
            // Each part is set radius units from the object's world position along its angle, e.g.
            // radius 2 at 90 degrees puts it 2 units above.
            info.go.transform.position = pos + new Vector2(radius * Mathf.Cos(info.angle / 180 * Mathf.PI), radius * Mathf.Sin(info.angle / 180.0f * Mathf.PI));
            partsList.Add(info);
        }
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

        if (isFirst)
        {
            // startPosX is taken on the first active frame, not in Start, so the interval distance
            // counts from where sliding begins.
            startPosX = transform.position.x;
            isFirst = false;
        }

        switch (state)
        {
            case State.Holizontality:
                float speed = Time.deltaTime * this.speed;
                Vector2 op = (Vector2)transform.position;
                op -= new Vector2(speed, 0.0f);
                transform.position = op;

                if (startPosX - op.x > interval)
                {
                    state = State.Burst;
                    foreach (PartsInfo info in partsList)
                    {
                        // Parts on the right half, with an angle below 90 or above 270, get their
                        // x scale negated as the burst starts; parts at exactly 90 or 270 keep
                        // their scale.
                        if (info.angle < 90 || info.angle > 270)
                        {
                            info.go.transform.localScale = new Vector3(-info.go.transform.localScale.x, info.go.transform.localScale.y);
                        }
                    }
                }
                break;
            case State.Burst:
                // During the burst the parent stops moving, and each part's world position
                // advances along the cosine and sine of its angle, so a part at 180 degrees moves
                // left burstSpeed units per second.
                speed = Time.deltaTime * this.burstSpeed;
                foreach (PartsInfo info in partsList)
                {
                    Vector2 p = (Vector2)info.go.transform.position;
                    p += new Vector2(speed * Mathf.Cos(info.angle / 180 * Mathf.PI), speed * Mathf.Sin(info.angle / 180 * Mathf.PI));
                    info.go.transform.position = p;
                }
                break;
        }

    }
}
