/*
 * Sizes and places a UI element as a share of the screen in pixels, either once at Start or every
 * frame when m_scaleOnce is off. UpdateTranform first scales the element to fill the chosen
 * fraction of the screen. It then pins the element to any chosen edges and adds fixed and
 * screen-relative offsets.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleWidget : MonoBehaviour
{
	private RectTransform _rect;
	private Transform _transform;
	private Transform _cameraTransform;

	private float _pixelsPerUnit;

	[SerializeField]
	private bool m_scaleOnce = true;

	[SerializeField]
	private bool m_isLeft;
	[SerializeField]
	private bool m_isRight;
	[SerializeField]
	private bool m_isBottom;
	[SerializeField]
	private bool m_isTop;

	[SerializeField]
	private Vector2 m_position;
	[SerializeField]
	private Vector2 m_positionOffset;

	[SerializeField]
	private Vector2 m_sizeOffset;

	[SerializeField]
	private bool m_scaleHeight;
	[SerializeField]
	private bool m_scaleWidth;

	[SerializeField]
	private bool m_fitAspect;

	[SerializeField]
	private Vector2 m_scalePercent;

	private void Awake()
	{
		_transform = transform;
		_cameraTransform = Camera.main.transform;
		_rect = GetComponent<RectTransform>();
	}

	private void Start()
	{
		_pixelsPerUnit = GetComponentInParent<CanvasScaler>().referencePixelsPerUnit;
		UpdateTranform();
	}

	private Vector2 ScreenToWorld(Vector2 v)
	{
		v.x /= _pixelsPerUnit;
		v.y /= _pixelsPerUnit;

		return v;
	}

	private void UpdateTranform()
	{
		Vector2 screen = new Vector2(Screen.width, Screen.height);

		Vector2 oldScale = _transform.localScale;
		// Scale is reset to 1 so that the rect size read next is unscaled.
		_transform.localScale = new Vector2(1, 1);

		Vector2 size = new Vector2(_rect.rect.width, _rect.rect.height);

		Vector2 toFit = screen;
		toFit.x *= m_scalePercent.x;
		toFit.y *= m_scalePercent.y;
		toFit += m_sizeOffset;

		Vector2 scale;
		scale.x = toFit.x / size.x;
		scale.y = toFit.y / size.y;

		// Example: a 1080 by 1920 screen at 50% by 10% gives a 540 by 192 target; for a 200 by 100
		// rect that is a scale of 2.7 by 1.92, and fitting both axes uses 1.92 for both, so the
		// element keeps its shape.
		if (m_fitAspect)
		{
			if (m_scaleWidth && m_scaleHeight)
			{
				if (scale.x < scale.y)
					scale.y = scale.x;
				else
					scale.x = scale.y;
			}
			else if (m_scaleWidth)
			{
				scale.y = scale.x;
			}
			else if (m_scaleHeight)
			{
				scale.x = scale.y;
			}
			else
			{
				scale = oldScale;
			}
		}
		else
		{
			// Without aspect fitting, each axis that is not chosen keeps its previous scale.
			if (!m_scaleWidth) scale.x = oldScale.x;
			if (!m_scaleHeight) scale.y = oldScale.y;
		}

		_transform.localScale = scale;

		size = new Vector2(_rect.rect.width * scale.x, _rect.rect.height * scale.y);

		Vector2 toPosition = _cameraTransform.position;
		toPosition = Camera.main.WorldToScreenPoint(toPosition);

		// Starting from the camera centre in screen coordinates, an edge flag moves the element to
		// that edge and back in by half its scaled size; setting both opposite flags leaves that
		// axis centred.
		if (m_isLeft && !m_isRight)
		{
			toPosition.x -= screen.x / 2;
			toPosition.x += size.x / 2;
		}

		if (m_isRight && !m_isLeft)
		{
			toPosition.x += screen.x / 2;
			toPosition.x -= size.x / 2;
		}

		if (m_isBottom && !m_isTop)
		{
			toPosition.y -= screen.y / 2;
			toPosition.y += size.y / 2;
		}

		if (m_isTop && !m_isBottom)
		{
			toPosition.y += screen.y / 2;
			toPosition.y -= size.y / 2;
		}

		toPosition += m_positionOffset;

		toPosition.x += m_position.x * screen.x;
		toPosition.y += m_position.y * screen.y;


		_transform.position = toPosition;
	}

	private void Update()
	{
		if (!m_scaleOnce)
		{
			UpdateTranform();
		}
	}
}
