/*
 * Runs the ready-go intro: the first delay plays the ready_go sound and shows its text, and a
 * second 2-second delay removes the text and reports GameStart.
 */
using UnityEngine;

public class TextShowPVP : TextShow
{
    private string winOrLose;
    
    protected override void OnTimeDelayUp(object obj)
    {
        // TimeDelay destroys itself after firing, so each step unsubscribes the spent one and step
        // 1 attaches a fresh one.
        this.timeDelay.OnTimeUpEvent -= new TimeDelay.EventHandle(OnTimeDelayUp);
        switch (this.timeDelayStep)
        {
            case 1:
                {
                    //播放声音
                    GameObject goSound=null;
                    GameTool.LoadPrefabAsGameObject(ref goSound,"soundPlay", null);
                    AudioPlay ap = goSound.GetComponent<AudioPlay>();
                    ap.soundFile = "ready_go";
                    ap.loop = false;

                    GameTool.LoadPrefabAsGameObject(ref this.goTxt, "txtReadyGo", null);
                    this.timeDelay = this.gameObject.AddComponent<TimeDelay>();
                    this.timeDelay.OnTimeUpEvent += new TimeDelay.EventHandle(OnTimeDelayUp);
                    this.timeDelay.delaySeconds = 2f;
                    this.timeDelayStep = 2;
                    break;
                }
            case 2:
                {
                    Destroy(this.goTxt);
                    this.goTxt = null;
                    NoticeDisPlayOver(TextShowSitu.GameStart);
                    break;
                }
        }

        // After step 2 goTxt is null, so only step 1's new text is moved onto txtPos.
        if (this.goTxt)
        {
            this.goTxt.transform.position = this.txtPos.transform.position;
        }
    }
}
