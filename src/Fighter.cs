/*
 * Runs one side of a Spine-animated duel: queued attacks, hits, poison and dizziness, and the HP
 * and power bars. Attacks wait as attackStruct entries in attackStack. When the idle animation
 * ends, OnAttackLanch pops the front entry and plays it. Its damage and finalDamage events apply
 * currAttackSruct to the enemy through attackOnPoint, and the end of the attack reports to the
 * stage and returns to idle. Start binds the fighter to the left or right HUD objects, depending
 * on whether the stage returns it as the human or the AI fighter. Hits are dropped once the stage
 * leaves the Gaming phase or a fighter dies.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One queued attack: the animation to play, the per-hit damage used by damage events, and the full
/// amount used by the finalDamage event of a big shot.
/// </summary>
public class attackStruct 
{
    public string attackName;
    public float attackValue;
    public float totalAttackValue;

    public attackStruct(string attackN, float attackV, float totalAttackV)
    {
        attackName=attackN;
        attackValue=attackV;
        totalAttackValue=totalAttackV;
    
    }
}

public class Fighter : MonoBehaviour {
    
    public SkeletonAnimation self;

    protected Fighter enemy;

    public HpBar hpBar;
    public PowerBar powerBar;
    

    private enum Phase
    {
        adle,
        attack,
        hurt,
        dizz,
        die,
    }

    private enum RoundType
    {
        none,
        attack ,
        bigShot ,
        skill ,
    }

   



    /// <summary>
    /// Depths used by Attack: the attacker gets z_forward and its enemy gets z_away, one unit
    /// apart.
    /// </summary>
    private int z_forward = -131;
    private int z_away = -130;

    //状况 普通 眩晕 中毒
    private enum Situ { 
        normal,
        dizz,
        poison,
    }

    /// <summary>
    /// Queue of pending attacks, where index 0 is launched next. Big shots are inserted at the
    /// front and normal attacks are appended.
    /// </summary>
    public List<attackStruct> attackStack;

    public attackStruct currAttackSruct;

    private bool firstRound;

    /// <summary>
    /// Remaining one-second ticks of poison and dizziness; any value above zero means the effect is
    /// active.
    /// </summary>
    public int poisonSec;
    public int dizzSec;
    /// <summary>
    /// Countdown to the next tick, reset to one second after each tick.
    /// </summary>
    private float poisonTime = 1.0f;
    private float dizzTime = 1.0f;

    /// <summary>
    /// HP change applied on each poison tick, as computed by MakePoison.
    /// </summary>
    private float hurtByPoison;

    private Situ myState = Situ.normal;

    private RoundType roundType =RoundType.none;

    private GameObject pHead;
    public bool isWin = false;

    public Stage stage;

    public FighterBaseInfo fighterInfo;

    public bool isCanAttack;

    /// <summary>
    /// Clamped to zero after each hit in attackOnPoint.
    /// </summary>
    public float nextAttackValue = 0;

    public bool isLive = true;

    private GameObject goPoison;
    private GameObject pTalk;
    // Use this for initialization
    void Start()
    {
        attackStack = new List<attackStruct>();
        self = GetComponent<SkeletonAnimation>();
        // This subscription is what lets the Spine events drive the fight through
        // OnAnimationEvent.
        self.state.Event += OnAnimationEvent;
        // The human fighter uses the left HUD objects and takes pTalk from rwPos, while the AI
        // fighter uses the right ones and takes pTalk from lwPos.
        if (stage.GetHumenFighter() == this)
        {
            pHead = GameObject.Find("lHeadNum");
            pTalk = GameObject.Find("rwPos");
            goPoison =stage.goPoisonL;
            hpBar = stage.lHp;
            powerBar = stage.lPow;
            enemy = stage.GetAIFighter();
            
        }
        else if(stage.GetAIFighter() == this)
        {
            pHead = GameObject.Find("rHeadNum");
            goPoison = stage.goPoisonR;
            hpBar = stage.rHp;
            powerBar = stage.rPow;
            enemy = stage.GetHumenFighter();
            pTalk = GameObject.Find("lwPos");
        }

        goPoison.SetActive(false);

        SetHp();
        // The power bar runs from 0 to 10000 and starts empty.
        powerBar.valueMax = 10000;
        powerBar.valueCurr = 0;

    }

    // Update is called once per frame

    public virtual void Update()
    {
        InBaseUpdate();
        
    }

    /// <summary>
    /// Death is checked only while alive, and CheckDie clears isLive, so its death path runs once.
    /// </summary>
    public void InBaseUpdate()
    {
        if (isLive) {
            CheckDie();
        }
    }

    /// <summary>
    /// Both timers count down on every call. A tick fires when its timer drops below zero while the
    /// effect is active, and then the timer restarts at one second.
    /// </summary>
    protected void CheckDizzPoison()
    {
        dizzTime -= Time.deltaTime;
        poisonTime -= Time.deltaTime;

        if (IsOnDizz() && dizzTime < 0)
        {
            dizzSec--;
            dizzTime = 1.0f;
            // When the last dizz second is used up, the fighter returns to idle.
            if (!IsOnDizz())
            {
                RemoveDizz();
            }

        }
        if (IsOnPoison() && poisonTime < 0) {
            NumberColorType color = NumberColorType.red;
            GameObject go = null;
            GameTool.LoadPrefabAsGameObject(ref go, "headNumNotice");
            go.transform.position = pHead.transform.position;
            FlyUpNumber fun = go.GetComponent<FlyUpNumber>();
            fun.sign = NumberSignType.minus;
            fun.color = color;
            // The floating number shows the magnitude rounded, with 1 as the minimum; for example,
            // a per-tick value of -0.4 rounds to 0 and is shown as 1.
            int shownNumber = Mathf.RoundToInt(Mathf.Abs(hurtByPoison));
            if (shownNumber <= 0)
            {
                shownNumber = 1;
            }
            fun.number = shownNumber;

            // hurtByPoison is applied exactly as stored, so its sign decides whether HP falls.
            hpBar.ChangeValue(hurtByPoison);
            
            poisonSec--;
            poisonTime = 1.0f;
            // On the last tick, the poison marker and the bar's poison state are cleared.
            if (!IsOnPoison()) {
                RemovePosison();
            }
        }
    }

    public virtual void SetHp()
    {
        // The fighter starts at full HP taken from fighterInfo.
        hpBar.valueCurr = fighterInfo.hp;
        hpBar.valueMax = fighterInfo.hp;
    }

    public void MakeWeaponAttack(float value)
    {
        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, fighterInfo.fighterName + "Weapon");
        // Spawns the prefab named fighterName plus Weapon at the talk position, with z set to the
        // enemy's z minus 30. It then flies to a point 100 above the enemy and 30 lower in z,
        // carrying value as its damage.
        go.transform.position = pTalk.transform.position+new Vector3(0,0,enemy.transform.position.z-30);
        WeaponItemFly wif = go.AddComponent<WeaponItemFly>();
        wif.tarFighter = enemy;
        wif.flyTime = 0.8f;
        wif.hurtValue = value;
        wif.v3Target = new Vector3(0, 100, -30) + enemy.transform.position;
        wif.reSetTargetPosition = true;
    }

    public void NoticeAttackOver()
    {
        stage.OnFightOver(this);
    }

    protected void AddAttackNormal(float val)
    {
        

        // nextAttackValue keeps the damage queued and not yet spent; each entry holds only its own.
        nextAttackValue += val;

        int random = Random.Range(1, 6);

        random = 4;

        int hitCount=0;

        switch (random)
        {
            case 1:
            case 2:
                hitCount= 1;
                break;
            case 3:
                hitCount = 2;
                break;
            case 4:
                hitCount = 1;
                break;
            case 5:
                hitCount = 4;
                break;
        }
            

        // With hitCount 2 or 4 the queued hit takes only a share. For example, 300 with hitCount 2
        // gives 150.
        float hitValue = val /hitCount ;

        // The animation name is attack0 followed by the switch value; attack06 is used separately
        // for the big shot.
        string attackName = "attack0" + random;

        attackStruct attack = new attackStruct(attackName, hitValue, 0);
        // Normal attacks join the end of the queue, behind anything already waiting.
        attackStack.Add(attack);

    }
    protected void AddAttackBigShot(float val)
    {
      
        nextAttackValue += val;

        string attackName = "attack06";
        // A big shot carries no per-hit value; its whole amount is applied once by the finalDamage
        // event.
        attackStruct attack = new attackStruct(attackName, 0, val);
        // Inserted at the front, so it launches at the next idle end ahead of queued normal
        // attacks. The power bar is emptied to pay for it.
        attackStack.Insert(0, attack);
        powerBar.MakeEmpty();
    }

    

    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        

        // After a win, any non-idle animation that ends switches back to looping idle. This
        // happens before the Gaming-phase check, which would otherwise drop the event.
        if (isWin)
        {
            if (e.ToString() == "end" && state.ToString() !="adle"  )
            {
                ChangeAnimation("adle",true);
                return;
            }
        }

        
        if (!IsActive()) {
            return ;
        }
        if (!isLive) {
            return ;
        }
        // A shake event shakes the main camera by 15 units in x and y for one second.
        if (e.ToString() == "shake") {
            iTween.ShakePosition(Camera.main.camera.gameObject, new Vector3(15, 15, 0), 1.0f);
        }
        if (e.ToString() == "cut") {
            // The die animation is also the reaction to a big shot. Its cut event sends a fighter
            // that still has HP to dizz or idle instead of finishing the fall.
            if (state.ToString() == "die") {
                if (hpBar.valueCurr > 0) { 
                    if(IsOnDizz()){
                        ChangeAnimation("dizz", true);
                    }
                    else{
                        ChangeAnimation("adle", true);
                    }
                    return ;
                }
            }
        }
        // Only attack animations deal damage: damage events apply the per-hit value, and
        // finalDamage applies the full big-shot amount.
        if (state.ToString().StartsWith("attack") && e.ToString() == "damage") {
            attackOnPoint(false);
            return;
        }
        if (state.ToString().StartsWith("attack") && e.ToString() == "finalDamage")
        {
            attackOnPoint(true);
            return;
        }

        // Any other event matters only if it is the end event.
        OnEndEvent(e.ToString() == "end", state);
    }

    private void OnEndEvent(bool isEnd, Spine.AnimationState state) {
       

        if (!isEnd) {
            return;
        }

        if (!isLive) {
            return;
        }
        // While dizzy, every ending animation is replaced by looping dizz, so queued attacks wait
        // until the dizz ends.
        if (IsOnDizz())
        {
            if (state.ToString() != "dizz")
            {
                ChangeAnimation("dizz", true);
            }
            return;
        }

        if (state.ToString() == "adle")
        {
            // When an idle loop ends with an attack queued, that attack launches; with an empty
            // queue, idle keeps looping.
            if (OnAttackLanch(state))
            {
                return;
            }
        }
        else if (state.ToString().StartsWith("attack"))
        {
            // OnAttackOver reports to the stage before idle restarts.
            OnAttackOver();

			ChangeAnimation ("adle",true);
        }
        else
        {
            ChangeAnimation("adle", true);
        }

    }

    /// <summary>
    /// Pops the front queue entry, plays its animation and keeps it in currAttackSruct, which
    /// attackOnPoint reads when that animation's damage events arrive. Returns false when nothing
    /// is queued.
    /// </summary>
    public virtual bool OnAttackLanch(Spine.AnimationState state)
    {
		if (attackStack.Count > 0)
		{
			Attack(attackStack[0].attackName);
			currAttackSruct = attackStack[0];

				attackStack.RemoveAt(0);
			return true;
		}


        return false;
    }

    private void attackOnPoint(bool bigShot)
    {
        if (!IsActive())
        {
            return;
        }

        // No damage lands on a dead enemy or on one playing attack06, so a big shot also acts as a
        // guard.
        if (!enemy.isLive) {
            return ;
        }
        if (enemy.self.AnimationName == "attack06") {
            return ;
        }

        if (bigShot)
        {
            enemy .HurtByBigShot(currAttackSruct, true);
            nextAttackValue -= currAttackSruct.totalAttackValue;
        }
        else
        {
            // During this fighter's own big shot, damage events only make the enemy flinch; the HP
            // loss and the number are left to finalDamage.
            if (self.AnimationName == "attack06") {
                enemy.HurtByNormalAttack(currAttackSruct,false, false);
            }
            else {
                enemy.HurtByNormalAttack(currAttackSruct);
                // Example: nextAttackValue 300 with a 150 hit leaves 150. A result below zero is
                // set to 0 just below.
                nextAttackValue -= currAttackSruct.attackValue;
            }
        }
        if(nextAttackValue<=0){
            nextAttackValue=0;
        }
        
    }

    public void CheckDie() {
        // Removing the handler stops any further animation events from reaching this fighter once
        // it has lost.
        if (hpBar.valueCurr <= 0 )
        {
            Lose();
            isLive = false;
            self.state.Event -= OnAnimationEvent;
            stage.OnFighterDie(this);
            RemovePosison();
        }
    }

    public void HurtByNormalAttack(attackStruct attk ,bool changeValue=true,bool showNum=true)
    {
        // The hurt animation and sound play every time; changeValue and showNum control only the
        // HP change and the floating number.
        ChangeAnimation("hurt");
        
        AddSound("hurt");

        if (changeValue)
        {
            hpBar.ChangeValue(-attk.attackValue);
        }
        if(showNum){
            NumberColorType color = NumberColorType.red;
            GameObject go = null;
            GameTool.LoadPrefabAsGameObject(ref go, "headNumNotice");
            go.transform.position = pHead.transform.position;
            FlyUpNumber fun = go.GetComponent<FlyUpNumber>();
            fun.sign = NumberSignType.minus;
            fun.color = color;
            int shownNumber = Mathf.RoundToInt(Mathf.Abs(attk.attackValue));
            if (shownNumber <= 0)
            {
                shownNumber = 1;
            }
            fun.number = shownNumber;
        }
    }

    public void HurtByBigShot(attackStruct attk, bool showNum=true)
    {
        // A big shot plays the die animation as a knockdown, and the cut handling in
        // OnAnimationEvent brings a surviving fighter back up.
        ChangeAnimation("die");

        AddSound("hurt");
        
        hpBar.ChangeValue(-attk.totalAttackValue);

        if (showNum)
        {
            NumberColorType color = NumberColorType.red;
            GameObject go = null;
            GameTool.LoadPrefabAsGameObject(ref go, "headNumNotice");
            go.transform.position = pHead.transform.position;
            FlyUpNumber fun = go.GetComponent<FlyUpNumber>();
            fun.sign = NumberSignType.minus;
            fun.color = color;
            int shownNumber = Mathf.RoundToInt(Mathf.Abs(attk.totalAttackValue));
            if (shownNumber <= 0)
            {
                shownNumber = 1;
            }
            fun.number = shownNumber;
        }
    }

    public void HurtByPoison(float value,bool showNum=true) {
        HurtByItem(value, showNum);
    }

    public void HurtByItem(float value, bool showNum = true)
    {
        // Item damage is ignored outside the Gaming phase, after death, and while this fighter is
        // playing attack06.
        if (!IsActive()) {
            return;
        }
        if (!isLive) {
            return;
        }
        if (self.AnimationName == "attack06") {
            return ;
        }
        ChangeAnimation("hurt");

        AddSound("hurt");

        hpBar.ChangeValue(-value);
        if (showNum)
        {
            NumberColorType color = NumberColorType.red;
            GameObject go = null;
            GameTool.LoadPrefabAsGameObject(ref go, "headNumNotice");
            go.transform.position = pHead.transform.position;
            FlyUpNumber fun = go.GetComponent<FlyUpNumber>();
            fun.sign = NumberSignType.minus;
            fun.color = color;
            int shownNumber = Mathf.RoundToInt(Mathf.Abs(value));
            if (shownNumber <= 0)
            {
                shownNumber = 1;
            }
            fun.number = shownNumber;
        }
    }

    /// <summary>
    /// Heals by value and shows a green plus number. Unlike the damage numbers, there is no minimum
    /// of 1, so a heal under 0.5 shows 0.
    /// </summary>
    public void AddHp(float value,bool showNum=true)
    {

        hpBar.ChangeValue(value);
        if (showNum)
        {
            NumberColorType color = NumberColorType.green;
            GameObject go = null;
            GameTool.LoadPrefabAsGameObject(ref go, "headNumNotice");
            go.transform.position = pHead.transform.position;
            FlyUpNumber fun = go.GetComponent<FlyUpNumber>();
            fun.sign = NumberSignType.plus;
            fun.color = color;
            fun.number = Mathf.RoundToInt(Mathf.Abs(value));
        }

    }

    public void AddPower(float value)
    {
        powerBar.ChangeValue(value);
    }




    /// <summary>
    /// After switching to dizz, the handler is left removed, so animation events are ignored until
    /// the next ChangeAnimation subscribes again. ForceDizz keeps the events flowing.
    /// </summary>
    public void Dizz()
    {
        ChangeAnimation("dizz",true);
        self.state.Event -= OnAnimationEvent;
    }
    public void ForceDizz()
    {
        ChangeAnimation("dizz", true);
    }

    public void WakeUp()
    {
        ChangeAnimation("adle",true);
    }

    /// <summary>
    /// Plays the named attack with a matching sound and moves both fighters in z: the attacker to
    /// z_forward and the enemy to z_away.
    /// </summary>
    public void Attack(string attkName)
    {
        ChangeAnimation(attkName);

        AddSound(attkName);

        Vector3 posZ = transform.position;
        posZ.z = z_forward;
        transform.position = posZ;

        posZ = enemy.transform.position;
        posZ.z = z_away;
        enemy.transform.position = posZ;


    }


	/// <summary>
	/// The handler is removed before the animation is set and added back after Reset. This keeps
	/// one subscription on the state in use after Reset, so repeated calls do not stack handlers.
	/// </summary>
	public void ChangeAnimation(string animationName,bool loop=false){
        self.state.Event -= OnAnimationEvent;
		self.AnimationName = animationName;
		self.loop = loop;
        self.Reset();
        self.state.Event += OnAnimationEvent;
	}

    public virtual void OnAttackOver()
    {
        NoticeAttackOver();
        
    }

    /// <summary>
    /// Spreads totalHurt evenly over seconds one-second ticks. For example, -90 over 3 gives -30 per
    /// tick. seconds must not be zero.
    /// </summary>
    public void MakePoison(int seconds,float totalHurt) {
        hurtByPoison = totalHurt / seconds;
        poisonSec = seconds;
        // Restarting the timer makes the first tick land one second after the poison is applied.
        poisonTime = 1.0f;
        hpBar.AddPoison();
        goPoison.SetActive(true);
    }

    public void RemovePosison(){
        poisonSec = 0;
        hpBar.RemovePoison();
        goPoison.SetActive(false);
    }

    /// <summary>
    /// time counts one-second ticks. A new call replaces any remaining dizz instead of adding to
    /// it.
    /// </summary>
    public void MakeDizz(int time) {
        dizzSec = time;
        dizzTime = 1.0f;
        ChangeAnimation("dizz", true);
    }

    public void RemoveDizz() {
        dizzSec = 0;
        ChangeAnimation("adle", true);
    }

    public bool IsOnDizz() {
        return dizzSec > 0;
    }
    public bool IsOnPoison() {
        return poisonSec > 0;
    }

    protected bool IsActive() {
        return stage.currPhase == GamePhase.Gaming;
    }

    public void Win(){
        isWin = true;
        RemovePosison();
    }

    public void Lose() {
        ChangeAnimation("die");
        AddSound("die");
        // Track 0's end time is set to 1.1, so the die animation's end event arrives at that
        // point.
        self.state.GetCurrent(0).endTime = 1.1f;
    }

    private void AddSound(string soundName) {
        // The sound folder and file prefix both come from the fighter name, and one name is mapped
        // to another so both share a sound set. Example: name abc with sound hurt gives
        // abc/abc_hurt.
        string fighterId = fighterInfo.fighterName.ToString();
        if (fighterId == "ken")
        {
            fighterId = "ryu";
        }
        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, "soundPlay");
        AudioPlay play = go.GetComponent<AudioPlay>();
        play.soundFile = fighterId + "/" + fighterId + "_" + soundName;
        play.loop = false;
    }
}
