/*
 * Copies the template tweens twp and dian onto every cube and dot at Awake so they all loop. Cubes
 * are offset 50 units apart in x and each item starts 0.25 s after the previous one, which makes
 * them move as a wave.
 */
using UnityEngine;


// 简介 
// 这个类是游戏开始头部状态转换 方块过渡 文字圆点 前后+固定间隔 交替动
public class LoadingAnimtion : MonoBehaviour {
	//Loading 上方闪烁的方块
	public GameObject[] cubeList;
	//方块交互转场动画
	public TweenPosition twp;
    //文字圆点转场动画
	public TweenAlpha dian;
	//Loading上方转换的圆点
	public GameObject[] dianlist;
	//Loading 提示文字
	public UILabel tips;
	void Awake()
	{
		 
		for(int n = 0; n < cubeList.Length; n++)
		{
			TweenPosition twPos = cubeList [n].AddComponent<TweenPosition> ();
			Vector3 vfrom=twp.from;
			Vector3 vto=twp.to;
			// Cube n is shifted n*50 units right and starts after 1.5+0.25n s: cube 2 moves 100
			// units over and begins at 2.0 s.
			vfrom.x += n * 50;
			vto.x += n * 50;
			twPos.from = vfrom;
			twPos.to = vto;
			twPos.style = UITweener.Style.Loop;
			twPos.delay = 1.5f+0.25f * n;
			twPos.duration = 3;
			twPos.animationCurve = twp.animationCurve;
		}

		for(int n = 0; n < dianlist.Length; n++)
		{
            TweenAlpha twAlpha = dianlist [n].AddComponent<TweenAlpha>();

			twAlpha.from = dian.from;
			twAlpha.to =dian.to;
			twAlpha.style = UITweener.Style.Loop;
			// Dots start earlier than the cubes, at 1.0+0.25n s: dot 2 begins at 1.5 s.
			twAlpha.delay = 1.0f+0.25f * n;
			twAlpha.duration = 3;
			twAlpha.animationCurve = dian.animationCurve;
		}
	}

	void Update () {

	}
}
