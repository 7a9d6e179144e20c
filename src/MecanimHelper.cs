/*
 * Hosts coroutines for static animation helpers on a lazily created singleton object.
 * SetFinitAnimation sets an Animator bool and, after a delay, sets it back to the opposite value,
 * so the bool acts as a short pulse. SetAnimationEvent broadcasts a method name to a GameObject
 * after that event's delay.
 */
using UnityEngine;
using System.Collections;
using AnimationEvent = CharacterAction.AnimationEvent;

public class MecanimHelper : MonoBehaviour
{
	static MecanimHelper instance;

	public static MecanimHelper Instance()
    {
        if (instance == null)
        {
            // Creating the object with this component and then calling Awake on it assigns
            // instance to the new helper.
            var helper = new GameObject("MecanimHelper", typeof(MecanimHelper)).GetComponent<MecanimHelper>();
            helper.Awake();
            return helper;
        }
        else
            return instance;
    }

    void Awake()
    {
        instance = this;
    }

	public static void SetFinitAnimation(Animator animator, string _name)
	{
        // With the defaults, SetFinitAnimation(a, "Jump") sets Jump to true and sets it back to
        // false 0.1 seconds later.
        SetFinitAnimation(animator, _name, true);
	}

    public static void SetFinitAnimation(Animator animator, string _name, bool _value)
    {
        if (instance == null)
            Instance();

        animator.SetBool(_name, _value);

		var anim = new AnimToSet();
		anim.animator = animator;
		anim.name = _name;
		anim.boolValue = !_value;

		instance.StartCoroutine (instance.ChangeAnimState(anim, 0.1f));
    }
	
	public static void SetFinitAnimation(Animator animator, string _name, bool _value, float delay)
	{
		animator.SetBool(_name, _value);
		
		var anim = new AnimToSet();
		anim.animator = animator;
		anim.name = _name;
		anim.boolValue = !_value;
		
		instance.StartCoroutine (instance.ChangeAnimState(anim, delay));
	}

	public static void SetAnimationEvent(AnimationEvent animationEvent)
	{
		Instance ().StartCoroutine (Instance().ApplyEvent (animationEvent));
	}

	IEnumerator ApplyEvent(AnimationEvent animationEvent)
	{
		yield return new WaitForSeconds (animationEvent.delay);

		// BroadcastMessage calls the named method on every component of go and of its children.
		animationEvent.go.BroadcastMessage (animationEvent.functionName);
	}

    IEnumerator ChangeAnimState(AnimToSet animToSet, float time)
    {
	    yield return new WaitForSeconds(time);

	    // The animator may be destroyed during the wait; a destroyed Unity object compares equal
	    // to null, so the reset is skipped.
	    if (animToSet.animator != null)
		    animToSet.animator.SetBool(animToSet.name, animToSet.boolValue);
    }
}
