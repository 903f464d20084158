/*
 * Plays one Spine word clip chosen by the numeric type and, when the clip signals its end, hands
 * control to a result view. Start maps the type to a clip name and plays it. OnAnimationEvent
 * forwards every event to OnAimation. On an event whose text is end, it starts
 * HandlerWhereAnimationEnd, which hides and destroys the parent and calls In on the view matching
 * the clip.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class WordAnimation : SpineSortOrder
{
    public SkeletonAnimation animation;
    public int type;

    private string animationName = string.Empty;

    //判断界面
    public UIVitoryView vitoryView;
    public UIDefeatView defeatView;
    public UIDefeatPVPView defeatPVPView;
    public UIVitoryPVPView vitoryPVPView;

    public ServerObjectView serverView;

    public override void Start()
    {
        animationName = GetAnimationNameByType(type);
        skAnima = animation;
        ChangeAnimation(animationName, false, 1f);
    }

    //动画回调事件
    public override void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (OnAimation != null)
        {
            OnAimation(state, trackIndex, e);
        }
        Debug.Log(state.ToString()+ "--" + e.ToString());
        // The comparison uses the event's ToString text, so the clip must carry an event that
        // prints as end for the hand-off to happen.
        if (e.ToString() == "end")
        {
            StartCoroutine(HandlerWhereAnimationEnd(1));
        }

    }

    //根据类型获取不同的动画
    public string GetAnimationNameByType(int type)
    {
        string _value = string.Empty;
        // Types 0 to 8 map to clip names, and any other value returns an empty name.
        // UIVitoryPVPView sets type 2, which gives challenge_vic.
        switch (type)
        {
            case 0:
                _value = "achieve";
                break;
            case 1:
                _value = "challenge_fail";
                break;
            case 2:
                _value = "challenge_vic";
                break;
            case 3:
                _value = "exp";
                break;
            case 4:
                _value = "fail";
                break;
            case 5:
                _value = "level";
                break;
            case 6:
                _value = "step";
                break;
            case 7:
                _value = "task";
                break;
            case 8:
                _value = "victory";
                break;
        }
        return _value;
    }

    //途径目录界面
    public IEnumerator HandlerWhereAnimationEnd(int waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Scaling the parent to 0.001 hides it at once, and Destroy removes it five seconds later.
        // Only four of the names call a view, and that view field must be set or the In call
        // throws.
        transform.parent.localScale = new Vector3(0.001f, 0.001f, 0.001f);
        Destroy(transform.parent.gameObject,5);
        switch (animationName)
        {
            case "achieve":
                break;
            case "challenge_fail":
                defeatPVPView.In();
                break;
            case "challenge_vic":
                vitoryPVPView.In();
                break;
            case "exp":
                break;
            case "fail":
                defeatView.In();
                break;
            case "level":
                break;
            case "step":
                break;
            case "task":
                break;
            case "victory":
                vitoryView.In();
                break;
        }
    }
}
