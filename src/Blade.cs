/*
 * Stretches a blade's two ends outward from a centre point, drawing a bent line and a trigger
 * collider through the ends and the centre. Each frame Update moves the unfinished ends and asks
 * the shape border whether an end has reached it. Once both ends are done, the controller is told
 * to cut between them and the blade removes itself. Fire must be called before Update does
 * anything.
 */
using System.Collections.Generic;
using UnityEngine;

// fires from the left and fro, the left then cuts things which comes to it
// they are shapes fixed shapes and it has a cam which destroys and unneeded
// cut made between the illuminated points
public class Blade : MonoBehaviour
{
    public enum Direction
    {
        Left = 0,
        Right = 2,
        Top = 1,
        Bottom = 3
    }

    [SerializeField]
    private SpriteRenderer aPoint;

    [SerializeField]
    private SpriteRenderer bPoint;

    [SerializeField]
    private SpriteRenderer cPoint;

    [SerializeField]
    private string id;

    [SerializeField]
    private float speed;

    private Sprite pointSprite;
    private Vector3 pos1;
    private Vector3 pos2;
    private Vector3 center;

    private Direction ad;
    private Direction bd;

    private bool isStart;

    private StrokePolygon line;
    private StrokePolygon border;
    private CollidePolygon collide;

    private bool aDone;
    private bool bDone;
    public bool isDestroyed = false;

    // alll the blades have components now
    void Awake()
    {
        // These components are added here so that Fire can configure them later.
        line = gameObject.AddComponent(typeof(StrokePolygon)) as StrokePolygon;
        collide = gameObject.AddComponent(typeof(CollidePolygon)) as CollidePolygon;
    }

    public void Fire(Vector3 pos1, Vector3 pos2, Vector3 center, Direction a, Direction b, Material mat)
    {
        this.pos1 = pos1;
        this.pos2 = pos2;
        this.center = center;
        ad = a;
        bd = b;
        isStart = true;

        CreateLineObject();

        line.useWorldSpace = true;
        line.material = mat;

        CreateCollideObject();

		border = GameController.Instance.ShapeBorder ();

        aDone = false;
        bDone = false;

        cPoint.transform.position = center;
    }

    // the direction may be this for here 
    private void SetRotation(Transform _trans, Direction dir)
    {
        float zRot = 0;
        if (dir == Direction.Bottom)
        {
            zRot = 180;
        }
        if (dir == Direction.Left)
        {
            zRot = 90;
        }
        if (dir == Direction.Right)
        {
            zRot = 270;
        }

        // Rotate adds to the transform's current rotation rather than setting it; Top adds
        // nothing.
        _trans.Rotate(new Vector3(0, 0, zRot));
    }

    // this make the colors of all the line and things colored 
    private void CreateLineObject()
    {
        Color c = GameController.Instance.BladeColor();

        line.loop = false;
        line.color = c;
        line.sortingLayer = "Blade";
        line.sortingOrder = 0;
        line.SetWidth(0.05f);

        line.vertices = new List<Vector3> { pos1, center, pos2 };
    }

    private void CreateCollideObject()
    {
        collide.isTrigger = true;
        collide.vertices = new List<Vector3> { pos1, center, pos2 };
        collide.Draw(true, 0.05f, false);
    }

    void Update()
    {
        if (isStart)
        {
					
			if (!aDone)
            {
                Step(ref pos1, ad);
                aPoint.transform.position = pos1;
            }
            if (!bDone)
            {
                Step(ref pos2, bd);
                bPoint.transform.position = pos2;
            }

            // A new vertex list is built each frame, and the collider shares that same list.
            line.vertices = new List<Vector3> { pos1, center, pos2 };
            collide.vertices = line.vertices;

            // isCollission takes the end by reference, and the vertices were already set above, so
            // any change it makes to the end shows on the next frame.
            if (border.isCollission(ref pos1, center, ad))
            {
                // The flag makes sure the end marker is destroyed only once, even though the
                // border check keeps running every frame.
                if(!aDone)
                    Destroy(aPoint);
                aDone = true;
            }

            if (border.isCollission(ref pos2, center, bd))
            {
                if(!bDone)
                    Destroy(bPoint);
                bDone = true;
            }
            // after the blade is cutted then we can destory the balde 
            if (aDone && bDone)
            {
                // Cut receives the final end positions, and only after both ends have reached the
                // border.
                GameController.Instance.Cut(pos1, pos2);
				isDestroyed = true; 
                Destroy(this.gameObject);
            }
        }
    }


    private void Step(ref Vector3 p, Direction d)
    {
        Vector3 to = p;
        if (d == Direction.Left) to.x -= 1;
        else if (d == Direction.Right) to.x += 1;
        else if (d == Direction.Top) to.y += 1;
        else if (d == Direction.Bottom) to.y -= 1;

        // Lerp toward a point one unit away moves deltaTime * speed units; e.g. speed 5 at 0.02 s
        // moves 0.1 units. Lerp clamps the factor at 1, so one frame moves at most one unit.
        p = Vector3.Lerp(p, to, Time.deltaTime * speed);
    }

    // collider 2d 
    void OnTriggerEnter2D(Collider2D col)
    {
        Debug.Log("Collision with: " + col.gameObject.name);

        // collisoin with projectile
        if (col.gameObject.layer == 8)
        {
            // Layer 8 objects are passed on as a ball hit, and the blade is removed without making
            // a cut.
            GameController.Instance.BallCollideWithBlade(col.gameObject);
            isDestroyed = true;
            Destroy(this.gameObject);
        }
    }
}
