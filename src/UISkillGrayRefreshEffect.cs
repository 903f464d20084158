/*
 * Makes the attached sprite pulse by tweening its alpha to 0.3 and then to 0.6, taking 0.6 seconds
 * for each, and swapping the target whenever a tween finishes, without end.
 */
using UnityEngine;
/*
 * 技能重新随机出现时变灰的动画
 * 
 * 
 * */
public class UISkillGrayRefreshEffect : MonoBehaviour {

    private bool isUp=false;

    void Start()
    {
        
    }

    void Update()
    {

    }

    public void InitView()
    {
        // Starting with isUp false makes the first tween fade down to 0.3.
        isUp = false;
        changeAlpha(isUp);
    }

    void changeAlpha(bool isup)
    {
        UISprite sp = GetComponent<UISprite>();
        if (isup)
        {
            TweenAlpha tAlpha = TweenAlpha.Begin(this.gameObject, 0.6f, 0.6f);
            tAlpha.AddOnFinished(changeFinish);
        }
        else
        {
            TweenAlpha tAlpha = TweenAlpha.Begin(this.gameObject, 0.6f, 0.3f);
            tAlpha.AddOnFinished(changeFinish);
        }
    }

    void changeFinish()
    {
        // Flipping the flag before the next call alternates the target each time.
        isUp = !isUp;
        changeAlpha(isUp);
    }
}
