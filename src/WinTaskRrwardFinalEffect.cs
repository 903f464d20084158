/*
 * Plays a reward fly-in on a given object. It grows to 1.2 scale over one second, then over one
 * more second moves to a fixed UI position while shrinking to 0.1, and finally invokes the
 * callback.
 */
using UnityEngine;
using System;

public class WinTaskRrwardFinalEffect : MonoBehaviour
{
    /// <summary>
    /// 特效执行完的回调动画
    /// </summary>
    private Action back;

    private Vector3 targetCoinPos = new Vector3(0, 450, 0);

    private Vector3 targetGemPos = new Vector3(110, 450, 0);

    private Vector3 targetPos;

    private GameObject go;

	void Start ()
	{
	
	}

	void Update () {
	
	}

    public void Begin(GameObject go, Action back, int type)
    {
        this.back = back;
        this.go = go;

        // Only Coin uses the coin target; every other type, not just Gem, goes to the gem
        // position.
        targetPos = type == (int) moneyType.Coin ? targetCoinPos : targetGemPos;

        TweenScale scale = TweenScale.Begin(go, 1, Vector3.one * 1.2f);
        scale.AddOnFinished(move);
    }

    /// <summary>
    /// 移动到UI图标的位置上
    /// </summary>
    public void move()
    {
        TweenPosition move = TweenPosition.Begin(go, 1, targetPos);
        TweenScale scale = TweenScale.Begin(go, 1, Vector3.one * 0.1f);
        move.AddOnFinished(finish);
    }

    /// <summary>
    /// 金币特效结束
    /// </summary>
    public void finish()
    {
        back();
    }
}
