/*
 * A draggable piece that carries two blade directions. On Start it picks two distinct random
 * directions, then chooses one of two sprites and a rotation to match them, and it may allow
 * rotation. A short tap turns the piece a quarter turn and advances both directions. A drag moves
 * the piece under the cursor, lifted by up to 2 units. On release, if GameController accepts the
 * spot, the piece fires: it spawns a Blade with its directions and material, moves under it,
 * shrinks and destroys itself after one second; otherwise it snaps back to its local origin.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Slicer Class
/// 
/// Add this Class to the slicer object and have the transform to its origin point
/// 
/// </summary>
public class Slicer : MonoBehaviour
{
    [SerializeField] private int _cost = 0;
    [SerializeField] private string _uniqueId;

    private float rotSpeed = 360f; // 1 loop per second
    /// <summary>
    /// A press shorter than this counts as a tap on release, and a longer press starts a move even
    /// if the cursor has not travelled.
    /// </summary>
    private float TAP_TIME = 0.2f;
    
    private Blade.Direction aDir, bDir;

    [SerializeField] private Material bladeMaterial;
    
    [SerializeField] private GameObject rotationGuide;
    [SerializeField] List<Sprite> directionSprites;

    private bool rotateAllow = true;
    
    [SerializeField] private GameObject bladePrefab;
    
    private SoundController placeSound;
    private SoundController tapSound;
    
    private bool canRotate = false;
    private bool mustRotate = false;
    private float downTime = 0.0f;

    public int Cost { get { return _cost; } }
    public string UniqueId { get { return _uniqueId; } }

    private SpriteRenderer _renderer;
    public Sprite SlicerImage
    {
        get
        {
            if (_renderer == null)
            {
                _renderer = GetComponent<SpriteRenderer>();

            }
            return _renderer.sprite;
        }
    }

    private Transform _transform;
    private bool _isDown;

    private bool isDown
    {
        get
        {
            return _isDown;
        }
        // Going from down to up tries placement first: on success Fire runs and _isDown is left
        // true, but isFired then makes Update and the mouse handlers return early. Every other
        // assignment records the press point and restores full opacity.
        set
        {
            if (_isDown && value == false)
            {
                if (GameController.Instance.CanPlaceBladeAt(_transform.position))
                {
                    Fire();
                    return;
                }
                else
                {
                    _transform.localPosition = new Vector2(0f, 0f);
                }
            }
            _isDown = value;
            touchPosition = GetMousePosition();

            var color = _renderer.color;
            color.a = 1f;
            _renderer.color = color;
        }
    }
    
    private bool isFired = false;
    private bool isMoved = false;
    private Vector3 touchPosition;
    private float yOffset = 0f;
    
    
    private void Awake()
    {
        _transform = transform;
        _renderer = GetComponent<SpriteRenderer>();

        // Objects tagged placeSlicer and tapSlicer, each with a SoundController, must already
        // exist when Awake runs.
        placeSound = GameObject.FindGameObjectWithTag("placeSlicer").GetComponent<SoundController>();
        tapSound = GameObject.FindGameObjectWithTag("tapSlicer").GetComponent<SoundController>();
    }
    
    void Start () {
        // SetupRandom relies on _renderer, which Awake has already set.
        SetupRandom();
	}
	
    private Vector3 GetMousePosition()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Zeroing z keeps the piece on the 2D plane whatever the camera depth is.
        pos.z = 0f;
        return pos;
    }
    private void ZoomIn()
    {
        Vector3 scale = _transform.localScale;
        scale *= 1.1f;
        _transform.localScale = scale;
    }
    /// <summary>
    /// This undoes the 10% enlargement from ZoomIn and clears the lift so the next drag starts
    /// unshifted.
    /// </summary>
    private void ZoomOut()
    {
        Vector3 scale = _transform.localScale;
        scale /= 1.1f;
        _transform.localScale = scale;
        yOffset = 0f;
    }
    
    private bool isDestroy = false;
    private float destroyTimer = 0f;
    private float destScale;

	// Update is called once per frame
	void Update () {
        // The shrink phase keeps running after firing: scale eases toward destScale each frame,
        // and the object is destroyed once the one-second timer runs out.
        if (isDestroy)
        {
            if (destroyTimer <= 0)
            {
                Destroy(gameObject);
            }
            Vector3 scale = new Vector3(destScale, destScale , 0);
            _transform.localScale = Vector3.Lerp(_transform.localScale, scale, Time.deltaTime * 15f);
            
            destroyTimer -= Time.deltaTime;
        }
        if(isFired) { return; }
		
        if(isDown)
        {
            Vector3 cursPos = GetMousePosition();
            cursPos.y += yOffset;

            if (isMoved == false)
            {
                // A move starts once the cursor is more than 0.5 units from the press point or the
                // press has lasted past TAP_TIME; the piece then dims to 60% alpha, enlarges and
                // hides its guide.
                isMoved = (touchPosition - cursPos).magnitude > 0.5f || downTime > TAP_TIME;
                if (isMoved)
                {
                    var color = _renderer.color;
                    color.a = 0.6f;
                    _renderer.color = color;
                    
                    
                    ZoomIn();
                    rotationGuide.SetActive(false);
                }
            }
            else
            {
                // The lift grows by 60% of any upward gap and is capped at 2; for example, if the
                // cursor rises 1 unit above the piece in a frame, yOffset grows by 0.6.
                float yOffsetDiff = cursPos.y - _transform.position.y;
                if (yOffsetDiff > 0)
                {
                    yOffset += yOffsetDiff * 0.6f;
                }
                if (yOffset > 2f){ yOffset = 2f; }
            
                _transform.position = cursPos;
            }
        }

        // The queued rotation is consumed at rotSpeed degrees per second, and the last step is
        // clamped so the total is exact: with 10 degrees left and a delta of 12, the remainder
        // goes to -2, is restored to 10, and the piece turns exactly 10. A negative angle turns it
        // clockwise.
        if (rotationRemaining > 0)
        {
            var delta = Time.deltaTime * rotSpeed;
            rotationRemaining = rotationRemaining - delta;
            if (rotationRemaining < 0)
            {
                rotationRemaining = rotationRemaining + delta;
                delta = rotationRemaining;
                rotationRemaining = 0;
            }
            _transform.Rotate(0f, 0f, -delta);
        }
        
        downTime += Time.deltaTime;
	}

    void OnMouseDown()
    {
        // Presses are ignored while GameController blocks touches.
        if(isFired || !GameController.Instance.canTouch) { return; }
        downTime = 0;
        isDown = true;
        isMoved = false;
        yOffset = 0f;
    }
    void OnMouseUp()
    {
        if(isFired) { return; }
        isDown = false;
        rotationGuide.SetActive(canRotate);
        if(isMoved) { ZoomOut(); }
        
        // A release within TAP_TIME counts as a tap, even if the piece was moved by distance.
        if (downTime < TAP_TIME)
        {
            Tap();
        }
    }

    private void Tap()
    {
        // A new quarter turn is queued only while 90 degrees or fewer are pending, so at most two
        // stack up. Directions advance at once and wrap modulo 4, so direction 3 becomes 0.
        if (canRotate && rotationRemaining <= 90f)
        {
            tapSound.Play();
            
            rotationRemaining += 90f;
            aDir = (Blade.Direction)(((int)aDir + 1) % 4);
            bDir = (Blade.Direction)(((int)bDir + 1) % 4);
        }
    }

    void Fire()
    {
        placeSound.Play();
        Debug.Log("Fired");
        isFired = true;
        
        GameObject blade = Instantiate(bladePrefab);

        blade.transform.parent = GameController.Instance.rawObjectHolder;
        blade.transform.position = Vector3.zero;

        // The slicer's parent object is moved under the blade, so it goes with the blade.
        _transform.parent.parent = blade.transform;

        Destroy(rotationGuide);
        
        var bladeController = blade.GetComponent<Blade>();
        bladeController.Fire(_transform.position, _transform.position, _transform.position, aDir, bDir, bladeMaterial);

        destroyTimer = 1f;
        isDestroy = true;
        // The shrink target is two thirds of the current width scale.
        destScale = _transform.localScale.x / 1.5f;
    }
    
    private float rotationRemaining = 0;

    /// <summary>
    /// SetupRandom sorts the directions so that aDir is below bDir. Opposite pairs use sprite 0:
    /// pair (0,2) is turned 90 and pair (1,3) is not turned. Adjacent pairs use sprite 1 turned -90
    /// times aDir, so (1,2) gives -90, and the wrapping pair (0,3) gives -270.
    /// </summary>
    void SetupRandom()
    {
        aDir = (Blade.Direction) Random.Range(0, 4);
        bDir = (Blade.Direction) Random.Range(0, 4);
        while (aDir == bDir) {
            bDir = (Blade.Direction)Random.Range(0, 4);
        }

        if (aDir > bDir) {
            Blade.Direction temp = aDir;
            aDir = bDir;
            bDir = temp;
        }

        int index = 0, deg = 0;

        if (Mathf.Abs((int)aDir - (int)bDir) == 2) {
            if ((int)aDir == 0) {
                deg = 90;
            }
        }
        else {
            index = 1;
            deg = -90 * ((int)aDir);
            if ((int)aDir == 0 && (int)bDir > 1) {
                deg = -270;
            }
        }
        
        _renderer.sprite = directionSprites[index];
        _transform.Rotate(new Vector3(0f, 0f, deg));
        // There is a 50% chance of rotation when it is allowed, and rotation is forced after
        // AlwaysRotate.
        canRotate = (Random.Range(0, 2) == 1 && rotateAllow) || mustRotate;
        rotationGuide.SetActive(canRotate);
    }


    /// <summary>
    /// If this is called before Start, SetupRandom will not grant rotation unless AlwaysRotate has
    /// set mustRotate.
    /// </summary>
    public void RotateNotAllow()
    {
        canRotate = false;
        rotateAllow = false;
        rotationGuide.SetActive(false);
    }

    public void AlwaysRotate()
    {
        canRotate = true;
        mustRotate = true;
        rotateAllow = true;
        rotationGuide.SetActive(true);
    }
    
}
