/*
 * Drives a character's idle behaviour from a coroutine started in Start. Each cycle it picks an
 * animation from the public status and plays it through an AnimatorHandler added at Awake.
 * TouchButton interrupts only while the status is Idle.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharacterController : MonoBehaviour {

	CharacterStatus _status;

	AnimatorHandler _animatorHandler;

	CharacterBodyNode _bodyNode;

	public CharacterStatus status{
		get{
			return _status;
		}
		set{
			_status = value;
		}
	}

	bool _hasTouch = false;

    

	void Awake(){
		_animatorHandler = gameObject.AddComponent<AnimatorHandler> ();
		_bodyNode = GetComponent<CharacterBodyNode> ();
	}

	// Use this for initialization
	void Start () {
		StartCoroutine (AI ());
	}

	IEnumerator AI(){
		while (true) {

			string animationName = "idle_sayhi";
			switch (status) {
			case CharacterStatus.Idle:
				// Integer Random.Range excludes the upper bound, so values 0 to 4 each map to one
				// case.
				int test = Random.Range (0, 5);
				switch (test) {
				case 0:
					animationName = "idle";
					break;
				case 1:
					animationName = "idle_sayhi";
					break;
				case 2:
					animationName = "idle_talk";
					break;
				case 3:
					animationName = "idle_rolleye";
					break;
				case 4:
					animationName = "singing";
					break;
				}
                    
				break;
			case CharacterStatus.Touch:
				// "Touch" replays every second as long as _hasTouch was set during the wait; the
				// first quiet second ends it and returns to Idle, and the default "idle_sayhi"
				// then plays.
				while (true) {
					_hasTouch = false;

					_animatorHandler.Play ("Touch");

					yield return new WaitForSeconds (1f);
					if (!_hasTouch) {
						break;
					}
				}
				status = CharacterStatus.Idle;
				break;
			case CharacterStatus.Singing:
				animationName = "singing";
				break;
			}
            
			_animatorHandler.CrossFade (animationName);
			yield return new WaitForSeconds (_animatorHandler.Length (animationName));
			// Items are hidden after each clip finishes, as TouchButton does before playing.
			_bodyNode.DisableAllAnimationItem ();

			yield return new WaitForSeconds (_animatorHandler.Length ("touch"));
		}
	}

	public void TouchButton(){
		if (status == CharacterStatus.Idle) {
			_hasTouch = true;
			_bodyNode.DisableAllAnimationItem ();
			_animatorHandler.Play ("touch");
		}
	}
}
