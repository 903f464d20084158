/*
 * Drives one tile of the match grid: its Spine visual, an optional item icon, a chain overlay and
 * its removal. The stage reaches a star through stage.stars[row][col]. Mark and TouchBombBoom set
 * transAction across the grid, recursing through bombs, and Remove later acts on that mark: it
 * spawns effects, adds score and destroys the object when the blast or merge move ends. Moves run
 * through iTween, whose completion callbacks set isMoveOver, and recolouring or a delayed item
 * clears isActive until it finishes; IsActive needs both. The GameObject's name follows the prefab
 * path, and colour and special-star checks read that name.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

// ############################################################
// ############################################################
public class Star : MonoBehaviour
{
	Brush brush;
	/// <summary>
	/// Prefab name of the laser spawned by Remove: "lazer_" plus the bomb item type.
	/// </summary>
	public string lazerName = string.Empty;
	
	/// <summary>
	/// When set, Remove slides this star onto the target and destroys it instead of blasting;
	/// AddItem, RemoveChain and the pending-item path clear it.
	/// </summary>
	public Star becomeItemStarTarget = null;
	
	/// <summary>
	/// Indices into stage.stars[row][col] and into the stage's iron-block and ice lookups.
	/// </summary>
	public int row;//行
	public int col;//列
	/// <summary>
	/// False while an iTween move runs; OnMoveOver or OnDropOver sets it back to true.
	/// </summary>
	public bool isMoveOver;
	/// <summary>
	/// Position the star returns to after a MoveToFail bounce.
	/// </summary>
	Vector3 moveFailStart;
	Vector3 moveTarget;
	
	GameObject hint;
	SpinePlayOnce spinePlayOnce = null;
	public ItemInfo itemInfo;
	/// <summary>
	/// Item this star turns into 0.6 seconds after Remove; none means plain removal.
	/// </summary>
	ItemType willItem = ItemType.none;
	SkeletonAnimation skeletonAnimation;
	
	public Stage stage;
	
	public bool ignoreCheck;//无视检查，用在能与任意星星配对的特殊星星上
	List<Star> markBombSame;//并行标记星星
	public RemoveEffect removeEffect = RemoveEffect.none;
	/// <summary>
	/// Holds none, remove or changeColor; Mark and SetWillColor set it and won't overwrite an
	/// existing mark, which also stops mark recursion.
	/// </summary>
	public StarTransAction transAction = StarTransAction.none;
	/// <summary>
	/// Colour id offset by 1000, e.g. 1003 for colour 3; it builds the path "star_1003" and the
	/// brush colour index.
	/// </summary>
	public int changeColorId;
	/// <summary>
	/// Fall, missile and primer stars set this to -1, so Remove records no starRemoved entry for
	/// them.
	/// </summary>
	public int currColorId;//星星默认颜色号，初始化时设置。
	
	/// <summary>
	/// Spine prefab instance under starTransform; curItem below is the icon under itemTransform.
	/// </summary>
	GameObject curStar;
	GameObject curItem;
	
	/// <summary>
	/// Prefab name loaded by ChangeStar and copied to gameObject.name.
	/// </summary>
	public string path;
	public Transform itemTransform;
	public Transform starTransform;
	public Transform chainTransform;

	/// <summary>
	/// Set once a shock animation ends; from then on OnAnimationEvent ignores every event.
	/// </summary>
	bool spineOver = false;
	/// <summary>
	/// Remove and ForceRemove choose its effect; MakeAfterShockOver reads it to decide what, if
	/// anything, to spawn.
	/// </summary>
	ShockOver shockOver;

	/// <summary>
	/// Non-null while a chain overlays the star; IsUnderChain reads only this.
	/// </summary>
	Chain chain;
	
	/// <summary>
	/// Cleared while the brush paints, during the item delay and while removing; the matching
	/// callback restores it.
	/// </summary>
	bool isActive = true;

	float orignalZ;//初始Z坐标，配合异常点击时的星星下降动作

	float stepShameZ = -5f;//异常点击时下降的z坐标值

	/// <summary>
	/// Added on each Remove that has a pending item; its event runs OnWillBecomeItemTimeUp.
	/// </summary>
	TimeDelay timeDelay;

	// ############################################################
	// ############################################################
	void Start()
	{
		// These are created here, before the first frame, and Mark, Remove and ForceRemove rely on
		// them. orignalZ is captured so ResumeZ can undo the shame drop.
		markBombSame = new List<Star>();
		shockOver = new ShockOver();
		orignalZ = transform.position.z;
	}
	
	// ############################################################
	// ############################################################
	public void ChangeStar()
	{
		// Swaps the visual for the prefab named by path. It drops the old instance and unhooks its
		// event handler first, so the old skeleton's events stop reaching this star.
		if(curStar){
			GameObject.Destroy(curStar);
		}
		curStar = null;
		
		if(skeletonAnimation != null){
			skeletonAnimation.state.Event -= OnAnimationEvent;
		}
		
		// The name must follow path because isNormalStar and GetColorId read gameObject.name; e.g.
		// path "star_1002" gives colour 2.
		base.gameObject.name = path;
		GameTool.LoadPrefabAsGameObject(ref curStar, path, starTransform);
		skeletonAnimation = curStar.GetComponent<SkeletonAnimation>();
		
		skeletonAnimation.state.Event += OnAnimationEvent;
		curStar.transform.localPosition = Vector3.zero;
		// Undoes the 4x speed that PlayShock may have set.
		skeletonAnimation.timeScale = 1f;
	}
	
	// ############################################################
	// ############################################################
	public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		// An "end" event during move, drop or shame returns the star to the looping idle "adle"
		// and restores z. A finished shock only sets spineOver.
		if(spineOver) return;
		if(e.ToString() == "end"//这是Spine中进行时间命名的事件
		   && (state.ToString() == "move" || state.ToString() == "drop" || state.ToString() == "shame"))
		{
			ChangeAnimation("adle", true);
			ResumeZ();
		}
		else if(state.ToString() == "shock" && e.ToString() == "end")
		{
			spineOver = true;
		}
	}
	
	// ############################################################
	// ############################################################
	void MakeAfterShockOver()
	{
		// Spawns the post-removal effect chosen in shockOver: a glow carrying 333 power to
		// stage.lPow in 0.5 s, or a coin carrying shockOver.score. Both appear at z minus 20, and
		// none spawns nothing.
		if(shockOver == null){
			return;
		}
		switch(shockOver.effect){
		case OnShockOverEffect.flyGlowToPowerBar:
			GameObject glow = null;
			GameTool.LoadPrefabAsGameObject(ref glow, "glowToPowerBar");
			glow.transform.position = transform.position + new Vector3(0f, 0f, -20f);
			GlowToPowerBar glowC = glow.GetComponent<GlowToPowerBar>();
			glowC.bar = stage.lPow;
			glowC.v3Target = glowC.bar.transform.position + new Vector3(0f, 0f, -100f);
			glowC.value = 333f;
			glowC.moveTime = 0.5f;
			break;
		case OnShockOverEffect.flyCoin:
			GameObject coinObj = null;
			GameTool.LoadPrefabAsGameObject(ref coinObj, "Coin");
			coinObj.transform.position = transform.position + new Vector3(0f, 0f, -20f);
			CoinFly coinCt = coinObj.GetComponent<CoinFly>();
			coinCt.score = shockOver.score;
			coinCt.stage = stage;
			break;
		}
	}
	
	// ############################################################
	// ############################################################
	void ResumeZ()
	{
		// Restores the z captured in Start, undoing the stepShameZ offset from PlayShame.
		Vector3 pos = transform.position;
		pos.z = orignalZ;
		transform.position = pos;
	}
	
	// ############################################################
	// ############################################################
	public void PlayShame()
	{
		// Only normal stars react. Shame plays starRemove1 once and lowers z by stepShameZ (-5)
		// until a move, drop, idle or shame end calls ResumeZ; any chain shakes too.
		if(isNormalStar()){
			ChangeAnimation("shame");
			// play sound
			GameObject obj = null;
			GameTool.LoadPrefabAsGameObject(ref obj, "soundPlay");
			AudioPlay ap = obj.GetComponent<AudioPlay>();
			ap.soundFile = "starRemove1";
			ap.loop = false;
			
			Vector3 pos = transform.position;
			pos.z = orignalZ + stepShameZ;
			transform.position = pos;

			if(IsUnderChain()){
				chain.Shame();
			}
		}
	}
	
	// ############################################################
	// ############################################################
	public void PlayMove()
	{
		// A move starts only from idle, so a running shock, drop or shame is not cut off.
		if(isNormalStar() && skeletonAnimation.AnimationName == "adle"){
			ChangeAnimation("move");
			ResumeZ();
		}
	}
	
	// ############################################################
	// ############################################################
	public void AddBrokenEffect()
	{
		if(isNormalStar()){
			// Prefab name from the colour, e.g. colour 3 gives "broken_1003".
			int id = 1000 + GetColorId();
			GameObject broken = null;
			GameTool.LoadPrefabAsGameObject(ref broken, "broken_" + id.ToString());
			broken.transform.position = transform.position + new Vector3(0f, 0f, -30f);
		}
	}
	
	// ############################################################
	// ############################################################
	public void PlayShock()
	{
		if(isNormalStar()){
			// Runs the shock at four times speed; ChangeStar sets timeScale back to 1.
			skeletonAnimation.timeScale = 4f;
			ChangeAnimation("shock");
			ResumeZ();
		}
	}
	
	// ############################################################
	// ############################################################
	public void PlayAdle()
	{
		if(isNormalStar()){
			ChangeAnimation("adle", true);
			ResumeZ();
		}
	}
	
	// ############################################################
	// ############################################################
	public bool isNormalStar()
	{
		// A star counts as normal unless its name is one of the three special prefabs set by
		// BecomeFallStar, BecomeMissileStar and BecomePrimerStar.
		return (gameObject.name != "star_Missile" && gameObject.name != "star_Primer" && gameObject.name != "star_Fall");
	}
	
	// ############################################################
	// ############################################################
	public bool IsActive()
	{
		return (isMoveOver && isActive);
	}
	
	// ############################################################
	// ############################################################
	public void AIFighterMakeFlyItem()
	{
		// The AI steals the item. Bombs are just discarded. Food and power items fly to the AI
		// fighter, while weapon, poison, fist and magnet-type items fly at the human fighter; the
		// magnet group drains its power bar through a negated value. The icon is removed in every
		// case that has an item.
		if(!itemInfo){
			return;
		}
		if(itemInfo.type.ToString().StartsWith("bomb")){
			RemoveGoItem();
		}else{
			GameObject fly = null;
			switch(itemInfo.type){
			case ItemType.pizza:
			case ItemType.chicken:
			case ItemType.burger:
				fly = FlyItem.FlyHpBarItem(stage, transform.position, itemInfo.type, stage.GetAIFighter(), itemInfo.value);
				break;
			case ItemType.battery:
			case ItemType.thunder:
			case ItemType.nuclear:
				fly = FlyItem.FlyPowerBarItem(stage, transform.position, itemInfo.type, stage.GetAIFighter(), itemInfo.value);
				break;
			case ItemType.baseball:
			case ItemType.mace:
			case ItemType.ninja:
				fly = FlyItem.FlyWeaponItem(stage, transform.position, itemInfo.type, stage.GetHumenFighter(), itemInfo.value);
				break;
			case ItemType.poison:
			case ItemType.injector:
			case ItemType.dart:
				fly = FlyItem.FlyPoisonItem(stage, transform.position, itemInfo.type, stage.GetHumenFighter(), itemInfo.timeSec, itemInfo.value);
				break;
			case ItemType.fist:
			case ItemType.nunchakus:
			case ItemType.hammer:
				fly = FlyItem.FlyFistItem(stage, transform.position, itemInfo.type, stage.GetHumenFighter(), itemInfo.timeSec);
				break;
			case ItemType.magnet:
			case ItemType.cleaner:
			case ItemType.jammer:
				fly = FlyItem.FlyPowerBarItem(stage, transform.position, itemInfo.type, stage.GetHumenFighter(), -itemInfo.value);
				break;
			}
			RemoveGoItem();
		}
	}
	
	// ############################################################
	// ############################################################
	public void OnAIFighterGlowInTouch(GlowType type)
	{
		switch(type){
		case GlowType.stealAndUseItem://AI抢夺玩家道具
			AIFighterMakeFlyItem();
			break;
		case GlowType.addChain:
			AddChain();
			break;
		case GlowType.addIce:
			stage.CreateIceCube(row, col);
			break;
		case GlowType.addIronBlock:
			List<Star> starsWithBlock = stage.FindStarWithBlock(stage.GetStarsList());
			// Iron blocks are capped: with three or more already on the board, this glow does
			// nothing.
			if(starsWithBlock.Count >= 3){
				return;
			}
			stage.CreateIronBlock(row, col);
			stage.OnCheckRefresh();
			break;
		case GlowType.destroyItem:
			DestroyItem();
			break;
		}
	}
	
	// ############################################################
	// ############################################################
	public void AddChain()
	{
		// At most one chain per star; a second call is ignored.
		if(chain != null){
			return;
		}
		GameObject obj = null;
		GameTool.LoadPrefabAsGameObject(ref obj, "chain", chainTransform);
		chain = obj.GetComponent<Chain>();
		obj.transform.localPosition = Vector3.zero;
	}
	
	// ############################################################
	// ############################################################
	public void ChangeColor()
	{
		// Starts recolouring. The brush plays at z minus 20 with colorIndex changeColorId - 1000
		// (1004 gives 4). Its notice event swaps the prefab mid-animation through
		// OnBrushNoticeChangeColor, and its over event reactivates the star. transAction is
		// cleared so the star can be marked again.
		transAction = StarTransAction.none;
		GameObject obj = null;
		GameTool.LoadPrefabAsGameObject(ref obj, "brush");
		Vector3 pos = obj.transform.position;
		pos.x = transform.position.x;
		pos.y = transform.position.y;
		pos.z = transform.position.z - 20f;
		obj.transform.position = pos;
		brush = obj.GetComponent<Brush>();
		brush.colorIndex = changeColorId - 1000;
		brush.OnNoticeChangeColor += OnBrushNoticeChangeColor;
		isActive = false;
		brush.OnOver += OnBrushOver;
	}
	
	// ############################################################
	// ############################################################
	void OnBrushNoticeChangeColor()
	{
		// e.g. changeColorId 1004 loads the prefab "star_1004".
		path = "star_" + changeColorId.ToString();
		ChangeStar();
	}
	
	// ############################################################
	// ############################################################
	void OnBrushOver()
	{
		brush.OnOver -= OnBrushOver;
		isActive = true;
	}
	
	// ############################################################
	// ############################################################
	public void RemoveChain()
	{
		// Breaks the chain but keeps the star: it records the blocker, advances the chain
		// condition, clears stage.touchLock and adds the chain's blockSingle score.
		transAction = StarTransAction.none;
		if(chain != null){
			becomeItemStarTarget = null;
			chain.Brake();
			chain = null;
			stage.achievement.blockerRemoved.Add(BlockerType.chain);
			stage.BannerPlusConditonCount(ConditionType.chain, 1);
			stage.touchLock = 0;
			// Any exception from this lookup or from AddScore is swallowed, so a missing entry
			// just gives no score.
			try{
				stage.AddScore(stage.stageCondition.blockSingle[BlockerType.chain.ToString()]);
			}catch{
			}
		}
	}
	
	// ############################################################
	// ############################################################
	public void ForceRemove()
	{
		// Destroys at once with no score or shock effect. The blast has no over event, so
		// OnBlastOver never runs for it; ForceRemoveByGlow also leaves shards and clears chain and
		// ice.
		shockOver.effect = OnShockOverEffect.none;
		RemoveGoItem();
		CreateBlast(false);
		GameObject.Destroy(base.gameObject);
	}
	
	// ############################################################
	// ############################################################
	public void ForceRemoveByGlow() 
	{
		shockOver.effect = OnShockOverEffect.none;
		RemoveGoItem();
		CreateBlast(false);
		AddBrokenEffect();
		if(IsUnderChain()){
			chain.Brake();
			chain = null;
		}
		if(IsUnderIceCube()){
			stage.RemoveIceCube(row, col);
		}
		GameObject.Destroy(base.gameObject);
	}
	
	// ############################################################
	// ############################################################
	public void SetWillItem(ItemType type)
	{
		// none is ignored, so a pending item is cleared only in OnWillBecomeItemTimeUp.
		if(type != ItemType.none){
			willItem = type;
		}
	}
	
	// ############################################################
	// ############################################################
	public ItemType GetWillItem()
	{
		return willItem;
	}
	
	// ############################################################
	// ############################################################
	public void Remove(int score, bool flyCoin, bool flyGlow = false)
	{
		// Ice is always cleared. A chained star only loses its chain and stays on the board,
		// though a pending item still appears after the 0.6 s delay.
		if(IsUnderIceCube()){
			PlayAdle();
			stage.RemoveIceCube(row, col);
		}
		if(IsUnderChain()){
			RemoveChain();
			PlayAdle();
			transAction = StarTransAction.none;
			if(willItem != ItemType.none){
				isActive = false;
				timeDelay = this.gameObject.AddComponent<TimeDelay>();
				timeDelay.delaySeconds = 0.6f;
				timeDelay.OnTimeUpEvent += 	OnWillBecomeItemTimeUp;
			}
			becomeItemStarTarget = null;
		}else{
			isActive = false;
			// Without flyCoin the score is added now. With flyCoin and a score above zero, a coin
			// carries it after the shock; with flyCoin and zero or less, nothing is scored and the
			// effect is left unchanged. flyGlow overrides both with the power-bar glow.
			if(!flyCoin){
				shockOver.effect = OnShockOverEffect.none;
				stage.AddScore(score);
			}else if(flyCoin && score > 0){
				shockOver.effect = OnShockOverEffect.flyCoin;
				shockOver.score = score;
			}
			if(flyGlow){
				shockOver.effect = OnShockOverEffect.flyGlowToPowerBar;
			}
			if(itemInfo){
				// Hidden now; the icon itself goes when the star is destroyed.
				itemInfo.renderer.enabled = false;
				if(itemInfo.type.ToString().StartsWith("bomb"))
				{
					if(itemInfo.type == ItemType.bomb_same){//并行爆炸要延迟爆炸的时间，因为会多次爆炸
						// One glow flies to each star that Mark collected into markBombSame.
						for(int i=0; i<markBombSame.Count; ++i){
							GameObject glow = null;
							GameTool.LoadPrefabAsGameObject(ref glow, "glowBase");
							glow.transform.position = transform.position + new Vector3(0f, 0f, -2f);
							GlowBase glowComp = glow.GetComponent<GlowBase>();
							glowComp.targetStar = markBombSame[i];
							glowComp.moveTime = 0.4f;
						}
					}else{
						// Other bombs spawn a laser named from the type, e.g. bomb_cross gives
						// "lazer_bomb_cross".
						lazerName = "lazer_" + itemInfo.type.ToString();
						GameObject lazer = null;
						GameTool.LoadPrefabAsGameObject(ref lazer, lazerName);
						Vector3 pos = lazer.transform.position;
						pos.x = transform.position.x;
						pos.y = transform.position.y;
						pos.z = transform.position.z - 20f;
						lazer.transform.position = pos;
					}
				}else{
					//item up
					GameObject flyItem = null;
					// Items the player clears work for the player: food and power fly to the human
					// fighter, and attacks fly at the AI fighter only while it lives. Only flights
					// actually created are added to stage.flyItems.
					switch(itemInfo.type){
					case ItemType.pizza:
					case ItemType.chicken:
					case ItemType.burger:
						flyItem = FlyItem.FlyHpBarItem(stage, transform.position, itemInfo.type, stage.GetHumenFighter(), itemInfo.value);
						break;
					case ItemType.battery:
					case ItemType.thunder:
					case ItemType.nuclear:
						flyItem = FlyItem.FlyPowerBarItem(stage, transform.position, itemInfo.type, stage.GetHumenFighter(), itemInfo.value);
						break;
					case ItemType.baseball:
					case ItemType.mace:
					case ItemType.ninja:
						if(!stage.GetAIFighter().isLive){
							break;
						}
						flyItem = FlyItem.FlyWeaponItem(stage, transform.position, itemInfo.type, stage.GetAIFighter(), itemInfo.value);
						break;
					case ItemType.poison:
					case ItemType.injector:
					case ItemType.dart:
						if(!stage.GetAIFighter().isLive){
							break;
						}
						flyItem = FlyItem.FlyPoisonItem(stage, transform.position, itemInfo.type, stage.GetAIFighter(), itemInfo.timeSec, itemInfo.value);
						break;
					case ItemType.fist:
					case ItemType.nunchakus:
					case ItemType.hammer:
						if(!stage.GetAIFighter().isLive){
							break;
						}
						flyItem = FlyItem.FlyFistItem(stage, transform.position, itemInfo.type, stage.GetAIFighter(), itemInfo.timeSec);
						break;
					case ItemType.magnet:
					case ItemType.cleaner:
					case ItemType.jammer:
						if(!stage.GetAIFighter().isLive){
							break;
						}
						flyItem = FlyItem.FlyPowerBarItem(stage, transform.position, itemInfo.type, stage.GetAIFighter(), -itemInfo.value);
						break;
					}
					if(flyItem != null){
						stage.flyItems.Add(flyItem);
					}
				}
				// Item score comes from blockSingle keyed by the type name; failures are swallowed
				// as in RemoveChain.
				stage.achievement.itemUsed.Add(itemInfo.type);
				try{
					stage.AddScore(stage.stageCondition.blockSingle[itemInfo.type.ToString()]);
				}catch{
				}
			}
			if(currColorId != -1){
				stage.achievement.starRemoved.Add(currColorId);
			}
			// There are three endings. A pending item keeps the star and converts it after 0.6 s.
			// A merge target makes the star slide there over 0.5 s and be destroyed in
			// OnTogetherOver. Otherwise normal stars shock, every star blasts, and OnBlastOver
			// destroys the object.
			if(willItem != ItemType.none){
				isActive = false;
				timeDelay = this.gameObject.AddComponent<TimeDelay>();
				timeDelay.delaySeconds = 0.6f;
				timeDelay.OnTimeUpEvent += 	OnWillBecomeItemTimeUp;
				becomeItemStarTarget = null;
			}else{
				if(becomeItemStarTarget != null){
					// Collider off so a star being removed takes no more touches.
					collider.enabled = false;
					MoveTo(becomeItemStarTarget.transform.position, 0.5f, "OnTogetherOver");
				}else{
					if(isNormalStar()){
						// do shock
						collider.enabled = false;
						PlayShock();
						MakeAfterShockOver();//当停止时飞量子显示分数	
					}
					CreateBlast(true);
				}
			}
		}
	}
	
	// ############################################################
	// ############################################################
	void OnTogetherOver()
	{
		isActive = true;
		try{
			GameObject.Destroy(base.gameObject);
		}catch{}
	}
	
	// ############################################################
	// ############################################################
	void BecomeItem(ItemInfo item)
	{
		// Replaces the icon with the new item and plays the merge effect at z minus 20.
		RemoveGoItem();
		AddItem(item);
		CreateTogether();
	}
	
	// ############################################################
	// ############################################################
	void OnWillBecomeItemTimeUp(object sender)
	{
		// The temporary ItemInfo only carries the type; AddItem copies it onto a new component on
		// the icon, and the temporary one is destroyed right after. timeSec and value stay at the
		// component's defaults.
		timeDelay.OnTimeUpEvent -= OnWillBecomeItemTimeUp;
		ItemInfo item = this.gameObject.AddComponent<ItemInfo>();
		item.type = willItem;
		BecomeItem(item);
		willItem = ItemType.none;
		transAction = StarTransAction.none;
		isActive = true;
		PlayAdle();
		Destroy(item);
	}
	
	// ############################################################
	// ############################################################
	void OnBlastOver()
	{
		// Runs when the blast from Remove finishes: it leaves the shards and destroys the star.
		isActive = true;
		try{
			AddBrokenEffect();
			GameObject.Destroy(base.gameObject);
		}catch{}
	}
	
	// ############################################################
	// ############################################################
	public bool IsItemType(ItemType type)
	{
		if(this.itemInfo == null){
			return false;
		}
		return (this.itemInfo.type == type);
	}
	
	// ############################################################
	// ############################################################
	public void StartHint()
	{
		// One hint at a time; StopHint destroys it.
		if(hint != null){
			return;
		}
		GameTool.LoadPrefabAsGameObject(ref hint, "hint");
		Vector3 pos = hint.transform.position;
		pos.x = transform.position.x;
		pos.y = transform.position.y;
		pos.z = transform.position.z - 20f;
		hint.transform.position = pos;
	}
	
	// ############################################################
	// ############################################################
	public void StopHint()
	{
		// The field keeps its reference after Destroy, but Unity's == reports destroyed objects as
		// null, so StartHint can create a new hint.
		if(hint != null){
			GameObject.Destroy(hint);
		}
	}
	
	// ############################################################
	// ############################################################
	public void MoveToFail(Vector3 target, float time = 0.2f)
	{
		// Bounce for an invalid move: the star goes to target, then OnMoveFailOver sends it back
		// to moveFailStart. isMoveOver turns true only when the return ends.
		isMoveOver = false;
		moveFailStart = transform.position;
		iTween.MoveTo(gameObject, iTween.Hash("position", target, 
			"time", time, 
			"oncomplete", "OnMoveFailOver", 
			"oncompletetarget", gameObject));
	}
	
	// ############################################################
	// ############################################################
	public void MoveTo(Vector3 target, float time = 0.4f, string overString = "OnMoveOver")
	{
		// iTween calls the method named by overString on this object when done (OnMoveOver by
		// default; Remove passes OnTogetherOver), so these callbacks must keep their names.
		moveTarget = target;
		isMoveOver = false;
		iTween.MoveTo(gameObject, iTween.Hash("easeType", iTween.EaseType.easeInCubic,
			"position", target, 
			"time", time, 
			"oncomplete", overString, 
			"oncompletetarget", gameObject));
	}
	
	// ############################################################
	// ############################################################
	public void Drop(Vector3 target, float time = 0.4f, string overString = "OnDropOver")
	{
		// Same as MoveTo, but the default callback OnDropOver also plays the landing animation.
		moveTarget = target;
		isMoveOver = false;
		iTween.MoveTo(gameObject, iTween.Hash("easeType", iTween.EaseType.easeInCubic,
			"position", target, 
			"time", time, 
			"oncomplete", overString, 
			"oncompletetarget", gameObject));
	}
	
	// ############################################################
	// ############################################################
	void OnMoveFailOver()
	{
		MoveFailBack(moveFailStart);
	}
	
	// ############################################################
	// ############################################################
	void MoveFailBack(Vector3 target, float time = 0.2f, string overString = "OnMoveOver")
	{
		isMoveOver = false;
		iTween.MoveTo(gameObject, iTween.Hash("position", target, 
			"time", time, 
			"oncomplete", overString, 
			"oncompletetarget", gameObject));
	}
	
	// ############################################################
	// ############################################################
	void OnDropOver()
	{
		isMoveOver = true;
		PlayDrop();
	}
	
	// ############################################################
	// ############################################################
	void OnMoveOver()
	{
		isMoveOver = true;
	}
	
	// ############################################################
	// ############################################################
	void PlayDrop()
	{
		// Landing bounce; a chain on the star drops with it.
		if(isNormalStar()){
			ChangeAnimation("drop");
			ResumeZ();
			if(IsUnderChain()){
				chain.Drop();
			}
		}
	}
	
	// ############################################################
	// ############################################################
	void CreateBlast(bool hasOverEvent = false)
	{
		// Explosion at z minus 20. Only when hasOverEvent is set does its end call OnBlastOver and
		// destroy this star.
		GameObject blast = null;
		GameTool.LoadPrefabAsGameObject(ref blast, "blast2");
		Vector3 pos = blast.transform.position;
		pos.x = transform.position.x;
		pos.y = transform.position.y;
		pos.z = transform.position.z - 20f;
		blast.transform.position = pos;
		if(hasOverEvent){
			spinePlayOnce = blast.GetComponent<SpinePlayOnce>();
			spinePlayOnce.OnPlayOverEvent += OnBlastOver;
		}
	}
	
	// ############################################################
	// ############################################################
	void CreateTogether()
	{
		GameObject blast = null;
		GameTool.LoadPrefabAsGameObject(ref blast, "itemTogether");
		Vector3 pos = blast.transform.position;
		pos.x = transform.position.x;
		pos.y = transform.position.y;
		pos.z = transform.position.z - 20f;
		blast.transform.position = pos;
	}
	
	// ############################################################
	// ############################################################
	public void PutOnItem(ItemInfo item)
	{
		// Replaces any icon with the given item and plays a blast that does not destroy the star.
		RemoveGoItem();
		AddItem(item);
		CreateBlast();
	}
	
	// ############################################################
	// ############################################################
	public void DestroyItem()
	{
		RemoveGoItem();
		CreateBlast();
	}
	
	// ############################################################
	// ############################################################
	public void AddItem(ItemInfo item)
	{
		// Special stars take no items. Missile and primer items turn the star into that special
		// star instead of showing an icon.
		if(!isNormalStar()){
			return;
		}
		
		if(item.type == ItemType.missile){
			BecomeMissileStar();
		}else if(item.type == ItemType.primer){
			BecomePrimerStar();
		}else{
			RemoveGoItem();
			ignoreCheck = false;
			GameTool.LoadPrefabAsGameObject(ref curItem, "item_ico_" + item.type.ToString(), itemTransform);
			// Copies the fields into a new ItemInfo on the icon, so the caller's component can be
			// destroyed afterwards. ignoreCheck is reset so the star matches by colour again.
			ItemInfo info = curItem.AddComponent<ItemInfo>();
			info.type = item.type;
			info.timeSec = item.timeSec;
			info.value = item.value;
			itemInfo = info;
			curItem.transform.localPosition = new Vector3(0f, 0f, -8f);
		}
		becomeItemStarTarget = null;
	}
	
	// ############################################################
	// ############################################################
	public void RemoveGoItem()
	{
		if(curItem != null){
			// Hidden first because Destroy only takes effect at the end of the frame. itemInfo is
			// cleared even without an icon, so IsItemType returns false.
			curItem.renderer.enabled = false;
			GameObject.Destroy(curItem);
			curItem = null;
		}
		itemInfo = null;
	}
	
	// ############################################################
	// ############################################################
	public void BecomeFallStar()
	{
		RemoveGoItem();
		// Special stars match anything through ignoreCheck and report colour -1, and their name
		// makes isNormalStar false.
		path = "star_Fall";
		ChangeStar();
		ignoreCheck = true;
		currColorId = -1;
	}
	
	// ############################################################
	// ############################################################
	public void BecomeMissileStar()
	{
		RemoveGoItem();
		path = "star_Missile";
		ChangeStar();
		ignoreCheck = true;
		currColorId = -1;
	}
	
	// ############################################################
	// ############################################################
	public void BecomePrimerStar()
	{
		RemoveGoItem();
		path = "star_Primer";
		ChangeStar();
		ignoreCheck = true;
		currColorId = -1;
	}
	
	// ############################################################
	// ############################################################
	public void TouchBombBoom()
	{
		// Marks the 3x3 block around the star plus one more cell beyond it in each straight
		// direction. At row 4, col 4 that is rows 3..5 by cols 3..5, plus rows 2..6 of col 4 and
		// cols 2..6 of row 4; cells outside the grid are skipped. The star itself is only set to
		// remove.
		if(IsUnderIceCube()){
			stage.RemoveIceCube(row, col);
		}
		transAction = StarTransAction.remove;
		int r = row - 1;
		int c = col - 1;
		for(int i=0; i<3; ++i){//row
			if(r+i<0 || r+i>=stage.m_height){
				continue;
			}
			for(int j=0; j<3; ++j){//col
				if(c+j<0 || c+j>=stage.m_width){
					continue;
				}
				Star star = stage.stars[r+i][c+j];
				if(star == null || star == this){
					continue;
				}
				star.Mark();
			}
		}
		r = row - 2;
		c = col - 2;
		
		for(int i=r; i<=r+4; ++i){
			if(i<0 || i>=stage.m_height){
				continue;
			}
			Star star = stage.stars[i][col];
			if(star == null || star == this){
				continue;
			}
			star.Mark();
		}
		
		for(int i=c; i<=c+4; ++i){
			if(i<0 || i>=stage.m_width){
				continue;
			}
			Star star = stage.stars[row][i];
			if(star == null || star == this){
				continue;
			}
			star.Mark();
		}
	}
	
	// ############################################################
	// ############################################################
	public void NuclearBlow()
	{
		// Clears chain and ice, then hands off to a nuclear drop at the origin, z -160. It
		// registers itself as stage.starNuclear and the animation in stage.uplayerAnimations.
		if(IsUnderChain()){
			RemoveChain();
		}
		if(IsUnderIceCube()){
			stage.RemoveIceCube(row, col);
		}
		
		transAction = StarTransAction.remove;
		
		stage.starNuclear = this;
		GameObject drop = null;
		GameTool.LoadPrefabAsGameObject(ref drop, "itemNuclearDrop");
		drop.transform.position = Vector3.zero + new Vector3(0f, 0f, -160f);
		BombNuclear nucComp = drop.GetComponent<BombNuclear>();
		nucComp.stage = stage;
		stage.uplayerAnimations.Add(nucComp);
	}
	
	// ############################################################
	// ############################################################
	public void SetWillColor(int colorId)
	{
		// Recolouring is refused for stars already marked for removal, under iron or special; a
		// painter item on the target is dropped.
		if(transAction == StarTransAction.remove){
			return;
		}
		
		if(stage.IsUnderIronBlock(row, col)){
			return;
		}
		
		if(ignoreCheck){
			return;
		}
		
		if(IsItemType(ItemType.painter)){
			RemoveGoItem();
		}
		changeColorId = colorId;
		transAction = StarTransAction.changeColor;
	}
	
	// ############################################################
	// ############################################################
	public int GetColorId()
	{
		if(isNormalStar()){
			// Reads only the last character of the name: "star_1003" gives 3. Special stars return
			// -99.
			return System.Convert.ToInt32(gameObject.name.Substring(gameObject.name.Length - 1));
		}else{
			return -99;
		}
	}
	
	// ############################################################
	// ############################################################
	public void Mark()
	{
		// Chained stars are marked for removal, but their item is not triggered, and Remove then
		// only breaks the chain. An existing mark stops here, which ends recursion when bombs mark
		// each other.
		if(IsUnderChain()){
			transAction = StarTransAction.remove;
			return;
		}
		if(transAction != StarTransAction.none){
			return;
		}
		
		if(stage.IsUnderIronBlock(row, col)){
			return;
		}
		
		if(ignoreCheck){
			return;
		}
		
		// Set before recursing, so a neighbour that marks back returns at the guard above.
		transAction = StarTransAction.remove;
		
		if(IsItemType(ItemType.painter)){
			// Shifts the colour by 1 to 4 with wrap at 5, so for colours 1 to 5 it always differs:
			// 3 + 4 = 7 wraps to 2 and is stored as 1002. The painter star and every same-named
			// star turn to that colour instead of being removed.
			int id = System.Convert.ToInt32(gameObject.name.Substring(gameObject.name.Length - 1));
			int randomNum = UnityEngine.Random.Range(1, 5);
			id += randomNum;
			if(id > 5){
				id -=5;
			}
			RemoveGoItem();
			id += 1000;
			changeColorId = id;
			transAction = StarTransAction.changeColor;
			for(int i=0; i<stage.m_height; ++i)
			{
				for(int j=0; j<stage.m_width; ++j)
				{
					Star star = stage.stars[i][j];
					if(star == null || star == this){
						continue;
					}
					if(star.gameObject.name == gameObject.name)
					{
						star.SetWillColor(id);
					}
				}
			}
		}
		else if(IsItemType(ItemType.bomb_same)){
			// Marks every other star with the same name, skipping those under iron, and remembers
			// them for the glows Remove sends.
			for(int i=0; i<stage.m_height; ++i)
			{
				for(int j=0; j<stage.m_width; ++j)
				{
					Star star = stage.stars[i][j];
					if(star == null || star == this || star.IsUnderIronBlock() || star.gameObject.name != gameObject.name){
						continue;
					}
					markBombSame.Add(star);
					star.Mark();
				}
			}
		}
		else if(IsItemType(ItemType.bomb_vertical)){
			// Line bombs mark the whole column (vertical), the whole row (horizontal) or both
			// (cross).
			for(int i=0; i<stage.m_height; ++i)
			{
				Star star = stage.stars[i][col];
				if(star == null || star == this){
					continue;
				}
				star.Mark();
			}
		}
		else if(IsItemType(ItemType.bomb_horizontal)){
			for(int i=0; i<stage.m_width; ++i)
			{
				Star star = stage.stars[row][i];
				if(star == null || star == this){
					continue;
				}
				star.Mark();
			}
		}
		else if(IsItemType(ItemType.bomb_round)){
			// Marks the 3x3 block around the star, clipped to the grid.
			int r = row - 1;
			int c = col - 1;
			for(int i=0; i<3; ++i){
				if(r+i<0 || r+i>=stage.m_height){
					continue;
				}
				for(int j=0; j<3; ++j){
					if(c+j<0 || c+j>=stage.m_width){
						continue;
					}
					Star star = stage.stars[r+i][c+j];
					if(star == null || star == this){
						continue;
					}
					star.Mark();
				}
			}
		}
		else if(IsItemType(ItemType.bomb_cross)){
			for(int i=0; i<stage.m_width; ++i)
			{
				Star star = stage.stars[row][i];
				if(star == null || star == this){
					continue;
				}
				star.Mark();
			}
			
			for(int i=0; i<stage.m_height; ++i)
			{
				Star star = stage.stars[i][col];
				if(star == null || star == this){
					continue;
				}
				star.Mark();
			}
		}
	}
	
	// ############################################################
	// ############################################################
	public bool IsUnderIronBlock()
	{
		return stage.IsUnderIronBlock(row, col);
	}
	
	// ############################################################
	// ############################################################
	public bool IsUnderIceCube()
	{
		return stage.IsUnderIceCube(row, col);
	}
	
	// ############################################################
	// ############################################################
	public bool IsUnderChain()
	{
		return (chain != null);
	}
	
	// ############################################################
	// ############################################################
	void ChangeAnimation(string name, bool loop = false)
	{
		// Restarts the named animation and subscribes OnAnimationEvent again on each call. Any
		// exception here is swallowed.
		try{
			skeletonAnimation.AnimationName = name;
			skeletonAnimation.loop = loop;
			skeletonAnimation.Reset();
			skeletonAnimation.state.Event += OnAnimationEvent;
		}catch{
		}
	}
}
