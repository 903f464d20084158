/*
 * Plays the scripted dialogue for the current section, one line at a time, in one of two speech
 * bubbles. Create finds the section's DiaLogModel, opens the panel and calls StartPlay. StartPlay
 * parses the text into showTextList and shows entry 0 with a typewriter effect. When a line
 * finishes typing, TypewriterPlayEnd either marks the dialogue finished or starts a TimeDelay that
 * advances to the next line. Update handles clicks: a click while typing speeds the line up, a
 * click between lines advances at once, and a click after the last line calls Finish and destroys
 * the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 对白界面相关脚本
/// </summary>
public class DiaLogView : MonoBehaviour
{
    /// <summary>
    /// 播放回调
    /// </summary>
    public Action Finish;

    /// <summary>
    /// 1A 2B
    /// </summary>
    public GameObject diaLogA;

    /// <summary>
    /// 1A 2B
    /// </summary>
    public GameObject diaLogB;

    /// <summary>
    /// A 文字
    /// </summary>
    public UILabel labTextA;

    /// <summary>
    ///  B 文字
    /// </summary>
    public UILabel labTextB;

    /// <summary>
    ///  播放速度
    /// </summary>
    public int playSpeed = 20;

    /// <summary>
    /// 延迟时间
    /// </summary>
    public float delayTime = 5f;

    /// <summary>
    /// 播放列表
    /// </summary>
    public List<ShowTextModel> showTextList = new List<ShowTextModel>();

    /// <summary>
    /// Index into showTextList of the line now shown; raised both by a click and by the TimeDelay
    /// handler.
    /// </summary>
    private int currText;
    /// <summary>
    /// True from PlayNext until the typewriter reports the end of the line; while it is true,
    /// clicks only speed the text up.
    /// </summary>
    private bool playState = false;
    private bool isFinish = false;

    /// <summary>
    /// 创建对白
    /// </summary>
    /// <param name="finish">回调</param>
    /// <returns>如无对白则返回false</returns>
    public static bool Create(Action finish)
    {
        // Only the first model whose sectionID matches the current section is used; with none, no
        // panel is created and false is returned.
        DiaLogModel dlm = XmlSysConfig.DiaLogModel.Where(a => a.sectionID == Global.CURR_SECTIONDATA.sectionId).FirstOrDefault();
        if (dlm != null)
        {
            GameObject diaLogObj = UIManager.instance.ShowPanel("DiaLog/Prefab_DiaLog", "001");
            DiaLogView dlv = diaLogObj.GetComponent<DiaLogView>();
            dlv.Finish = finish;
            dlv.StartPlay(dlm);
            return true;
        }
        return false;
    }

    void Start()
    {
    }

   void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (playState)
            {
                TypewriterEffect te = labTextA.gameObject.GetComponent<TypewriterEffect>();
                if (te.IsPlay)
                {
                    // At 10000 characters per second, the rest of the line appears almost at once.
                    te.charsPerSecond = 10000;
                }

                te = labTextB.gameObject.GetComponent<TypewriterEffect>();
                if (te.IsPlay)
                {
                    te.charsPerSecond = 10000;
                }
            }
            else if (isFinish)
            {
                if (Finish != null)
                {
                    Finish();
                }
                Destroy(gameObject);
                isFinish = false;
            }
            else
            {
                // A click between lines skips the wait; PlayNext removes the pending TimeDelay, so
                // the timer cannot advance a second time.
                currText++;
                PlayNext(currText);
            }
        }
    }

    /// <summary>
    /// 开始播放对话
    /// </summary>
    /// <param name="dlm">对白内容</param>
    public void StartPlay(DiaLogModel dlm)
    {
        string str = dlm.text;
        // The text has the form "1,Hello;2,Hi;". Splitting on ';' gives "1,Hello", "2,Hi" and a
        // trailing empty piece, which is skipped. Only parts[1] is kept as text, so a line's text
        // ends at its second comma.
        string[] strSub = str.Split(';');
        foreach (string s in strSub)
        {
            if(s != string.Empty)
            {
                string[] parts= s.Split(',');
                showTextList.Add(new ShowTextModel(int.Parse(parts[0]),parts[1]));
            }
        }

        PlayNext(0);
    }

    private void PlayNext(int index)
    {
        diaLogA.SetActive(false);
        diaLogB.SetActive(false);
        playState = true;

        // Any delay still pending from the previous line is destroyed before a new line starts.
        TimeDelay td1 = gameObject.GetComponent<TimeDelay>();
        if (td1 != null)
        {
            Destroy(td1);
        }

        // An index past the end leaves both bubbles hidden and the view stays in this state.
        if(index >= showTextList.Count)
        {
            return;
        }

        ShowTextModel stm = showTextList[index];
        ShowDia(stm);
    }

    /// <summary>
    /// 显示对白
    /// </summary>
    /// <param name="st">对白内容</param>
    private void ShowDia(ShowTextModel st)
    {
        // Target 1 uses bubble A and target 2 uses bubble B; any other value shows nothing. Speed
        // and PlayEnd are set before the text, so the new line types at playSpeed.
        if(st.diaTaget == 1)
        {
            diaLogA.SetActive(true);
            TypewriterEffect te = labTextA.gameObject.GetComponent<TypewriterEffect>();
            te.charsPerSecond = playSpeed;
            te.PlayEnd = TypewriterPlayEnd;
            labTextA.text = st.text;
        }
        else if (st.diaTaget == 2)
        {
            diaLogB.SetActive(true);
            TypewriterEffect te = labTextB.gameObject.GetComponent<TypewriterEffect>();
            te.charsPerSecond = playSpeed;
            te.PlayEnd = TypewriterPlayEnd;
            labTextB.text = st.text;
        }
    }

    /// <summary>
    /// 播放一行结束回调
    /// </summary>
    private void TypewriterPlayEnd()
    {
        playState = false;
        // With 3 lines, the check is true when currText is 2, so isFinish is set after the third
        // line and no timer is started.
        if(currText >= showTextList.Count - 1)
        {
            isFinish = true;
            return;
        }
        TimeDelay td = gameObject.AddComponent<TimeDelay>();
        td.delaySeconds = delayTime;
        // After delayTime seconds, the handler removes its own component and shows the next line.
        td.OnTimeUpEvent += delegate (object o) {
            currText++;
            Destroy(td);
            PlayNext(currText);
        };
    }

    /// <summary>
    /// 对白内容
    /// </summary>
    public class ShowTextModel
    {
        public int diaTaget;
        public string text;

        public ShowTextModel(int diaTaget, string text)
        {
            this.diaTaget = diaTaget;
            this.text = text;
        }
    }
}
