/*
 * Base page behaviour that follows its PageAnimator's events to decide when the Escape key may
 * call Back. Back is allowed only after a page finishes loading, and the permission is cleared
 * when loading starts, when the page unloads and after Back runs.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class PageController : MonoBehaviour
{
    private SoundController click;
	PageAnimator _animator;

	protected bool canBack;

	private void Awake()
	{
		_animator = GetComponent<PageAnimator>();
		_animator.onBeginAnimation += ScreenStartLoading;
		_animator.onDoneAnimation += ScreenDidLoad;
		_animator.onUnload += ScreenDidUnload;
        // Needs an object tagged ClickSound carrying a SoundController in the scene.
        click = GameObject.FindGameObjectWithTag("ClickSound").GetComponent<SoundController>();
    }

	private void Start()
	{
		
	}


	protected virtual void ScreenStartLoading()
	{
		Debug.Log("Screen Loading");

		canBack = false;
	}


	protected virtual void ScreenDidLoad()
	{
		Debug.Log("Screen Loaded");

		canBack = true;
	}


	protected virtual void ScreenDidUnload()
	{
		Debug.Log("Screen Unloaded");

		canBack = false;
	}

	protected virtual void Back()
	{
        click.Play();
		canBack = false;
	}

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && canBack)
        {
            Back();
        }
    }

    public virtual void Purchased(Product p)
    {
    }
}
