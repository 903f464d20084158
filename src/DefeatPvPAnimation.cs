/*
 * Plays a Spine animation and forwards its events. Start gives the serialized SkeletonAnimation to
 * the base class as skAnima and starts the clip named "animation". Each Spine event goes to the
 * OnAimation delegate, if one is set, and is then logged.
 */
using System;
using UnityEngine;

public class DefeatPvPAnimation : SpineSortOrder
{
	void CreatePlayerInfo()
	{
		// Builds a player card under this object. It reads the second entry of
		// Global.pvpResultData.playerDatas, which UIDefeatPVPView.PVPFinish fills with the enemy's
		// data. Any exception is swallowed, so a failed lookup can leave the card partly filled.
		GameObject playerinfo = NGUITools.AddChild(this.gameObject,prefab_playerInfo);
		playerinfo.transform.localPosition = new Vector3(-118,54, 0);
		try
		{
			PlayerData p = Global.pvpResultData.playerDatas[1];
			UILabel name = playerinfo.transform.FindChild("name").GetComponent<UILabel>();
			name.text = p.name;
			  // Depth 100 draws the name and score labels above lower-depth widgets.
			  name.depth  = 100;
			UILabel score = playerinfo.transform.FindChild("score").GetComponent<UILabel>();
			score.text = p.score+"";
			 score.depth  = 100;
			 //普通头像
			UISprite head = playerinfo.transform.FindChild("head").GetComponent<UISprite>();
			head.spriteName = Jump.GetHeadById(p.headId);

			try
			{
				SectionData.ReSet();
			}catch(Exception){}
		}
		catch(Exception)
		{
		
		}
	}
    public GameObject prefab_playerInfo;
    public SkeletonAnimation animation;//所有的动画
	public override void Start()
	{
		skAnima = animation;
		ChangeAnimation("animation",false,1.0f);
	}
	public override  void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

        if (OnAimation != null)
        {
            OnAimation(state, trackIndex, e);
        }
        Debug.Log(state + ":" + e);
      
    }

}
