/*
 * Lets callers drive character animation with the same SetBool and SetTrigger calls whether the
 * character has an Animator or only a legacy Animation component. With an Animator, calls pass
 * straight through. Without one, the parameter name is matched to a CharacterAction of the same
 * name, whose clip is cross-faded in or queued and whose events are broadcast. currentAction
 * tracks the clip that was played immediately, and Update falls back to the action of the
 * Animation's default clip once that clip stops.
 */
using UnityEngine;
 

[System.Serializable]
public class CharacterAction
{
    [System.Serializable]
    public class AnimationEvent
    {
        public GameObject go;
        public string functionName;
        public float delay;
    }
    public string name;
    public string animationName;
    public bool interrupt;
    public bool mustEnd;
    public float blendTime;
    public AnimationEvent[] events;
    public float speed = 1;

    public void Act()
    {
        foreach (AnimationEvent e in events)
        {
            e.go.BroadcastMessage(e.functionName);
        }
    }
}

public class AnimationsHelper : MonoBehaviour
{
    public Animator animator;
    public Animation animation;
    public GameObject target;
    public CharacterAction[] actions;
    public CharacterAction currentAction;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        animation = GetComponentInChildren<Animation>();

        if (animator != null)
        {
            target = animator.gameObject;
        }
        else if (animation != null)
        {
            target = animation.gameObject;
        }
    }

    void Update()
    {
        if (animator == null)
        {
            // Once the current clip has stopped, currentAction becomes the first action whose
            // animationName equals the Animation's default clip name.
            if (!animation.IsPlaying(currentAction.animationName))
            {
                foreach (CharacterAction action in actions)
                {
                    if (action.animationName == animation.clip.name)
                    {
                        currentAction = action;
                        break;
                    }
                }
            }
        }
    }


    public void SetBool(string _name, bool value)
    {
        if(animator != null)
        {
            animator.SetBool(_name, value);
        }
        else
        {
            // In legacy mode the value is ignored, so SetBool(name, false) plays the named action
            // just as true does.
            ApplyAction(_name);
        }
    }   

    public void SetTrigger(string _name)
    {
        if (animator != null)
        {
            animator.SetTrigger(_name);
        }
        else
        {
            ApplyAction(_name);
        }
    }

  


    void ApplyAction(string _name)
    {
        // Only the first action with a matching name is applied.
        for (int i = 0; i < actions.Length; i++)
        {
            if (actions[i].name == _name)
            {
                if (PlayAnimation(actions[i]))
                {
                    // currentAction changes only when the clip was cross-faded in immediately, but
                    // the action's events are broadcast on both paths.
                    currentAction = actions[i];
                }
                actions[i].Act();
                break;
            }
        }
    }

    bool PlayAnimation(CharacterAction action)
    {
        // Events with no target default to the Animation's GameObject, and this is written back
        // into the action.
        foreach(CharacterAction.AnimationEvent e in action.events)
        {
            if (e.go == null)
            {
                e.go = animation.gameObject;
            }
        }

        // The new clip cuts in only if the action allows interrupting and the running action does
        // not have to finish; otherwise it is queued after the current clip and false is returned.
        if (action.interrupt && !currentAction.mustEnd)
        {
            // The action's speed is set only on this immediate path, not for queued clips.
            animation[action.animationName].speed = action.speed;
            animation.CrossFade(action.animationName, action.blendTime);
        }
        else
        { 
            animation.CrossFadeQueued(action.animationName, action.blendTime);
            return false;
        }
        return true;
    }
}
