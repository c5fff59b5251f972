/*
 * Plays randomly chosen clips from four lists through either an Animator or a legacy Animation
 * component. Start chooses the backend; without an Animator it makes sure there is an Animation
 * and registers every clip under its own name. A coroutine repeats action clips while alive, and
 * each clip played while alive schedules a return to a random idle clip. PlayDeathAnimation clears
 * alive, which ends the loop and suppresses later hits and idle returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterAnimator : MonoBehaviour {
	
	private Animator _animator;
	
	public List<AnimationClip> IdleAnimationClips;
	
	public List<AnimationClip> HitAnimationClips;
	
	public List<AnimationClip> ActionAnimationClips;
	
	public List<AnimationClip> DeathAnimationClips;

	private bool alive = true;

	// Use this for initialization
	void Start () {
		_animator = this.GetComponent<Animator>();
	
		// Legacy path: CrossFade looks clips up by name, so each clip is added under clip.name.
		if (_animator == null) {
			Animation _animation = this.GetComponent<Animation>();
			
			if (_animation == null)
			{
				this.gameObject.AddComponent<Animation>();
			}
			
			foreach (AnimationClip clip in IdleAnimationClips)
			{
				this.animation.AddClip(clip, clip.name);
			}

			foreach (AnimationClip clip in ActionAnimationClips)
			{
				this.animation.AddClip(clip, clip.name);
			}
			
			foreach (AnimationClip clip in HitAnimationClips)
			{
				this.animation.AddClip(clip, clip.name);
			}
			
			foreach (AnimationClip clip in DeathAnimationClips)
			{
				this.animation.AddClip(clip, clip.name);
			}
		}
		StartCoroutine(PlayRandomActionAnimations());
	}
	
	private IEnumerator PlayRandomActionAnimations()
	{
		while (alive) {
			float animLength = PlayRandomAnimation(ActionAnimationClips);
			// The wait is never shorter than the clip. A 1.2 s clip waits 1.2 to 2 s, and any clip
			// of 2 s or more waits exactly its length.
			yield return new WaitForSeconds(Random.Range(Mathf.Max(0.5f, animLength), Mathf.Max(2, animLength)));
		}
	}
	
	public float PlayDeathAnimation()
	{
		float animLength = 0;
		if (alive) {
			alive = false;
			// Returns 0 if already dead, so repeated calls do nothing. An empty death list still
			// gives 0.25.
			animLength = PlayRandomAnimation(DeathAnimationClips) + 0.25f;
		}
		return animLength;
	}
	
	public void PlayRandomHitAnimation()
	{
		if (alive) {
			PlayRandomAnimation(HitAnimationClips);
		}
	}
	
	/// <summary>
	/// Picks a clip uniformly, since the integer Random.Range excludes its upper bound. It returns
	/// the clip's length, or 0 with nothing played when the list is empty.
	/// </summary>
	private float PlayRandomAnimation(List<AnimationClip> animationClips)
	{
		float animLength = 0;
		if (animationClips.Count > 0) {
			int animationIndex = Random.Range(0, animationClips.Count);
			AnimationClip clip = animationClips[animationIndex];
			
			string animationName = clip.name;
			
			if (_animator != null)
			{	
				_animator.CrossFade(animationName, 0.1f);
				animLength = clip.length;
			} else {
				animLength = clip.length;
			}
			PlayAnimation(animationName);
			// After death alive is already false here, so the death clip is not followed by an
			// idle clip.
			if (alive) {
				StartCoroutine(ReturnToIdle(animLength));
			}
		}
		return animLength;
	}
	
	private void PlayAnimation(string animationName)
	{
		if (_animator != null) {
			_animator.CrossFade(animationName, 0.1f);
		}
		else if (animation != null)
		{
			animation.CrossFade(animationName, 0.1f);
		}
	}
	
	private IEnumerator ReturnToIdle(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Re-checked because death may happen during the wait. IdleAnimationClips must not be
		// empty, or the index lookup throws.
		if (alive) {
			string clipName = IdleAnimationClips[UnityEngine.Random.Range(0, IdleAnimationClips.Count)].name;
			if (_animator != null) {
				_animator.CrossFade(clipName, 0.1f);
			}
			else 
			{
				animation.CrossFade(clipName, 0.1f);
			}
		}
	}
}
