/*
 * A skill button in a match, covering refresh, missile or UFO. Update enables its collider only in
 * the Gaming phase, while the stage is in control, and once a three-second cooldown has passed;
 * otherwise it shows a shadow. Excute pays for a use from the owned count, else from diamonds,
 * else opens the shop and retries after a purchase, and then starts the effect. Refresh runs at
 * once. Missile and UFO set the stage situation to none, register an animation on the stage, and
 * set the situation to check when that animation reports it is over.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;

public class GameSkill : MonoBehaviour {
    public ItemType type;
    public tk2dSprite ico;
    public Collider colloder;
    public GameObject shadow;
    public Tk2dNumber2 price;
    public Tk2dNumber2 ownCount;
    public Stage stage;
    public GameObject btnBuy;
    public GameObject btnUse;

    /// <summary>
    /// Seconds until the skill can fire again. It counts down every frame and Excute resets it to
    /// 3.
    /// </summary>
    private float cd = 3.0f;

    SpinePlayOnce missile;
    BombNuclear bombNuclear;
    Ufo ufo;
    ShopView shopView;

    private static System.Action<bool> succee;

    // Use this for initialization
    void Start()
    {
        ico.SetSprite(type.ToString());

        ShowButton();
    }

    // Update is called once per frame
    void Update()
    {
        cd -= Time.deltaTime;

        if (stage.currPhase == GamePhase.Gaming && stage.situ == GameSitu.control&&cd<=0)
        {
            this.collider.enabled = true;
            shadow.renderer.enabled = false;
        }
        else
        {
            this.collider.enabled = false;
            shadow.renderer.enabled = true;
        }
    }

    public void RefreshAllStars()
    {
        // Marks the board as animating and restarts the hint timer before rebuilding.
        stage.animating = true;


        stage.hintTimeCurr = stage.hintTimeMax;

        for (int row = 0; row < stage.m_height; row++)
        {
            for (int col = 0; col < stage.m_width; col++)
            {
                // Random.Range with ints excludes the upper bound, so each cell gets a value from
                // 1 to 4.
                stage.starsData.data[row][col] = Random.Range(1, 5);
            }
        }

        for (int i = 0; i < stage.fallStarList.Count; i++) {
            Star star = stage.fallStarList[i];
            // Cells of stars that are still falling are set to 99, and then the falling list is
            // cleared.
            stage.starsData.data[star.row][star.col] = 99;
        }

        stage.fallStarList.Clear();

        // chainData is rebuilt from scratch. It records 1 for every cell whose current star is
        // chained, before that star is destroyed, so chain positions are kept once the star is
        // gone.
        stage.chainData = new int[stage.m_height][];

        for (int row = 0; row < stage.m_height; row++)
        {
            stage.chainData[row] = new int[stage.m_width];
        }

        for (int row = 0; row < stage.m_height; row++)
        {
            for (int col = 0; col < stage.m_width; col++)
            {
                Star star = stage.stars[ row][col];
                if (!star)
                {
                    continue;
                }

                if (star.IsUnderChain()) {
                    stage.chainData[row][col] = 1;
                }

                Destroy(star.gameObject);
                stage. stars[ row][col] = null;

                // Each destroyed star is replaced by a new one dropped into the same cell.
                stage.CreateAndDropStar(row,col,true,-1);

            }
        }
        

    }


    private void BuyDiamond() {
        GameTool.DisableMonoScriptByTag("InMainGame");
        shopView = ShopView.Create();
        shopView.succee += OnBuyDiamondOver;
    }

    /// <summary>
    /// A purchase of one or more adds the bought diamonds and calls Excute again. The InMainGame
    /// scripts are re-enabled either way.
    /// </summary>
    private void OnBuyDiamondOver (int buyCount){
        shopView.succee -= OnBuyDiamondOver;
        if(buyCount >0){
        stage.stageCondition.diamond += buyCount;
        Excute();
        }
        GameTool.EnableMonoScriptByTag("InMainGame");
    }

    private bool IsCanUse()
    {
        return (ownCount.number > 0 );
    }

    private bool IsDiamondEnough() {
        return stage.stageCondition.diamond >= price.number;
    }


    public void Excute()
    {
        
        // Presses during the cooldown do nothing. The cooldown restarts before payment, so a press
        // that opens the shop also starts it.
        if(cd>0){
            return;
        }
        cd = 3.0f;

        if (IsCanUse())
        {
            ownCount.ChangeNumber(-1);
            // Owned items are spent first and recorded in Global.ItemFromPacket.
            Global.ItemFromPacket.Add(this.type);
        }
        else {
            if (IsDiamondEnough()) {
                ownCount.ChangeNumber(-1);
                stage.stageCondition.diamond -= price.number;
                Global.DiamondUsedInGame += price.number;

                // A diamond purchase is also sent to the server with the battle id and item type;
                // its result callback does nothing.
                ReqMall reqMall = new ReqMall();
                reqMall.SetContext(new SimpleContext());
                reqMall.BuyInGame(delegate(bool o)
                {
                }, Global.BattleId, (int)type);

            }
            else {
                BuyDiamond();
                return;
            }
        }

        GameObject go = null;
        switch (this.type)
        {

            case ItemType.refresh:

                // The stage situation is held at none during the rebuild and set to check
                // afterwards.
                stage.situ = GameSitu.none;
                RefreshAllStars();
                stage.situ = GameSitu.check;

                break;
            case ItemType.missile:

                stage.situ = GameSitu.none;
                GameTool.LoadPrefabAsGameObject(ref go, "itemNuclearDrop");                
                // The missile prefab is placed at the origin with z -160 and joins the stage's
                // upper-layer animations. Its play-over event ends the skill.
                go.transform.position = Vector3.zero+new Vector3 (0,0,-160);
                this.bombNuclear = go.GetComponent<BombNuclear>();
                bombNuclear.stage = stage;
                stage.uplayerAnimations.Add(bombNuclear);
                missile = go.GetComponent<SpinePlayOnce>();
                missile.OnPlayOverEvent += OnMissileExcuteOver;

                break;

            case ItemType.ufo:

                stage.situ = GameSitu.none;
                GameTool.LoadPrefabAsGameObject(ref go, "ufo");        
                ufo = go.GetComponent<Ufo>();

                go.transform.position = new Vector3(0, 0, -250    );

                List<Star> starsList = stage.GetStarsList();
                starsList= stage.FindStarNoBlock(starsList);

                List<Star> starsListSelect = new List<Star>();

                // Draws random unblocked stars without repeats, and pickedCount stops the draw
                // after 15.
                int pickedCount = 0;
                for (int j = 0; j < starsList.Count; j++) {
                    int removeIdx = Random.Range(0, starsList.Count);
                    starsListSelect.Add(starsList[removeIdx]);
                    starsList.RemoveAt(removeIdx);
                    pickedCount++;
                    if (pickedCount > 14) {
                        break;
                    }
                }

                ufo.isLastShot = false;
                ufo.stage = stage;
                ufo.starTargets = starsListSelect;
                stage.uplayerAnimations.Add(ufo);
                ufo.OnOverEvent += OnUfoExcuteOver;

                break;
        }

        // The buttons are refreshed after each use, so the buy button replaces the use button once
        // the owned count reaches zero.
        ShowButton();
    }

    private void ShowButton() {
        btnBuy.SetActive(false);
        btnUse.SetActive(false);

        if(this.ownCount.number>0){
            btnUse.SetActive(true);
        }
        else{
            btnBuy.SetActive(true);
        }
    }
    private void OnUfoExcuteOver()
    {
        // The handler is unsubscribed first so it runs once. Then the UFO is removed from the
        // stage list and destroyed, and the stage returns to check.
        ufo.OnOverEvent -= OnUfoExcuteOver;
        stage.uplayerAnimations.Remove(ufo);
        Destroy(ufo.gameObject);
        OnOver();
    }

    private void OnMissileExcuteOver()
    {
        missile.OnPlayOverEvent -= OnMissileExcuteOver;
        stage.uplayerAnimations.Remove(bombNuclear);
        OnOver();
    }

    private void OnOver()
    {
        stage.situ = GameSitu.check;
    }


}
