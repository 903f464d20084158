/*
 * Runs a match-three board made of Star objects, with ice, iron and chain blockers, swapping,
 * match detection, bomb creation, scoring, refilling, hints and routing at the end of a game.
 * BaseStart reads the grid size and colour count from starsData and hooks the pause, stage-head
 * and opening events. When the opening finishes, OnOpenOver calls Init, which builds the grids,
 * fills every cell and then applies blockers through AddGridInfo. During play, each call to
 * StarsRemoving waits until every star reports IsActive. It then runs FillVacancies if the last
 * StarTransWork left holes, and CheckAndRemove otherwise, so removal and refill alternate across
 * calls. The stars grid is indexed [row][col], and each Star's own row and col must always match
 * its slot, because the chain searches read those fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using LitJson;

/// <summary>
/// Several methods test the exact runtime type against StagePVPRealTime or StagePVERealTime with
/// GetType() ==, so a class derived from either of those matches neither branch. For a plain Stage,
/// Unload does nothing.
/// </summary>
public class Stage : MonoBehaviour {
	public LastTipView lastTipView;
	/// <summary>
	/// Default only. BaseStart overwrites this with starsData.col before any grid is built.
	/// </summary>
	public int m_width = 7;					// 消除块数量 列
	/// <summary>
	/// Default only. BaseStart overwrites this with starsData.row, and every grid array is
	/// allocated with this many rows.
	/// </summary>
	public int m_height = 7;				// 消除块数量 行
	public GameObject goShake;
	public Vector3 goStarV3Size;
	/// <summary>
	/// Jagged grid indexed [row][col]. Row 0 is the lowest row on screen, and FillVacancies moves
	/// stars toward lower row indices, so a star reaching row 0 has reached the bottom.
	/// </summary>
	public Star[][] stars;
	public IceCube[][] iceCubes;
	/// <summary>
	/// A non-null entry marks an iron-blocked cell. Stars under iron are left out of runs, hints
	/// and the AutoFilling input.
	/// </summary>
	public GameObject[][] ironBlocks;

	/// <summary>
	/// A cell set to 1 means the star created there next must get a chain. RefreshAllStars sets
	/// these cells, and CreateAndDropStar applies the chain and resets the cell to 0.
	/// </summary>
	public int[][] chainData;

	/// <summary>
	/// True while moves or removals are in progress. Only StarsRemoving clears it, and only after
	/// finding no inactive star.
	/// </summary>
	public bool animating = true;
	
	// last shot 
	public bool isOnlastShotFill = false;
	
	public Ray myRay;
	public RaycastHit Hit;
	private float _mapWidth  = 0.0f;
	private float _mapHeight = 0.0f;
	public GamePhase currPhase = GamePhase.None;
	/// <summary>
	/// Set by StarTransWork when any star is removed or force-removed. The next idle StarsRemoving
	/// call consumes it by refilling instead of matching.
	/// </summary>
	public bool needFillVacancies = false;
	/// <summary>
	/// starSrc and starDest hold the pair of stars in the current swap. CheckAndRemove gives the
	/// bomb to whichever of them sits in a run, and StarTransWork clears both after each pass.
	/// </summary>
	public Star starSrc;
	public Star starDest;
	public Vector2 lastTouchPos;
	/// <summary>
	/// BaseStart and RefreshAllStars reset this to hintTimeMax.
	/// </summary>
	public float hintTimeCurr;
	public float hintTimeMax = 2;
	public List<Star> hintStarList;
	
	/// <summary>
	/// StarsRemoving increments this on every call and resets it to 0 whenever it finds a star
	/// still busy. It therefore counts the calls since a busy star was last seen.
	/// </summary>
	public int touchLock;
	
	/// <summary>
	/// When true, stars created by FillVacancies take their colour codes from starsData.data
	/// instead of a random pick. RefreshAllStars sets it, and FillVacancies clears it at its end.
	/// </summary>
	public bool isRefill = false;
	public bool isOnHint;
	/// <summary>
	/// Number of colours. Random colours are drawn from 1 to this value inclusive. BaseStart
	/// overwrites it with starsData.rankId.
	/// </summary>
	private int _starType = 8; // max types 
	/// <summary>
	/// Counts stars created outside refills, and AddForceFillStarInfo matches it against
	/// ForceFillStar.fillIndex. Because it starts at -1, the first counted star gets index 0.
	/// </summary>
	public int fillIndex = -1;
	public bool needFlyCoin = true;
	
	GUIStyle _gsCombo;	
	
	public Transform comboPos;
	
	Combo combo;
	/// <summary>
	/// Removal count accumulated across StarTransWork passes. ShowCombo and
	/// achievement.SetBestCombo read it.
	/// </summary>
	public int removeCount;
	/// <summary>
	/// Incremented once per StarTransWork pass that removed anything. ShowAppraise maps it to an
	/// appraisal word.
	/// </summary>
	public int removeRound;

	/// <summary>
	/// True only during Init's first fill, so those stars are placed directly in their cells
	/// instead of dropping in.
	/// </summary>
	bool _isFirstFill = true;
	
	public List<GameObject> flyItems;
	
	public bool isSwaped = false;
	
	public Star starNuclear;
	public TextShow textShow;
	public List<UpLayerAnimation> uplayerAnimations;
	public StageCondition stageCondition;
	public List<ControlBase> controlData;
	
	public ItemsData itemsData;
	public StarsData starsData;
	
	public bool hintHelp = false;
	
	public BannerMother banner;
	
	/// <summary>
	/// Fall-type stars currently on the board. CheckAndRemove drops them from this list when they
	/// reach row 0, and RefreshAllStars turns their cells into code 99 so they come back as fall
	/// stars.
	/// </summary>
	public List<Star> fallStarList;
	
	public bool isInLastShot = false; 
	public MakeLastShot makeLastShot;
	
	ButtonBase 	_btnPause;
	
	public float starShameTime1 = 0.3f;
	public float starShameTime2 = 1.5f;
	public float starShameTime3 = 2.7f;
	public float starShameTime4 = 3.9f;
	
	public bool isRealTimeStage;
	
	protected TextGameOverType textGameOverType;
	public AchievementInStage achievement;
	
	StageHead _stageHead;	
	Open _open;
	
	public GameObject goPoisonL;
	public GameObject goPoisonR;
	
	public HpBar lHp;
	public HpBar rHp;
	public PowerBar lPow;
	public PowerBar rPow;
	
	public StageBgType bgType;
	
	public GameSitu situ;
	
	public Guide guide;
	
	public bool isAfterFighterDie;
	
	public TimeDelay timedelay;
	
	public SceneInit sceneInit;
	
	public ShakeBigShot shakeBigShot;
	
	
	
	/// <summary>
	/// Skipped for the PVP real-time stage. Otherwise it loads the guide prefab and links it back
	/// to this stage. CheckHintStar then prefers guide.guideStars over its own search.
	/// </summary>
	public void AddGuide()
	{
		if (this.GetType() == typeof(StagePVPRealTime))
		{
			return;
		}
		
		GameObject go = null;
		GameTool.LoadPrefabAsGameObject(ref go, "guide", null);
		guide = go.GetComponent<Guide>();
		guide.stage = this;
		
	}
	public void RemoveGuide()
	{
		if (guide != null)
		{
			Destroy(guide.gameObject);
			guide = null;
		}
	}
	
	
	// Use this for initialization
	void Awake () 
	{
		//预加载常用资源
		GameTool.ExLoadPrefabByName("lazer_bomb_cross");
		GameTool.ExLoadPrefabByName("lazer_bomb_horizontal");
		GameTool.ExLoadPrefabByName("lazer_bomb_round");	
		GameTool.ExLoadPrefabByName("lazer_bomb_vertical");
		GameTool.ExLoadPrefabByName("itemTogether");
		GameTool.ExLoadPrefabByName("txtReadyGo");
		GameTool.ExLoadPrefabByName("blast");
		GameTool.ExLoadPrefabByName("blast2");
		
		// i runs from 1 to 7, so this preloads star_1001 through star_1007 and broken_1001 through
		// broken_1007. The names are built by appending i to "star_100".
		for (int i = 1; i < 7 + 1; i++)
		{
			GameTool.ExLoadPrefabByName("star_100" + i.ToString());	
			GameTool.ExLoadPrefabByName("broken_100" + i.ToString());	
		}
	}
	
	/// <summary>
	/// Links the scene's banner object to stageCondition before banner.Init, so stageCondition must
	/// already be set. Until this runs, banner is null and every Banner* wrapper returns its
	/// fallback value.
	/// </summary>
	protected void MakeStage()
	{
		GameObject go = GameObject.Find("banner");
		banner = go.GetComponent<BannerMother>();
		banner.stageCondi = this.stageCondition;
		
		banner.Init();
	}
	
	/// <summary>
	/// Binds the three skill buttons (missile, refresh, ufo) to this stage. Each button's count and
	/// price change only when GetSellSkill returns a value, so a skill that is not for sale keeps
	/// its existing numbers.
	/// </summary>
	public void MakeGameSkillBar()
	{
		
		if (this.GetType() == typeof(StagePVPRealTime))
		{
			return;
		}
		
		// make bar
		GameObject go = GameObject.Find("skill_missile");
		GameSkill gameSkill = go.GetComponent<GameSkill>();
		gameSkill.stage = this;
		
		// Value.Value is the owned count and Value.Key.diamond is the price shown on the button.
		System.Nullable< KeyValuePair<Item, int> > sellSkill = stageCondition.GetSellSkill(ItemType.missile);
		if (sellSkill != null)
		{
			gameSkill.ownCount.number = sellSkill.Value.Value;
			gameSkill.price.number = sellSkill.Value.Key.diamond;
		}
		
		go = GameObject.Find("skill_refresh");
		gameSkill = go.GetComponent<GameSkill>();
		gameSkill.stage = this;
		
		sellSkill = stageCondition.GetSellSkill(ItemType.refresh);
		if (sellSkill != null)
		{
			gameSkill.ownCount.number = sellSkill.Value.Value;
			gameSkill.price.number = sellSkill.Value.Key.diamond;
		}
		
		go = GameObject.Find("skill_ufo");
		gameSkill = go.GetComponent<GameSkill>();
		gameSkill.stage = this;
		
		sellSkill = stageCondition.GetSellSkill(ItemType.ufo);
		if (sellSkill != null)
		{
			gameSkill.ownCount.number = sellSkill.Value.Value;
			gameSkill.price.number = sellSkill.Value.Key.diamond;
		}
	}
	
	private void OnBtnPausePointOn(ButtonBase btn)
	{
		Debug.Log("OnBtnPausePointOn");
		
		sceneInit.ShowPausePage();
	}
	
	
	public void ShowTiaoJian()
	{	
		GameObject go  = null;
		GameTool.LoadPrefabAsGameObject(ref go, "tiaojian", null);
		
		go.transform.position = GameObject.Find("txtPos").transform.position;
	}
	
	/// <summary>
	/// Ends a PVE game. It pauses the timer and reads win and score from the banner. Each
	/// double_integral item in endWork multiplies the score, so 1200 with an effectValue of 2
	/// becomes 2400, and two such items multiply twice. The result is stored in Global before the
	/// screen is captured and the next UI module is chosen.
	/// </summary>
	public void OnShowPVEResult()
	{
		BannerTimerPause();	


		bool success = false;
		int score = 0;


				success = BannerCheckWin();
				score = BannerGetScore();
		
				foreach(Item item in itemsData.endWork)
				{
					if (item.type == ItemType.double_integral)
					{
						score = score * (int)item.effectValue;
					}
				}

				Global.CURR_GAMEENDMIDDLEDADA = new VitoryData(
					success 
					,score );
		
		
		
		
		
		currPhase = GamePhase.None;
		
		
		
		// Captured before the scene change, while the board is still on screen.
		Capture.CaptureScreen(Camera.main);
		
		
		if(Global.CURR_GAMEENDMIDDLEDADA.isSuccess)
		{
			UIManager.instance.TurnNextMoudle( new UIVitoryControl(),
				typeof(UIVitoryControl).ToString());
		}
		
		else
		{
			UIManager.instance.TurnNextMoudle( new UIDefeatControl(),
				typeof(UIDefeatControl).ToString());
		}
		
		// Loading MainGame happens last, after the result data and next module are queued.
		LoadScence("MainGame");
	}
	
	// Use this for initialization
	public virtual void Start () 
	{
		BaseStart();
	}
	/// <summary>
	/// starsData must be assigned before this runs, because the grid size and colour count come
	/// from it and the map size depends on them.
	/// </summary>
	public void BaseStart () 
	{
		animating = true;
		uplayerAnimations = new List<UpLayerAnimation>();
		
		fallStarList = new List<Star>();
		m_width = starsData.col;
		m_height = starsData.row;
		_starType = starsData.rankId;
		
		flyItems = new List<GameObject>();
		
		//根据最大星星数量和屏幕高度、宽度计算出_mapWidth、_mapHeight的值
		_gsCombo = new GUIStyle();
		_gsCombo.fontSize = 80;
		_gsCombo.normal.textColor = Color.green;
		
		hintStarList = new List<Star>();
		hintTimeCurr = hintTimeMax;

		// Cells are 65 units square, so a 7-row board gives a _mapHeight of 455. PositionOfItem
		// and the drop start height both depend on these sizes.
		goStarV3Size.x = 65f;
		goStarV3Size.y = 65f;
		_mapHeight = m_height * goStarV3Size.y;
		_mapWidth = m_width * goStarV3Size.x;
		
		// find something
		comboPos = GameObject.Find("comboPos").transform;
		
		// find something
		GameObject goBtnPause = GameObject.Find("btnPause");
		_btnPause = goBtnPause.GetComponent<ButtonBase>();
		// Pressing pause routes to sceneInit.ShowPausePage, so sceneInit must be set before the
		// button is used.
		_btnPause.OnPointEvent += OnBtnPausePointOn;
		
		// head
		GameObject goHead = null;
		goHead = GameObject.Find("stageHead");
		_stageHead = goHead.GetComponent<StageHead>();	
		// OnStageHeadReady unsubscribes itself, so FillStageInfo runs once per subscription.
		_stageHead.OnAlReady += OnStageHeadReady;
		
		// open
		GameObject goOpen = null;
		GameTool.LoadPrefabAsGameObject(ref goOpen, "open", null);
		_open = goOpen.GetComponent<Open>();	
		// OnOpenOver also unsubscribes itself, so Init, which allocates the grids, runs once.
		_open.OnOpenOver += OnOpenOver;
		

		currPhase = GamePhase.None;
		
		// sound
		GameObject goSound = null;
		GameTool.LoadPrefabAsGameObject(ref goSound, "soundPlay", null);
		AudioPlay play = goSound.GetComponent<AudioPlay>();
		// Background music loops for the whole stage, while the removal sound in StarTransWork is
		// a one-shot.
		play.soundFile = "bgm01";
		play.loop = true;
		
		
		// player type bg
		GameObject goBG = GameObject.Find("BG");
		tk2dSprite sprBG = goBG.GetComponent<tk2dSprite>();
		// The background sprite is chosen by the bgType enum name, so each StageBgType value needs
		// a sprite of that exact name.
		sprBG.SetSprite(bgType.ToString());
		
		
		// info fill
		MakeGameSkillBar();
	}
	
	
	public void AddFighterTalk()
	{
		GameObject go = null;
		GameTool.LoadPrefabAsGameObject(ref go, "FighterTalk", null);
	}

	/// <summary>
	/// Empty hook that subclasses override. It is called once the stage head reports ready.
	/// </summary>
	public virtual void FillStageInfo()
	{
		
	}
	
	public void OnStageHeadReady()
	{
		_stageHead.OnAlReady -= OnStageHeadReady;
		
		// info fill
		FillStageInfo();
	}
	
	/// <summary>
	/// The text show raises OnDisplayOverEvent. GameStart then switches to Gaming and adds the
	/// guide, and GameOver ends through Unload.
	/// </summary>
	public void AddTextShowBegain()
	{
		textShow = this.gameObject.AddComponent<TextShowPVP>();
		textShow.OnDisplayOverEvent += OnTextDisplayOver;
	}
	
	/// <summary>
	/// Init must finish before the opening disappears, so the board exists when it becomes visible.
	/// </summary>
	public void OnOpenOver()
	{
		_open.OnOpenOver -= OnOpenOver;
		this.Init();
		_open.Disappear();
	}
	
	/// <summary>
	/// Called repeatedly. While animating, it scans every cell for a star that is not IsActive. The
	/// break leaves only the column loop, so the remaining rows are still scanned. Once idle, a
	/// call either refills the holes left by the last StarTransWork or looks for new matches, so
	/// cascades proceed one step per idle call.
	/// </summary>
	public void StarsRemoving () 
	{
		if (animating)
		{
			animating = false;

			// search 星星是否动画停止
			for(int row = 0; row < m_height; row++ )
			{
				for(int col = 0; col < m_width; col++ )
				{
					Star checkS = stars[row][col];
				
					// Star converts to bool with Unity's rule, which is false for null or
					// destroyed objects, so empty cells are ignored here.
					if(checkS && !checkS.IsActive())
					{
						touchLock = 0;
						animating = true;
						break;
					}
				}
			}
		}
		
		touchLock++;      
		
		if(!animating)
		{	
			if(needFillVacancies)
			{
				FillVacancies();
				needFillVacancies = false;
			}
			else
			{
				CheckAndRemove();
			}
		}
	}
	
	public void OnTextDisplayOver(TextShowSitu textSitu)
	{
		switch(textSitu)
		{
		case TextShowSitu.GameStart:
			currPhase = GamePhase.Gaming;
			AddGuide();
			break;
		case TextShowSitu.GameOver:
			currPhase = GamePhase.Over;
			Unload();
			break;
		}
	}
	
	public void StarFaceMove()
	{
		
	}
	
	/// <summary>
	/// For the PVP real-time stage, it stores a result whose isSuccess is true only when
	/// textGameOverType is win, then captures the screen, queues the victory or defeat page and
	/// loads MainGame. The PVE real-time stage delegates to OnShowPVEResult, and any other type
	/// does nothing.
	/// </summary>
	private void Unload()
	{
		if (this.GetType() == typeof(StagePVPRealTime))
		{
			PVPResultData pvpResultData = new PVPResultData(
				false
				, null);
			
			if (textGameOverType == TextGameOverType.win)
			{
				pvpResultData.isSuccess = true;
			}
			
			else
			{
				pvpResultData.isSuccess = false;
			}
			
			Global.pvpResultData = pvpResultData;
			
			
			currPhase = GamePhase.None;
			
			
			Capture.CaptureScreen(Camera.main);
			
			
			if(Global.pvpResultData.isSuccess)
			{
				UIManager.instance.TurnNextMoudle( new UIVitoryPVPControl(),
					typeof(UIVitoryPVPControl).ToString());
			}
			
			else
			{
				UIManager.instance.TurnNextMoudle( new UIDefeatPVPControl(),
					typeof(UIDefeatPVPControl).ToString());
			}
			
			LoadScence("MainGame");
		}
		
		
		else if (this.GetType() == typeof(StagePVERealTime))
		{
			OnShowPVEResult();		
		}
	}
	
	/// <summary>
	/// No bounds check is done here, so row and col must be inside the grid.
	/// </summary>
	public bool IsUnderIronBlock(int row, int col)
	{
		return ironBlocks[row][col] != null;
	}
	
	public bool IsUnderIceCube(int row, int col)
	{
		return iceCubes[row][col] != null;
	}
	
	/// <summary>
	/// Does nothing if the cell has no ice. Otherwise it blows up and clears the cube, then records
	/// the achievement and the banner count. The score comes from blockSingle under the key "ice",
	/// and the empty catch means any exception there only skips the score.
	/// </summary>
	public void RemoveIceCube(int row, int col)
	{
		if(iceCubes[row][col] != null)
		{
			iceCubes[row][col].BlowUp();
			iceCubes[row][col] = null;
			achievement.blockerRemoved.Add(BlockerType.ice);
			
			
			BannerPlusConditonCount(ConditionType.ice, 1);
			
			try
			{
				AddScore(stageCondition.blockSingle[BlockerType.ice.ToString()]);
			}
			catch(Exception E)
			{
				
			}
			
			
			
		}
	}
	
	
	/// <summary>
	/// The combo object is created once at comboPos. Later calls only update its number until
	/// DestroyCombo clears it.
	/// </summary>
	public void ShowCombo( int num)
	{
		if(combo==null)
		{
			GameObject go = null;
			GameTool.LoadPrefabAsGameObject(ref go, "combo", null);
			combo = go.GetComponent<Combo>();
			combo.number = num;
			go.transform.position = comboPos.position;
		}
		else
		{
			combo.SetNumber(num);
		}
	}
	
	/// <summary>
	/// round of 1 or less shows nothing. 2 shows Wow, 3 shows Wonderful, 4 shows Fantastic, and 5 or
	/// more shows Excellent.
	/// </summary>
	public void ShowAppraise(int round)
	{
		if (round <= 1)
		{
			return;
		}
		string appraise = string.Empty;
		
		if (round > 4)
		{
			appraise = "Excellent";
		}
		
		else if (round > 3)
		{
			appraise = "Fantastic";
		}
		
		else if (round > 2)
		{
			appraise = "Wonderful";
		}
		else if (round > 1)
		{
			appraise = "Wow";
		}
		
		
		// The prefab name is "appraise" plus the word, so a round of 3 loads appraiseWonderful,
		// positioned at txtPos.
		GameTool.LoadPrefabAsGameObject(ref _goAppraise, "appraise" + appraise, null);
		_goAppraise.transform.position = GameObject.Find("txtPos").transform.position;
		SkeletonAnimation anim = _goAppraise.GetComponent<SkeletonAnimation>();
		anim.timeScale = 1;
	}
	
	/// <summary>
	/// After this, the next ShowCombo creates a fresh combo object, and FillVacancies reads the
	/// combo score as 0.
	/// </summary>
	public void DestroyCombo()
	{
		if(combo==null)
		{
			return;
		}
		
		Destroy(combo.gameObject);
		combo=null;
	}
	
	/// <summary>
	/// isOnHint is set inside the loop, so it stays unchanged when the hint list is empty. StopHint
	/// follows the same rule.
	/// </summary>
	public void StartHint()
	{
		if (hintStarList.Count > 0)
		{
			for(int i = 0 ; i < hintStarList.Count; i++)
			{
				Star star = hintStarList[i];	
				star.StartHint();
				isOnHint = true;
			}		
		}		
	}
	public void StopHint()
	{
		if (hintStarList.Count > 0)
		{
			
			for(int i = 0 ; i < hintStarList.Count; i++)
			{
				Star star = hintStarList[i];	
				star.StopHint();
				isOnHint = false;
			}		
		}		
	}
	
	
	/// <summary>
	/// Records the result type that Unload reads for the PVP branch, then ends the game right away.
	/// </summary>
	public void GameOver(TextGameOverType gameover)
	{
		textGameOverType = gameover;
		this.currPhase = GamePhase.Over;
		
		Unload();
	}
	
	/// <summary>
	/// Clears the hint list. A guide with stars takes priority. Otherwise it tries each vertical
	/// neighbour pair first, then each horizontal pair, and keeps the first swap that makes a run.
	/// If no swap works, the list stays empty.
	/// </summary>
	public void CheckHintStar()
	{
		hintStarList.Clear();
		
		
		if (guide != null && guide.guideStars.Count > 0)
		{
			hintStarList = guide.guideStars;
			return ;
		}
		
		//down then check right
		for( int row = 0; row < m_height - 1; row++ )
		{
			for( int col = 0; col < m_width; col++ )
			{
				Star star1 = stars[row][col];
				Star star2 = stars[row + 1][col];
				
				// Pairs where either cell is iron-blocked are never suggested, because
				// iron-blocked stars cannot take part in runs.
				if (IsUnderIronBlock(star1.row, star1.col)||IsUnderIronBlock(star2.row, star2.col)  )
				{
					continue;
				}
				
				List<Star> hintList = new List<Star>();
				if(IsCanSwap( star1,  star2 , ref hintList))
				{
					hintStarList = hintList;
					return;
				}
			}
		}
		
		//right then check down
		for( int row = 0; row < m_height; row++ )
		{
			for( int col = 0; col < m_width - 1; col++ )
			{
				Star star1 = stars[row][col];
				Star star2 = stars[row][col + 1];
				
				if (IsUnderIronBlock(star1.row, star1.col)||IsUnderIronBlock(star2.row, star2.col)  )
				{
					continue;
				}
				
				List<Star> hintList = new List<Star>();
				
				if(IsCanSwap( star1,  star2 , ref hintList))
				{
					hintStarList = hintList;
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the board in place. starsData is regenerated, fall-star cells are set to 99 and
	/// chained cells are recorded in chainData, then every star is flagged forceRemove. The next
	/// StarTransWork empties the cells, and FillVacancies, with isRefill set, recreates stars from
	/// starsData.data.
	/// </summary>
	public void RefreshAllStars()
	{
		animating = true;
		hintTimeCurr = hintTimeMax;
		isRefill = true;
		starsData.Refresh(starsData.rankId);
		
		for(int i =0 ;i <fallStarList.Count ;i++)
		{
			Star fallStar = fallStarList[i];
			// 99 plus the 1000 offset in CreateAndDropStar gives 1099, which recreates a fall star
			// in the same cell.
			starsData.data[fallStar.row][fallStar.col] = 99;
		}
		fallStarList.Clear();
		chainData = new int[m_height][];
		for( int row = 0 ; row < m_height ; row++ )
		{
			chainData[row] = new int[m_width];
		}
		
		for( int row = 0 ; row < m_height ; row++ )
		{
			for( int col = 0 ; col < m_width ; col++ )
			{
				Star star = stars[row][col];
				if(star.IsUnderChain())
				{
					chainData[row][col] = 1;
				}
			}
		}
		
		for( int row = 0 ; row < m_height ; row++ )
		{
			for( int col = 0 ; col < m_width ; col++ )
			{
				Star star = stars[row][col];
				if(!star)
				{
					continue;
				}
				
				// Only the flag is set here. The actual removal happens in StarTransWork.
				star.transAction = StarTransAction.forceRemove;
				
			}
		}
	}
	/// <summary>
	/// First, a fall star in row 0 is counted and removed. A missile star in row 0 blows up and
	/// returns at once, which skips matching and StarTransWork for this call. Then every cell
	/// measures its horizontal and vertical runs and marks them. Bomb creation follows, and
	/// StarTransWork applies all the marks.
	/// </summary>
	public void CheckAndRemove () 
	{
		
		
		//	首先检查1行有没有掉落星星
		Star tmpStar;
		for( int col = 0; col < m_width; col++ )
		{
			tmpStar = stars[0][col];
			if(tmpStar == null)
			{
				continue;
			}
			if(tmpStar.transAction == StarTransAction.remove)
			{
				continue;
			}
			
			if(tmpStar.IsUnderIronBlock())
			{
				continue;
			}
			
			// Star types are told apart by GameObject name, so these literal names must match the
			// names the Star sets.
			if(tmpStar.name == "star_Fall")
			{
				tmpStar.transAction = StarTransAction.remove;
				
				BannerPlusConditonCount(ConditionType.fall, 1);
				
				fallStarList.Remove(tmpStar);
			}
			
			if(tmpStar.name == "star_Missile")
			{
				tmpStar.NuclearBlow();
				return;
			}
		}
		
		for( int row = 0; row < m_height; row++ )
		{
			for( int col = 0; col < m_width; col++ )
			{
				tmpStar = stars[row][col];
				if(tmpStar == null)
				{
					continue;
				}
				if(tmpStar.IsUnderIronBlock())
				{
					continue;
				}
				
				// Runs are recomputed from every cell, so a star in a run of 4 is marked once for
				// each member. Mark must therefore tolerate repeated calls.
				List<Star> horizontalStars = new List<Star>();
				List<Star> verticalStars = new List<Star>();
				GetHorizontalChain(ref tmpStar, ref horizontalStars);
				GetVerticalChain(ref tmpStar, ref verticalStars);

				List<Star> longChainStars = null;
				List<Star> blastStars = null; 
				
				// The longer run is treated as the main line. On a tie the horizontal run from
				// GetHorizontalChain is chosen.
				if(verticalStars.Count > horizontalStars.Count)
				{
					longChainStars = verticalStars;
					blastStars = horizontalStars;
				}
				else
				{
					blastStars = verticalStars;
					longChainStars = horizontalStars;
				}
				
				// longChainStars is the longer of the two runs, so if it is under 3, neither run
				// is a match.
				if(longChainStars.Count < 3)
				{
					continue;
				}
				
				// The crossing run is marked only when it is a match on its own.
				if(blastStars.Count >= 3)
				{
					for(int i = 0; i < blastStars.Count; i++)
					{
						Star s = blastStars[i];
						if(s == null)
						{
							continue;
						}
						s.Mark();
					}
				}
				
				for(int i = 0; i < longChainStars.Count; i++)
				{
					Star s = longChainStars[i];
					if(s == null)
					{
						continue;
					}
					s.Mark();
				}
				
				// isLongLine means a line longer than 3. isCrossing means a cross or L where both runs
				// reach 3. isCrossing is tested second so it overrides isLongLine, and its score is the
				// sum of both runs, for example 3 + 3 = 6.
				bool isLongLine = (blastStars.Count > 3 || longChainStars.Count > 3) ;
				bool isCrossing = (blastStars.Count >= 3 && longChainStars.Count >= 3);
				
				
				// A swapped star in a qualifying run becomes the bomb itself. In cascades, the
				// bomb goes to element Count/2 of the run list, which is ordered s first, then
				// neighbours outward on the left or upper side, then the right or lower side. For
				// a run of 4 that is index 2.
				Star bombStar = null;
				int score = 0;
				
				if(tmpStar == starDest || tmpStar == starSrc) // 交换星星特殊加成
				{
					if(isLongLine)
					{
						bombStar = tmpStar;
						score = longChainStars.Count;
					}
					if(isCrossing)
					{
						bombStar = tmpStar;
						score = longChainStars.Count + blastStars.Count;
					}
				}
				else if(starDest==null && starSrc==null) // 正常消除下进行判断
				{
					if(isLongLine)
					{
						// Each member of a run revisits this code, so the WillHaveABombStarInList
						// checks stop a second bomb from being assigned in the same run.
						if(blastStars.Count > 3 && !WillHaveABombStarInList(blastStars))
						{
							bombStar = blastStars[blastStars.Count/2];
							score = blastStars.Count;
						}
						
						if(longChainStars.Count > 3 && !WillHaveABombStarInList(longChainStars))
						{
							bombStar = longChainStars[longChainStars.Count/2];
							score = longChainStars.Count;
						}
					}	
					if(isCrossing && !WillHaveABombStarInList(blastStars) && !WillHaveABombStarInList(longChainStars))
					{
						bombStar = tmpStar;
						score = longChainStars.Count + blastStars.Count;
					}
				}
				
				// Bombs are not created during the last shot. The marked stars are still removed.
				if(bombStar != null && !isInLastShot)
				{
					StarAddBomb(bombStar, score, ref longChainStars, ref blastStars);
				}
			}
		}
		// Runs even when nothing matched, and it clears starSrc and starDest on every pass.
		StarTransWork();
	}
	
	/// <summary>
	/// True if any star in the list already has a pending item from an earlier cell in this pass.
	/// </summary>
	private bool WillHaveABombStarInList(List<Star> sList)
	{
		for(int i = 0; i < sList.Count; i++)
		{
			if(sList[i].GetWillItem() != ItemType.none)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// longChainStars is extended in place, so the caller's list changes. The union of both runs gives the
	/// bomb shape. Every other unchained star in the union is pointed at the bomb star.
	/// </summary>
	private void StarAddBomb(Star star, int comboCount, ref List<Star> longChainStars, ref List<Star> blastStars)
	{
		// The crossing star sits in both runs, so a 3+3 cross makes 6 entries here. The Union call
		// collapses them to 5 distinct stars.
		longChainStars.AddRange(blastStars);
		List<Star> union = longChainStars.Union(blastStars).ToList();
		List<VectorTwo> vtwoList = new List<VectorTwo>();
		
		
		for( int i = union.Count - 1 ; i >= 0 ; i-- )
		{
			// x is the column and y is the row, so BombShape.GetBomb reads the shape in
			// column-and-row form.
			VectorTwo vtwo = new VectorTwo(union[i].col, union[i].row);
			vtwoList.Add(vtwo);
		}
		
		ItemType item = BombShape.GetBomb(vtwoList);
		
		star.SetWillItem(item);
		
		// 从结点中移除目标
		union.Remove(star);

		
		for( int i = union.Count - 1 ; i >= 0 ; i-- )
		{
			// Chained stars keep no target, so only unchained members point at the bomb star.
			if(!union[i].IsUnderChain())
			{
				union[i].becomeItemStarTarget = star;
			}
		}
		
	}
	
	
	/// <summary>
	/// Gives the star the fighter's item type as a pending item.
	/// </summary>
	public void AddBombUp4(Star star)
	{
		star.SetWillItem(itemsData.GetFighterItem().type);
	}
	
	
	/// <summary>
	/// count times the weight at index, truncated to int. StarTransWork passes 100 as count, so a
	/// weight of 2 at index 3 scores 200.
	/// </summary>
	public virtual int GetRemoveScore(int count, int index)
	{
		int score ;
		score = (int)(count * stageCondition.blockScore[index]);
		
		return score;
	}
	
	/// <summary>
	/// Consumes the first ForceFillStar whose fillIndex equals the current fillIndex. The entry is
	/// removed even when its type is normal, in which case the type passed in is left unchanged.
	/// </summary>
	public virtual void AddForceFillStarInfo(ref StarType type)
	{
		if (stageCondition.forceFillStarInfo != null)
		{
			for (int i = 0; i < stageCondition.forceFillStarInfo.Count; i++)
			{
				ForceFillStar forceFill = stageCondition.forceFillStarInfo[i];
				if (forceFill.fillIndex == fillIndex)
				{
					if (forceFill.type != StarType.normal)
					{
						type = forceFill.type;
					}
					
					
					stageCondition.forceFillStarInfo.RemoveAt(i);
					break;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Applies blockers, fall stars and items from stageCondition.gridDateList. The ItemInfo
	/// component is used only as a carrier and destroyed once AddItem has taken it.
	/// </summary>
	public virtual void AddGridInfo()
	{
		if (stageCondition.gridDateList != null)
		{
			for(int i = 0; i < stageCondition.gridDateList.Count; i ++)
			{
				SingleGridData data = stageCondition.gridDateList[i];
				if (data.blockerType == BlockerType.chain)
				{
					stars[data.row][data.col].AddChain();
				}
				
				if (data.blockerType == BlockerType.ice)
				{
					CreateIceCube(data.row, data.col);
				}
				
				if (data.blockerType == BlockerType.iron)
				{
					CreateIronBlock(data.row, data.col);
				}
				
				if (data.starColorType == StarColorType.fall)
				{
					// Fall stars placed by the level data are added to fallStarList, as those
					// created in CreateAndDropStar are.
					stars[data.row][data.col].BecomeFallStar();
					fallStarList.Add(stars[data.row][data.col]);
				}
				
				
				if(data.item.type != ItemType.none)
				{
					ItemInfo itemInfo = this.gameObject.AddComponent<ItemInfo>();
					itemInfo.type = data.item.type;
					itemInfo.timeSec = data.item.effectSeconds;
					itemInfo.value = data.item.effectValue;
					stars[data.row][data.col].AddItem(itemInfo);
					
					Destroy(itemInfo);
					
				}
			}
		}
	}
	
	
	/// <summary>
	/// Applies each star's pending action. The nth normal removal in one pass scores 100 times
	/// blockScore[n], with n capped at 48, so blockScore needs at least 49 entries. Stars
	/// under a chain, ice or iron give 0. forceRemove clears the grid cell before the star is
	/// destroyed.
	/// </summary>
	public void StarTransWork()
	{
		animating = true;
		int score = 100;
		int transCount = 0;
		
		// This local bool hides the Combo field of the same name inside this method. ShowCombo
		// still uses the field.
		bool combo = false;
		for (int row = 0; row < m_height; row++) 
		{
			for (int col = 0; col < m_width; col++) 
			{
				Star star = stars[row][col];
				
				if(!star)
				{
					continue;
				}
				
				switch(star.transAction)
				{
					case StarTransAction.remove:
						needFillVacancies = true;
						
						int resultScore = 0;
						// Stars under a chain, ice or iron are still passed to Remove, but they
						// score 0 and are left out of removeCount and transCount.
						if (!star.IsUnderChain() && !star.IsUnderIceCube() && !star.IsUnderIronBlock() )
						{
							removeCount++;
							transCount++;
							if(transCount > 48)
							{
								transCount = 48;
							}
							
							resultScore = GetRemoveScore(score, transCount);
						}
				
						
						star.Remove(resultScore, needFlyCoin, isRealTimeStage); 	
						
						combo = true;
						break;
					case StarTransAction.changeColor:
						star.ChangeColor();
						break;
					
					case StarTransAction.forceRemove:
						// Only this branch empties the grid cell here, which lets FillVacancies
						// see the hole.
						stars[row ][col] = null;
						
						star.ForceRemove();
						needFillVacancies = true;
						break;
				}
				
			}
		}
		
		// A pass that removed at least one star counts as one round, so cascade depth drives
		// ShowAppraise.
		if (combo)
		{
			removeRound++;
			ShowAppraise(removeRound);
		}
		
	
		
		if (removeCount > 0)
		{
			ShowCombo(removeCount);
			achievement.SetBestCombo(removeCount);
		}
		
		// The removal sound plays only if a scored, unblocked removal happened in this pass.
		if (transCount > 0)
		{
			GameObject goSound = null;
			GameTool.LoadPrefabAsGameObject(ref goSound, "soundPlay", null);
			AudioPlay starRemoveSound = goSound.GetComponent<AudioPlay>();
			starRemoveSound.soundFile = "starRemove2";
			starRemoveSound.loop = false;
		}
		
		// Clearing the swap pair means later cascade passes use the placement rules for cascades,
		// not for swaps.
		starSrc  = null;
		starDest = null;
	}
	
	/// <summary>
	/// Collects the horizontal run in s's row. Only neighbours with the same
	/// name, not ignoreCheck and not iron-blocked count, and s itself is always included, so the
	/// minimum count is 1.
	/// </summary>
	private void GetHorizontalChain(ref Star s, ref List<Star> getList)
	{
		// The ignoreCheck and iron tests apply only to neighbours. s is added even if it is
		// flagged itself.
		getList.Add(s);
		
		int i = s.col - 1;
		while(i >= 0)
		{
			Star leftS = stars[s.row][i];
			if(leftS != null && leftS.name == s.name && !leftS.ignoreCheck && !IsUnderIronBlock(leftS.row,leftS.col))
			{
				getList.Add(leftS);
				i--;
			}
			else
			{
				break;
			}
		}
		
		i = s.col + 1;
		while(i < m_width )
		{
			Star rightS = stars[s.row][i];
			if(rightS != null && rightS.name == s.name && !rightS.ignoreCheck  && !IsUnderIronBlock(rightS.row,rightS.col))
			{
				getList.Add(rightS);
				i++;
			}
			else
			{
				break;
			}
		}
	}
	
	/// <summary>
	/// Collects the vertical run in s's column, under the same rules as GetHorizontalChain.
	/// </summary>
	private void GetVerticalChain(ref Star s,ref List<Star> getList)
	{
		getList.Add(s);
		
		int i = s.row - 1;
		
		while(i >= 0)
		{
			Star upS = stars[i][s.col];	
			if(upS != null && upS.name == s.name && !upS.ignoreCheck  && !IsUnderIronBlock(upS.row,upS.col))
			{
				getList.Add(upS);
				i--;
			}
			else
			{
				break;
			}
		}
		
		i = s.row + 1;
		while(i < m_height )
		{
			Star dtS = stars[i][s.col];
			if(dtS != null && dtS.name == s.name && !dtS.ignoreCheck  && !IsUnderIronBlock(dtS.row,dtS.col) )
			{
				getList.Add(dtS);
				i++;
			}
			else
			{
				break;
			}
		}		
	}
	
	/// <summary>
	/// Sets the sprite on the tk2dSprite of the given object by name.
	/// </summary>
	private void SetStarSpriteName (  GameObject gb_target, string starName)
	{
		tk2dSprite sprite = gb_target.GetComponent<tk2dSprite>();
		sprite.SetSprite(starName);
	}
	
	/// <summary>
	/// Cell spacing is 66.3 units (65 + 1.3). The offsets then shift the grid into place on screen.
	/// </summary>
	UnityEngine.Vector3 PositionOfItem( int row,  int col)
	{
		//坐标换算
		UnityEngine.Vector3 v3 = new UnityEngine.Vector3(0, 0 ,140f);
		// Cell (row 2, col 3) gives x = 66.3 * 3 = 198.9 and y = 66.3 * 2 = 132.6 before
		// TransformLB2C adjusts them using the map size. z stays at 140.
		v3.x = ( goStarV3Size.x + 1.3f) * col;
		v3.y = ( goStarV3Size.y + 1.3f) * row ;
		
		// 关键
		GameTool.TransformLB2C(ref v3.x, ref v3.y, _mapWidth, _mapHeight);
		
		// The net offset is +25 on x and -180 on y.
		v3.x += 25f;
		v3.y += 25f;
		
		v3.y -= 205f;
		
		
		return v3;
	}
	
	/// <summary>
	/// The colour code is random from 1 to _starType, or read from starsData.data on a refill, and
	/// a valid wantNum replaces it. Adding 1000 gives the prefab code, so a 3 becomes star_1003 and
	/// a 99 becomes a fall star. The star is registered in the grid and placed directly on the
	/// first fill, or dropped in from above otherwise.
	/// </summary>
	public void CreateAndDropStar(int row, int col, bool isRefillStar, int wantNum = -1)
	{

		int needNum  = 0;		
		needNum = UnityEngine.Random.Range(1, _starType + 1);
		
		if(isRefillStar)
		{
			needNum = starsData.data[row][col];
		}
		else
		{
			// Only stars created outside refills advance fillIndex, so only they can match a
			// ForceFillStar entry.
			fillIndex++;
		}
		
		// A value of 99 is never overridden, so refresh fall stars survive values supplied by
		// AutoFilling.
		if(wantNum != -1 && needNum != 99)
		{
			needNum = wantNum;
		}
		
		needNum+= 1000;
		
		
		Star star = null;
		GameObject go = null;
		
		
		
		
		
		StarType starType = StarType.normal;
		
		// force
		AddForceFillStarInfo(ref starType);
		
		// A forced fall type replaces whatever colour was chosen. Otherwise code 1099 makes a fall
		// star and any other code a coloured star.
		if (starType == StarType.normal)
		{
			if (needNum == 1099)
			{
				GameObject gof = null;
				GameTool.LoadPrefabAsGameObject(ref gof, "star_Mother", this.transform);
				star = gof.GetComponent<Star>();
				star.BecomeFallStar();
				fallStarList.Add(star);
			}
			else
			{
				//星星
				GameTool.LoadPrefabAsGameObject(ref go, "star_Mother", this.transform);
				star = go.GetComponent<Star>();
				star.path = "star_" + needNum.ToString();
				star.ChangeStar();
				star.currColorId = needNum;
			}
		}
		
		else if (starType == StarType.fall)
		{
			GameObject gof = null;
			GameTool.LoadPrefabAsGameObject(ref gof, "star_Mother", this.transform);
			star = gof.GetComponent<Star>();
			star.BecomeFallStar();
			fallStarList.Add(star);
		}
		
		// Re-applies a chain recorded by RefreshAllStars and consumes the mark, so the chain is
		// added only once.
		if(chainData[row][col]==1)
		{
			star.AddChain();
			chainData[row][col] = 0;
		}
		
		
		star.stage = this;
		star.col = col;
		star.row = row;
		
		// The slot and the star's row and col are set together, keeping the grid invariant that
		// the chain searches rely on.
		stars[row][col] = star;
		
		UnityEngine.Vector3 itemPos = PositionOfItem(row, col);
		
		// New stars start half the map height above their cell and drop for 0.4 seconds.
		UnityEngine.Vector3 fallDown = itemPos + new UnityEngine.Vector3(0, _mapHeight / 2, 0);
		
		
		
		if(_isFirstFill)
		{
			star.transform.position = itemPos;
			star.isMoveOver = true;
		}
		else
		{
			star.transform.position = fallDown;
			
			star.Drop(itemPos,0.4f, "OnDropOver");
		}
	}
	
	private GameObject _goAppraise;
	
	/// <summary>
	/// Allocates all four grids for the current size, then fills every cell from starsData.data.
	/// _isFirstFill is cleared only after the loop, so all initial stars are placed directly.
	/// AddGridInfo must come last because it changes stars that already exist.
	/// </summary>
	private void Init()
	{
		stars = new Star[m_height][];
		iceCubes = new IceCube[m_height][];
		ironBlocks = new GameObject[m_height][];	
		
		chainData = new int[m_height][];
		for( int row = 0 ; row < m_height ; row++ )
		{
			stars[row] = new Star[m_width];
			iceCubes[row] = new IceCube[m_width];
			ironBlocks[row] = new GameObject[m_width];	
			chainData[row] = new int[m_width];
		}
		
		for( int row = 0 ; row < m_height ; row++ )
		{
			for( int col = 0 ; col < m_width ; col++ )
			{
				// A refill-mode call, so the initial colours come from starsData.data and
				// fillIndex is not advanced.
				CreateAndDropStar(row, col, true);
			}
		}
		
		_isFirstFill = false;
		
		AddGridInfo();
	}
	
	
	/// <summary>
	/// A cell holds at most one blocker, so ice is refused where ice or iron already exists. The z
	/// offsets are -10 for ice and -12 for iron.
	/// </summary>
	public void CreateIceCube(int row, int col)
	{
		
		if (IsUnderIceCube(row, col))
		{
			return;
		}
		
		if(IsUnderIronBlock(row, col))
		{
			return;
		}
		
		
		GameObject icecube = null;
		GameTool.LoadPrefabAsGameObject(ref icecube, "iceCube", this.transform);
		iceCubes[row][col] = icecube.GetComponent<IceCube>();
		iceCubes[row][col].transform.position = PositionOfItem(row, col) + new UnityEngine.Vector3(0, 0, -10);
	}
	
	public void CreateIronBlock(int row, int col)
	{
		if (IsUnderIceCube(row, col))
		{
			return;
		}
		
		if(IsUnderIronBlock(row, col))
		{
			return;
		}
		
		
		GameObject ironBlock = null;
		GameTool.LoadPrefabAsGameObject(ref ironBlock, "ironBlock", this.transform);
		ironBlocks[row][col] = ironBlock;
		ironBlocks[row][col].transform.position = PositionOfItem(row, col) + new UnityEngine.Vector3(0, 0, -12);
	}
	
	
	/// <summary>
	/// Each column is compacted toward row 0. For example, if rows 0 and 1 are empty and row 2
	/// holds a star, space is 2 and the star drops to row 0. length records how many top cells each
	/// column must refill.
	/// </summary>
	public void FillVacancies()
	{
		animating = true;
		int[] length = new int[m_width];
		Star star = null;
		
		// move and make planet database
		for( int col = 0; col < m_width; col++ )
		{
			int space = 0;
			for( int row = 0; row < m_height; row++ )
			{
				star = stars[row][col];
				if(star == null)
				{
					space++;
				}
				else
				{
					if(space > 0)
					{
						int way = row - space;
						//更新
						stars[way][col] = star;
						stars[row][col] = null;
						
						UnityEngine.Vector3 target = PositionOfItem(way, col);
						//移动
						star.Drop(target, 0.4f, "OnDropOver" );
						star.row = way;
					}
				}
			}
			length[col] = space;
		}
		
		// create planet database (先创建  再使用)
		int[][] fillStarNum = null;
		if(!isOnlastShotFill)
		{
			// AutoFilling input: 0 is an empty cell, -1 is a special or iron-blocked star, and
			// otherwise the last character of the star name is the colour, so star_1003 gives 3.
			int [][] starGrid = new int [m_height][];
			for( int row = 0; row < m_height; row++ )
			{
				starGrid[row] = new int [m_width];
			}
			
			for( int row = 0; row < m_height; row++ )
			{
				for( int col = 0; col < m_width; col++)
				{
					Star planet = stars[row][col];
					
					if(planet == null)
					{
						starGrid[row][col] = 0;
					}
					else
					{
						if(planet.isNormalStar() && !IsUnderIronBlock(row,col))
						{
							string s = planet.name;
							s = s.Substring(s.Length-1);
							starGrid[row][col] = Convert.ToInt32(s);
						}
						else
						{
							starGrid[row][col] =- 1;
						}
					}
				}
			}
			
			
			// The current combo number is passed to AutoFilling, or 0 when no combo is shown.
			int curScore = combo == null ? 0 : combo.number;
			
			// 5 is kept for PVP real-time stages. Other stages read stageCondition.difficulty, and
			// any exception keeps the 5.
			int minMatch = 5;
			if (this.GetType() != typeof(StagePVPRealTime))
			{
				try
				{
				minMatch = stageCondition.difficulty;
				}
				catch(Exception E)
				{
				}
			}

			AutoFilling af = new AutoFilling(starGrid, _starType);
			// The result is indexed [row][col], and only the cells being refilled are read from
			// it, as wantNum.
			fillStarNum = af.Start(minMatch, curScore);
			
		}
		
		for( int col = 0; col < m_width; col++ )
		{
			// New stars fill the top length[col] rows. In a 7-row column with 2 holes, that is
			// rows 5 and 6.
			for( int row = m_height - length[col]; row < m_height; row++ )
			{
				if(fillStarNum == null)
				{
					CreateAndDropStar(row, col, isRefill);
				}
				else
				{
					CreateAndDropStar(row, col, isRefill, fillStarNum[row][col]);	
				}
			}
		}

		// Refill mode lasts for one FillVacancies call only.
		isRefill = false;
	}
	
	/// <summary>
	/// Tests a swap without committing it: the two stars trade grid slots and row/col, the four
	/// chains are measured, then the exact same trade is repeated to restore the board. Both halves
	/// must stay identical or the hint search leaves the grid scrambled. The returned hintList
	/// prefers star1's chain; on a tie the vertical run is chosen.
	/// </summary>
	private bool IsCanSwap(Star star1, Star star2, ref List<Star> hintList)
	{
		bool canSwap = false;
		
		stars[star1.row][star1.col] = star2;
		stars[star2.row][star2.col] = star1;


		int temprow1 = star1.row;
		int tempcol1 = star1.col;
		
		star1.row = star2.row;
		star1.col = star2.col;
		star2.row = temprow1;
		star2.col = tempcol1;
		
		List<Star> star1HorizontalLst = new List<Star>();
		GetHorizontalChain(ref star1, ref star1HorizontalLst);
		
		List<Star> star1VerticalLst = new List<Star>();
		GetVerticalChain(ref star1, ref star1VerticalLst);
		
		List<Star> star2HorizontalLst = new List<Star>();
		GetHorizontalChain(ref star2, ref star2HorizontalLst);
		
		List<Star> star2VerticalLst = new List<Star>();
		GetVerticalChain(ref star2, ref star2VerticalLst);
		
		
		// If both of star1's runs are 3 or longer, the tie goes to the vertical run. star2 is
		// checked only when star1 makes no run.
		if(star1HorizontalLst.Count >= 3 || star1VerticalLst.Count >= 3)
		{
			if(star1HorizontalLst.Count > star1VerticalLst.Count)
			{
				hintList = star1HorizontalLst;
			}
			else
			{
				hintList = star1VerticalLst;
			}
			
			canSwap = true;
		}
		else if (star2HorizontalLst.Count >= 3 || star2VerticalLst.Count >= 3)
		{
			if(star2HorizontalLst.Count > star2VerticalLst.Count)
			{
				hintList = star2HorizontalLst;
			}
			else
			{
				hintList = star2VerticalLst;
			}
			
			canSwap = true;
		}
		
		
		stars[star1.row][star1.col] = star2;
		stars[star2.row][star2.col] = star1;
		
		temprow1 = star1.row;
		tempcol1 = star1.col;
		star1.row = star2.row;
		star1.col = star2.col;
		star2.row = temprow1;
		star2.col = tempcol1;
		
		return canSwap;
	}
	
	
	public void SwapStar()
	{
		
		if(!starSrc || !starDest)
		{
			return;
		}
		
		// 同一个星星那么直接丢弃
		if(starSrc == starDest)
		{
			starSrc = null;
			starDest = null;
			return;
		}
		
		// 横坐标相等，纵坐标不用相差大于1
		if(starSrc.row == starDest.row && Mathf.Abs(starSrc.col - starDest.col) > 1)
		{
			starSrc = null; 
			starDest = null;
			return;
		}
		
		// 纵坐标相等，横坐标不用相差大于1
		if(starSrc.col == starDest.col && Mathf.Abs(starSrc.row - starDest.row) > 1)
		{
			starSrc = null; 
			starDest = null;
			return;
		}
		
		
		// Commits the swap in the grid and in both stars' row and col. If any of the four runs
		// reaches 3, both stars animate to the other's old position. Otherwise the exact same
		// exchange is repeated to undo it, and MoveToFail plays. The pair stays set so that
		// CheckAndRemove can place a bomb.
		animating = true;
		
		// 表格中的目标交换
		UnityEngine.Vector3 srcOriPosition = starSrc.transform.position;
		UnityEngine.Vector3 tagOriPosition = starDest.transform.position;
		
		stars[starSrc.row][starSrc.col] = starDest;
		stars[starDest.row][starDest.col] = starSrc;
		
		int temprow = starSrc.row;
		int tempcol = starSrc.col;
		
		starSrc.row = starDest.row;
		starSrc.col = starDest.col;
		starDest.row = temprow;
		starDest.col = tempcol;
		
		
		// 检查下移动后的结果
		// 检查交换横纵坐标是否满足消除条件
		
		List<Star> star1HorizontalLst = new List<Star>();
		GetHorizontalChain(ref starSrc, ref star1HorizontalLst);
		
		List<Star> star1VerticalLst = new List<Star>();
		GetVerticalChain(ref starSrc, ref star1VerticalLst);
		
		List<Star> star2HorizontalLst = new List<Star>();
		GetHorizontalChain(ref starDest, ref star2HorizontalLst);
		
		List<Star> star2VerticalLst = new List<Star>();
		GetVerticalChain(ref starDest, ref star2VerticalLst);
		
		bool canSwap = star1HorizontalLst.Count >= 3 || star1VerticalLst.Count >= 3 
			|| star2HorizontalLst.Count >= 3  || star2VerticalLst.Count >= 3;
		
		if(canSwap)
		{
			starSrc.MoveTo(tagOriPosition, 0.2f, "OnMoveOver");
			starDest.MoveTo(srcOriPosition, 0.2f, "OnMoveOver");
			// Marks that a valid swap happened.
			isSwaped = true;
		}
		else
		{
			stars[starSrc.row][starSrc.col] = starDest;
			stars[starDest.row][starDest.col] = starSrc;
			
			temprow = starSrc.row;
			tempcol = starSrc.col;
			
			starSrc.row = starDest.row;
			starSrc.col = starDest.col;
			starDest.row = temprow;
			starDest.col = tempcol;
			
			starSrc.MoveToFail(tagOriPosition, 0.2f);	
			starDest.MoveToFail(srcOriPosition, 0.2f);
		}
	}
	
	/// <summary>
	/// Each Banner* wrapper does nothing, or returns 0 or false, while banner is null. Without
	/// MakeStage, a PVE result therefore has a score of 0 and is not a win.
	/// </summary>
	public void BannerTimerPause()
	{
		if(banner == null)
		{
			return;
		}
		
		banner.PauseTimer();
	}
	
	protected void BannerMyFighterDie()
	{
		if(banner == null)
		{
			return;
		}
		
		banner.MyFighterDie();
	}
	
	protected void BannerNpcDie()
	{
		if(banner == null)
		{
			return;
		}
		
		banner.NpcDie();
	}
	
	protected void BannerTimerResume()
	{
		if(banner == null)
		{
			return;
		}
		
		banner.ResumeTimer();
	}
	
	protected void BannerStepReduce()
	{
		if(banner == null)
		{
			return;
		}
		
		banner.ReduceStep();
	}
	
	public void BannerPlusConditonCount(ConditionType cType, int plusCount)
	{
		if(banner == null)
		{
			return;
		}
		
		banner.PlusConditonCount(cType, plusCount);
	}
	
	protected int BannerGetScore()
	{
		if(banner == null)
		{
			return 0;
		}
		
		return banner.GetScore();
	}
	
	public int BannerGetCurrStep()
	{
		if(banner == null)
		{
			return 0;
		}
		
		return banner.GetCurrStep();
	}
	
	public int BannerGetCurrTimeSec()
	{
		if(banner == null)
		{
			return 0;
		}
		
		return banner.GetCurrTimeSec();
	}
	
	protected void BannerPlusScore(int plusValue)
	{
		if(banner == null)
		{
			return;
		}
		
		banner.PlusScore(plusValue);
	}
	
	protected bool BannerCheckWin()
	{
		if(banner == null)
		{
			return false;
		}
		
		return banner.CheckWin();
	}
	
	protected bool BannerCheckLose()
	{
		if(banner == null)
		{
			return false;
		}
		
		return banner.CheckLose();
	}
	
	public bool BannerIsOnlyScoreCondition()
	{
		if(banner == null)
		{
			return false;
		}
		
		return banner.isOnScoreCondi;
	}
	
	//---------------------------------道具
	public List<Star> GetStarsList()
	{
		// Returns every non-null star in row-major order, starting at row 0.
		List<Star> list = new List<Star>();
		
		for( int row = 0; row < m_height; row++ )
		{
			for( int col = 0; col < m_width; col++ )
			{
				Star star = stars[row][col];
				
				if(star == null)
				{
					continue;
				}
				
				list.Add(star);
			}
		}
		
		return list;
	}
	
	/// <summary>
	/// Each Find* filter returns a new list and leaves the input list unchanged.
	/// </summary>
	public List<Star> FindStarsWithItem (List<Star> list)
	{
		List<Star> result = new List<Star>();
		foreach(Star star in list)
		{
			if(star.itemInfo != null)
			{
				result.Add(star);	
			}
		}
		
		return result;
	}
	
	public List<Star> FindStarsWithNoItem (List<Star> list)
	{
		List<Star> result = new List<Star>();
		foreach(Star star in list)
		{
			if(star.itemInfo == null)
			{
				result.Add(star);	
			}
		}
		
		return result;
	}
	
	public List<Star> FindStarsWithItemByNameStartWith(List<Star> list, string pre)
	{
		List<Star> result = new List<Star>();
		foreach(Star star in list)
		{
			// itemInfo uses Unity's bool conversion, and the prefix is compared against the enum
			// name of the item type.
			if(star.itemInfo && star.itemInfo.type.ToString().StartsWith(pre))
			{
				result.Add(star);	
			}
		}
		
		return result;
	}
	
	public List<Star> FindStarsWithNoChain (List<Star> list)
	{
		List<Star> result = new List<Star>();
		foreach(Star star in list)
		{
			if(!star.IsUnderChain())
			{
				result.Add(star);	
			}
		}
		
		return result;
	}
	
	public List<Star> FindStarsWithName(List<Star> list, string name)
	{
		List<Star> result = new List<Star>();
		foreach(Star star in list)
		{
			if(star.name == name)
			{
				result.Add(star);	
			}
		}
		
		return result;
	}
	
	public List<Star> FindStarsWithChain (List<Star> list)
	{
		List<Star> result = new List<Star>();
		foreach(Star star in list)
		{
			if(star.IsUnderChain())
			{
				result.Add(star);	
			}
		}
		
		return result;
	}
	
	public List<Star> FindStarNoBlock(List<Star> list)
	{
		List<Star> result = new List<Star>();
		foreach(Star star in list)
		{
			if(!star.IsUnderIronBlock())
			{
				result.Add(star);	
			}
		}
		
		return result;
	}
	
	public List<Star> FindStarWithBlock(List<Star> list)
	{
		List<Star> result = new List<Star>();
		foreach(Star star in list)
		{
			if(star.IsUnderIronBlock())
			{
				result.Add(star);	
			}
		}
		
		return result;
	}
	
	// ------------------------------------------
	public void AddScore(int score)
	{
		// Score goes only to the banner, so it is lost when no banner is set.
		BannerPlusScore(score);
	}
	
	public void LoadScence(string name)
	{
		// Unused assets are released and a collection is forced before the async loader component
		// is added with the target scene name.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		AsyncLoadScene asy = this.gameObject.AddComponent<AsyncLoadScene>();
		asy.sceneName = name;
	}
	
	/// <summary>
	/// Default hooks for subclasses: no refresh, no fighters and no fight reactions.
	/// </summary>
	public virtual bool OnCheckRefresh()
	{
		
		return false;
	}
	
	public virtual Fighter GetHumenFighter()
	{
		return null;
	}
	
	public virtual Fighter GetAIFighter()
	{
		return null;
	}
	
	public virtual void OnFightOver(Fighter fighter)
	{
	
	}
	public virtual void OnFighterDie(Fighter fighter)
	{
	
	}
}
