/*
 * Plays a chest's Spine animations, with every name prefixed by condiName. Start begins the
 * looping "_idle" animation. Hurt and Open play "_hurt" and "_open" once. When "_hurt" ends the
 * chest returns to idle. When "_open" ends it loops "open_idle", stops handling events and calls
 * stage.OnAfterTargetOpen.
 */
using UnityEngine;

public class PVETarget : MonoBehaviour
{
    private SkeletonAnimation self;
    public StageStepTime stage;
    /// <summary>
    /// Must be set before Start, which builds the first animation name from it, for example
    /// "ice_idle".
    /// </summary>
    public string condiName = "nor";
    GameObject goTool;
    void Start()
    {
        self = GetComponent<SkeletonAnimation>();
        self.state.Event += OnAnimationEvent;

        ChangeAnimation(condiName + "_idle", true);
    }


    public void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if(e.ToString() == "end") {
            if(state.ToString() == condiName+"_hurt") {
                ChangeAnimation(condiName+"_idle", true);
            }
            else if(state.ToString() == condiName+"_open"){
                ChangeAnimation("open_idle", true);
                // The removal has to come after ChangeAnimation, because ChangeAnimation re-adds
                // the handler; in the other order the handler would stay attached.
                self.state.Event -= OnAnimationEvent;
                stage.OnAfterTargetOpen();

            }
            
        }
    }

    public void Hurt() {
        ChangeAnimation(condiName+"_hurt");
    }

    public void Open() {
        ChangeAnimation(condiName+"_open");
    }
    
    public void ChangeAnimation(string animationName, bool loop = false)
    {
        self.state.Event -= OnAnimationEvent;
        self.AnimationName = animationName;
        self.loop = loop;
        self.Reset();
        self.state.Event += OnAnimationEvent;
    }

    void AddSound(string attackname)
    {
        var sName = "ryu";
        
        GameObject go = null;
        GameTool.LoadPrefabAsGameObject(ref go, "soundPlay", null);
        AudioPlay audioPlay = go.GetComponent<AudioPlay>();
        audioPlay.soundFile = sName + "/" + sName + "_" + attackname;
        audioPlay.loop = false;
    }
}
