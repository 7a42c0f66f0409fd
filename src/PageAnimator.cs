/*
 * Slides one page in while pushing the current page out, with each page holding a list of
 * transitions to other pages. TransitTo picks the matching transition and works out the start
 * position and duration from the camera's view size and animSpeed. It then hands the move to the
 * target page's Animate. The target moves itself and the old page together in Update until time
 * reaches duration, then hides the old page and raises onDoneAnimation. onUnload fires on the old
 * page as soon as the move starts.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class PageAnimator : MonoBehaviour
{
	[System.Serializable]
	public class Animation
	{
		public enum Direction
		{
			RightIn,
			LeftIn,
			TopIn,
			BottomIn
		}

		public PageAnimator animator;
		public Direction direction;
	}

	[SerializeField]
	private List<Animation> animations;

	[SerializeField]
	private int animationId;
	public int ID{ get {return animationId;} }

	Transform _transform;

	AnimatorHandler _animator;

	bool isAnimating;

	float duration;
	float time;

	Vector3 startPos;
	Vector3 endPos;

	Vector3 otherOffset;

	public delegate void PageShowEvent();
	public PageShowEvent onBeginAnimation;
	public PageShowEvent onDoneAnimation;
	public PageShowEvent onUnload;

	Transform _otherTransform;

	private void Awake()
	{
		_transform = transform;
		_animator = GetComponent<AnimatorHandler>();
	}

	private void Update()
	{
		if (isAnimating)
		{
			Vector3 p = _animator.GetNext(startPos, endPos, time, duration);
			_transform.position = p;
			_otherTransform.position = p + otherOffset;

			// Checked before time advances, so the last frame snaps exactly to endPos.
			if (time >= duration)
			{
				_transform.position = endPos;
				isAnimating = false;
				_otherTransform.gameObject.SetActive(false);
				DoneAnimation();
			}

			time += Time.deltaTime;
		}
	}

	public PageAnimator TransitTo(int id)
	{
		if (id == animationId)
			return this;
		Animation a = null;
		// If several entries target the same id, the last one wins.
		foreach (Animation anim in animations)
		{
			if (anim.animator.animationId == id)
			{
				a = anim;
			}
		}

		if (a == null)
		{
			Debug.LogError("Unknow Transition: " + id);
			return this;
		}

		Vector2 screen = Vector2.zero;

		// Screen size in world units from the orthographic camera; size 5 at aspect 0.5 gives 5 by
		// 10, so a sideways slide at animSpeed 10 takes 0.5 seconds.
		screen.y = Camera.main.orthographicSize * 2;
		screen.x = screen.y * Camera.main.aspect;

		Vector3 center = Vector3.zero;
		Vector3 right = Vector3.zero;
		Vector3 left = Vector3.zero;
		Vector3 zero = Vector3.zero;
		float duration = 0;

		PageTransition pt  = PageTransition.Instance;
		if (a.direction == Animation.Direction.LeftIn)
		{
			right.x = screen.x;
			left.x= -screen.x;
			duration = screen.x / pt.animSpeed;
		}
		else if (a.direction == Animation.Direction.RightIn)
		{
			right.x = -screen.x;
			left.x = screen.x;
			duration = screen.x / pt.animSpeed;
		}
		else if (a.direction == Animation.Direction.BottomIn)
		{
			right.y = screen.y;
			left.y = -screen.y;
			duration = screen.y / pt.animSpeed;
		}
		else if (a.direction == Animation.Direction.TopIn)
		{
			right.y = -screen.y;
			left.y = screen.y;
			duration = screen.y / pt.animSpeed;
		}

		_transform.position = center;
		a.animator.gameObject.SetActive(true);
		a.animator.Animate(left, zero, duration, _transform);
		Unloaded();

		return a.animator;
	}

	private void Unloaded()
	{
		if (onUnload != null)
			onUnload.Invoke();
	}

	private void Animate(Vector3 start, Vector3 end, float duration, Transform other)
	{
		// The old page keeps this offset from the moving page, so when the new page slides from
		// the left edge to zero, the old page is pushed off to the right.
		otherOffset = other.position - start;

		startPos = start;
		endPos = end;
		time = 0;

		_otherTransform = other;

		isAnimating = true;

		this.duration = duration;

		_transform.position = startPos;

		BeginAnimation();
	}

	private void BeginAnimation()
	{
		if (onBeginAnimation != null)
			onBeginAnimation.Invoke();
	}

	private void DoneAnimation()
	{
		if (onDoneAnimation != null)
			onDoneAnimation.Invoke();
	}

	public void SetupToDefault()
	{
		BeginAnimation();
		DoneAnimation();
	}
}
