/*
 * Wraps the sibling Animator so callers can start, cross-fade or stop states by name, checking
 * first that the controller holds a clip with that name. Every play and cross-fade overload sets
 * the speed and re-enables the Animator before that check. An unknown name therefore still changes
 * speed and enabled state but starts nothing. Length and IsPlaying let callers time waits against
 * clips.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AnimatorHandler : MonoBehaviour {

	Animator _animator;

	// Use this for initialization
	void Awake () {
	
		_animator = GetComponent<Animator> ();
	}
	
	public void Enable(bool in_bool){
		_animator.enabled = in_bool;
	}

	public void Play(string in_name){
		_animator.speed = 1f;
		_animator.enabled = true;
		if (HasAnimationClip (in_name)) {
			// Normalized time 0 restarts the state from its start, even if it is already playing.
			_animator.Play (in_name, 0, 0f);
		}
	}

	public void Play(string in_name, int in_layer, float in_speed){
		_animator.speed = in_speed;
		_animator.enabled = true;
		if (HasAnimationClip (in_name)) {
			_animator.Play (in_name, in_layer, 0f);
		}
	}

	public void CrossFade(string in_name){
		_animator.speed = 1f;
		_animator.enabled = true;
		if (HasAnimationClip (in_name)) {
			_animator.CrossFade (in_name,0f);
		}
	}

	public void CrossFade(string in_name, int in_layer, float in_speed){
		_animator.speed = in_speed;
		_animator.enabled = true;
		if (HasAnimationClip (in_name)) {
			// Unlike the single-argument CrossFade, this blends over 0.2 of normalized time
			// instead of switching at once.
			_animator.CrossFade (in_name,0.2f, in_layer, 0f);
		}
	}

	public void Play(string in_name, float in_speed){
		_animator.speed = in_speed;
		_animator.enabled = true;
		if (HasAnimationClip (in_name)) {
			_animator.Play (in_name, 0, 0f);
		}
	}

	public void CrossFade(string in_name, float in_speed){
		_animator.speed = in_speed;
		_animator.enabled = true;
		if (HasAnimationClip (in_name)) {
			_animator.CrossFade (in_name,0f);
		}
	}

	public void Stop(){
		_animator.enabled = false;
	}

	public bool HasAnimationClip(string in_name){
		bool result = false;
		RuntimeAnimatorController ac = _animator.runtimeAnimatorController;    //Get Animator controller
		// Checks every clip without stopping early; any exact name match makes the result true.
		for (int i = 0; i < ac.animationClips.Length; i++)                 //For all animations
		{
			if (ac.animationClips [i].name == in_name)        //If it has the same name as your clip
			{
				result = true;
			}
		}

		return result;
	}

	public float Length(string in_name){
		float result = 0f;
		RuntimeAnimatorController ac = _animator.runtimeAnimatorController;    //Get Animator controller
		for (int i = 0; i < ac.animationClips.Length; i++)                 //For all animations
		{
			if (ac.animationClips [i].name == in_name)        //If it has the same name as your clip
			{
				result = ac.animationClips [i].length;
				break;
			}
		}

		return result;
	}

	public float Speed(){
		return _animator.speed;
	}

	public bool IsPlaying(string in_name){

		// Only layer 0's current state is compared with in_name.
		if (_animator.GetCurrentAnimatorStateInfo (0).IsName (in_name)) {
			return true;
		}


		return false;
	}
}
