/*
 * Moves a ball through its Rigidbody2D at a random heading and a set speed. Each frame, Update
 * sets any velocity axis near zero to ±0.1. DestroySweet plays a pooled blast effect where the
 * ball is and then removes it. Awake needs an object tagged BlastEffectPool plus a collider, a
 * rigidbody, a sprite and a particle system on the ball.
 */
using UnityEngine;

public class BallController : MonoBehaviour {

	// when it was destoried then we will play the animations

	[SerializeField]
	private int _cost; 

	[SerializeField]
	private string _uniqueId;

	public int Cost{
		get{ return _cost; }
	}

	public string UniqueId{
		get{ return _uniqueId; }
	}

	SpriteRenderer spRenderer;
	Rigidbody2D physics;
	Vector2 velocity;
	Collider2D _collider;
	ParticleSystem particles;

	// this is the default the first time i am starting it
	float defaultSc = 1f; 
	private BlastEFfectPool blastPool; 

	public Sprite BallImage{
		get{
			if(spRenderer == null){
				spRenderer = GetComponent<SpriteRenderer>(); 
			}
			return spRenderer.sprite; 
		}
	}

	void Awake(){
		blastPool = GameObject.FindGameObjectWithTag ("BlastEffectPool").GetComponent<BlastEFfectPool> (); 
		_collider = GetComponent<Collider2D>();
		physics = GetComponent<Rigidbody2D>();
		// The prefab's scale is recorded so that SetScale works relative to it, and SetScale(1)
		// restores it.
		defaultSc = this.transform.localScale.x;
		spRenderer = GetComponent<SpriteRenderer>();
		particles = GetComponent<ParticleSystem>(); 
		particles.Stop(); 
		physics.angularDrag = 0;
	}

	public void BeginMove(float speed)
	{
		Vector2 vel = Vector2.zero;
		vel.x = Random.Range(-1f, 1f);
		vel.y = Random.Range(-1f, 1f);
		// Normalizing before scaling makes the speed exact whatever random direction is picked.
		vel.Normalize();
		vel *= speed;
		velocity = vel;
		physics.velocity = velocity;
		physics.angularVelocity = Random.Range(200f, 500f);
	}

	public void StopMove()
	{
		velocity = Vector2.zero;
		physics.velocity = velocity;
		physics.angularVelocity = 0;
	}

	public void SetScale(float sc){
		this.transform.localScale = new Vector3 (sc * defaultSc, sc * defaultSc, sc * defaultSc); 
	}

	public void Spark()
	{
		particles.Play();
	}

	void Update () {

		Vector2 vel = physics.velocity;
		if (Mathf.Approximately(vel.x, 0))
		{
			// Random.Range(0, 2) gives 0 or 1, so the sign is picked with even odds.
			vel.x = (Random.Range (0, 2) <= 0) ? -0.1f : 0.1f;
		}
		if (Mathf.Approximately(vel.y, 0))
		{
			vel.y = (Random.Range (0, 2) <= 0) ? -0.1f : 0.1f;
		}
		physics.velocity = vel;		
	}

	public void DestroySweet()
	{
		Destroy(spRenderer);
		ParticleSystem ps = blastPool.GetEffect ();
		ps.transform.position = this.transform.position;
		ps.Play();
		Destroy(this.gameObject);
	}
}
