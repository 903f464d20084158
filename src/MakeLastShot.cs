/*
 * Runs the end-of-stage bonus as a state machine driven from Update. Start flags the stage, and
 * MakeBombShot marks every bomb item and sets off each star named star_Primer. Once animations and
 * removals settle, the steps left, or else the seconds left, become Ufo glow shots at random
 * unblocked stars. When those settle too, OnFinishEvent fires and the component removes itself.
 * Each phase waits by holding touchLock at 0 while stage.uplayerAnimations is not empty, and moves
 * on only after touchLock passes 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeLastShot : MonoBehaviour
{
    public Stage stage;
    private Situ situ;
    public Vector3 v3Src;
    private List<Star> starTargets;
    private List<GlowBase> glows;
    private Ufo ufo;

    public delegate void EventHandle();
    public event EventHandle OnFinishEvent;

    /// <summary>
    /// In none, Update does nothing and waits for a callback such as OnUfoOver.
    /// </summary>
    private enum Situ
    {
        none,
        bombShot,
        glowShot,
        showResult,
    }
    void Start()
    {
        stage.isOnlastShotFill = true;
        starTargets = new List<Star>();
        glows = new List<GlowBase>();
        MakeBombShot();
    }

    void Update()
    {
        switch (situ)
        {
            case Situ.bombShot:
                OnBombShot();
                break;
            case Situ.glowShot:
                OnGlowShot();
                break;
            case Situ.showResult:
                
                situ = Situ.none;

                if (OnFinishEvent != null)
                {
                    OnFinishEvent();
                }
                // Only this component is destroyed, not its GameObject.
                Destroy(this);
                break;
        }
    }

    private void OnGlowShot()
    {
        stage.BannerTimerPause();
        // While any upper-layer animation such as the Ufo runs, touchLock is held at 0, so the
        // count toward the threshold starts over after it ends.
        if (stage.uplayerAnimations.Count > 0)
        {
            stage.touchLock = 0;
            return;
        }
        
        stage.StarsRemoving();//该行必须要在下方task end的判断前，否则会有问题
        
        if (stage.touchLock > 2)
        {
            //send result
            situ = Situ.showResult;
        }
    }

    private int GetGlowShotNumber()
    {
        if (stage.BannerGetCurrStep() > 0)
        {
            return stage.BannerGetCurrStep();
        }
        else if (stage.BannerGetCurrTimeSec() > 0)
        {
            // Seconds turn into shots at one per three seconds, rounded down: 10 seconds left
            // gives 3 shots, and 2 seconds gives 0.
            return stage.BannerGetCurrTimeSec() / 3;
        }
        return 0;
    }

    private void MakeGlowShot()
    {
        int glowShotNumber = GetGlowShotNumber();
        List<Star> starsLeft = stage.GetStarsList();
        starsLeft = stage.FindStarNoBlock(starsLeft);
        // The count is capped at the unblocked stars left, so each shot gets its own star.
        if (glowShotNumber > starsLeft.Count)
        {
            glowShotNumber = starsLeft.Count;
        }

        for (int i = 0; i < glowShotNumber; i++)
        {
            int index = UnityEngine.Random.Range(0, starsLeft.Count);
            starTargets.Add(starsLeft[index]);
            starsLeft.RemoveAt(index);
        }


        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, "Ufo", null);
        go.transform.position = new Vector3(0, 0, -250);
        ufo = go.GetComponent<Ufo>();
        ufo.stage = stage;
        ufo.starTargets = starTargets;
        // Putting the Ufo in uplayerAnimations and setting situ to none parks Update until
        // OnUfoOver moves on to glowShot.
        stage.uplayerAnimations.Add(ufo);
        ufo.OnOverEvent += OnUfoOver;
        situ = Situ.none;
    }
    private void OnUfoOver()
    {
        ufo.OnOverEvent -= OnUfoOver;
        stage.uplayerAnimations.Remove(ufo);
        stage.animating = true;
        stage.touchLock = 0;
        situ = Situ.glowShot;
    }

    void OnGlowMoveOver(GlowBase glow)
    {
        glows.Remove(glow);
        if (glow.targetStar)
        {
            // The grid slot is cleared before ForceRemoveByGlow, needFillVacancies is raised, and
            // each hit scores 300.
            stage.stars[glow.targetStar.row][glow.targetStar.col] = null;
            glow.targetStar.ForceRemoveByGlow();
            stage.AddScore(300);
            stage.needFillVacancies = true;
        }

        // Only the last glow to arrive restarts the glowShot wait.
        if (glows.Count <= 0)
        {
            stage.animating = true;
            stage.touchLock = 0;
            situ = Situ.glowShot;
        }
    }


    private void OnBombShot()
    {
        stage.BannerTimerPause();
        if (stage.uplayerAnimations.Count > 0)
        {
            stage.touchLock = 0;
            return;
        }
        
        stage.StarsRemoving();//该行必须要在下方task end的判断前，否则会有问题

        if (stage.touchLock > 2)
        {
            // Once the bombs settle, any steps or seconds left become glow shots; with none left,
            // the result shows at once.
            if (GetGlowShotNumber() > 0)
            {
                MakeGlowShot();
            }
            else
            {
                //send result
                situ = Situ.showResult;
            }
        }
    }

    public void MakeBombShot()
    {
        stage.animating = true;
        stage.touchLock = 0;
        stage.isInLastShot = true;

        for (int r = 0; r < stage.m_height; r++)
        {
            for (int c = 0; c < stage.m_width; c++)
            {
                Star star = stage.stars[r][c];
                if (!star) continue;

                // Every item type whose name starts with bomb is marked, which covers all five
                // kinds from GetItemBombNameByRandom.
                if (star.itemInfo != null && star.itemInfo.type.ToString().StartsWith("bomb"))
                {
                    star.Mark();
                }
                if (star.gameObject.name == "star_Primer")
                {
                    star.TouchBombBoom();
                }
            }
        }
        situ = Situ.bombShot;
    }
}
