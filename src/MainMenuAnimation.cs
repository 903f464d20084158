/*
 * Runs the main-menu Spine intro and keeps UI objects pinned to skeleton bones. InitView
 * subscribes to animation events, starts the "appear" animation and hides the stat, icon, button
 * and role widgets. OnAnimationEvent reacts to named events. "show_character" and "show_button"
 * look up bones and turn on per-frame following in Update. Other appear events reveal single
 * widgets through EventShow, and the "end" event switches to the looping "adle" animation and
 * shows the icon and role. Update turns bone world coordinates into local UI positions each frame
 * while the flags are set.
 */
using UnityEngine;
using Spine;



public class MainMenuAnimation : MonoBehaviour
{

    public SkeletonAnimation skAnima;

    public GameObject goRolePoint;
    public GameObject goLeft;
    public GameObject goLeftEffect;
    public GameObject goRight;
    public GameObject goName;

    /// <summary>
    /// Set once the character bone is found; Update then moves the role point and name every frame.
    /// </summary>
    private bool isShowRole;
    /// <summary>
    /// Set on "show_button"; Update then moves the left and right plates every frame.
    /// </summary>
    private bool isShowBtn;

    private Bone boneRoleData;
    private Bone boneLeft;
    private Bone boneRight;
    private Bone boneName;

    public GameObject text_atk;
    public GameObject text_hp;
    public GameObject text_pow;
    public GameObject icon;
    public GameObject progressATK;
    public GameObject progressHP;
    public GameObject progressPOW;
    public GameObject goSkills;
    public GameObject goContent;
    public GameObject goRole;


    void Start()
    {
        InitView();
    }

    void Update()
    {
        if (isShowRole)
        {
            // The name bone is looked up again every frame, while the character bone keeps the
            // reference found by the events.
            boneName = skAnima.skeleton.bones.Find(d => d.data.name == "name");
            // Bone world units are scaled by 100 and offset. A worldX of 1.2 gives 250, and a
            // worldY of 0.5 gives -13.
            goRolePoint.transform.localPosition = new Vector3(boneRoleData.worldX * 100 + 130, boneRoleData.worldY * 100 - 63, 0);
            // The name uses half that scale: a worldX of 2 gives 2 * 100 / 2 - 4 = 96.
            goName.transform.localPosition = new Vector3(boneName.worldX * 100 / 2 - 4, boneName.worldY * 100 / 2 - 3, 0);
        }

        if (isShowBtn)
        {
            // Both plates share the Y offset of 800 + 46.54, so a worldY of -8 gives 46.54. Only
            // the X offsets differ: +130 on the left, -110 on the right.
            goLeft.transform.localPosition = new Vector3(boneLeft.worldX * 100 + 130, boneLeft.worldY * 100 + 800 + 46.53997f, 0);
            goRight.transform.localPosition = new Vector3(boneRight.worldX * 100 - 110, boneRight.worldY * 100 + 800 + 46.53997f, 0);
        }
    }


    private void InitView()
    {
        // Events drive everything after this. The widgets hidden below are only switched on from
        // OnAnimationEvent.
        skAnima.state.Event += OnAnimationEvent;

        ChangeAnimation("appear");

       

        //appear
        progressATK.SetActive(false);
        progressHP.SetActive(false);
        progressPOW.SetActive(false);
        text_atk.SetActive(false);
        text_hp.SetActive(false);
        text_pow.SetActive(false);
        icon.SetActive(false);
        goContent.SetActive(false);
        goRole.SetActive(false);
        //appear-end


        goRolePoint.SetActive(false);
        goLeft.SetActive(false);
        goRight.SetActive(false);
        goSkills.SetActive(false);
    }



    
    public virtual void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Matches on the ToString text of the state and the event. At the end of "appear" it loops
        // "adle" and shows the final widgets.
        if (state.ToString() == "appear" && e.ToString() == "end")
        {
            ChangeAnimation("adle",true);
            AppearEnd();

            // The left effect is shown for one intro only; the static flag is cleared so later
            // intros skip it.
            if (UIVitoryControl.isOpenPVPStyle)
            {
                goLeftEffect.SetActive(true);
                UIVitoryControl.isOpenPVPStyle = false;
            }
        }

        if (state.ToString() == "adle" && e.ToString() == "start")
        {
            // Re-reads the character bone when the idle loop starts; Update uses it while
            // isShowRole is true.
            boneRoleData = skAnima.skeleton.bones.Find(d => d.data.name == "character");

            if (boneRoleData != null)
            {
                isShowRole = true;
            }
        }

        if (state.ToString() == "appear" && e.ToString() == "show_character")
        {
            boneRoleData = skAnima.skeleton.bones.Find(d => d.data.name == "character");
            boneName = skAnima.skeleton.bones.Find(d => d.data.name == "name");

            // Logs the name bone position; a missing "name" bone would throw here.
            Debug.Log("boneName---worldX:" + boneName.worldX * 100 + "--worldY:" + boneName.worldY * 100);
            

            if (boneRoleData != null)
            {
                goRolePoint.SetActive(true);
                goName.SetActive(true);
                isShowRole = true;
            }
        }

        if (state.ToString() == "appear" && e.ToString() == "show_button")
        {
            boneLeft = skAnima.skeleton.bones.Find(d => d.data.name == "lower_l_plate");
            boneRight = skAnima.skeleton.bones.Find(d => d.data.name == "lower_r_plate");

            // Update starts following boneLeft and boneRight from the next frame.
            goLeft.SetActive(true);
            goRight.SetActive(true);
            goContent.SetActive(true);

            isShowBtn = true;
        }

        // Every "appear" event also re-reads the character bone and goes to EventShow; names not
        // in its switch change nothing.
        if (state.ToString() == "appear")
        {
            boneRoleData = skAnima.skeleton.bones.Find(d => d.data.name == "character");

            EventShow(e.ToString());
        }
    }

    /// <summary>
    /// Sets the animation name, speed and loop flag, then resets the SkeletonAnimation so they take
    /// effect before OnAnimationEvent is subscribed to its state.
    /// </summary>
    public void ChangeAnimation(string animationName, bool loop = false, float timeScale = 1)
    {


        skAnima.AnimationName = animationName;
        skAnima.timeScale = timeScale;
        skAnima.loop = loop;
        skAnima.Reset();

        skAnima.state.Event += OnAnimationEvent;
    }


    private void EventShow(string eventName)
    {
        switch (eventName)
        {
            case "show_atk_value": progressATK.SetActive(true); break;
            case "show_hp_value": progressHP.SetActive(true); break;
            case "show_pow_value": progressPOW.SetActive(true); break;
            case "show_text_atk": text_atk.SetActive(true); break;
            case "show_text_hp": text_hp.SetActive(true); break;
            case "show_text_pow": text_pow.SetActive(true); break;
            // "show_price" turns on the skills group.
            case "show_price": goSkills.SetActive(true); break;
        }

    }

    private void AppearEnd()
    {
        // Only called when "appear" ends, after every staged reveal.
        icon.SetActive(true);
        goRole.SetActive(true);
    }

    public void AniOver()
    {
        Debug.Log("---aniover");

    }



}
