using UnityEngine;

public class Scaler : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		// World-space bounds include the scale, so it is reset to 1 before measuring.
		transform.localScale = new Vector2(1, 1);
		Vector2 size = GetComponent<SpriteRenderer>().bounds.size;

		Vector2 screen = Vector2.zero;

		screen.y = Camera.main.orthographicSize * 2;
		screen.x = (Camera.main.aspect) * screen.y;

		// The sprite is stretched to fill the view without keeping its aspect. Example: a 5x10
		// view and a 2x4 sprite give (2.5,2.5).
		Vector2 scale = new Vector2(screen.x / size.x, screen.y / size.y);
		transform.localScale = scale;
	}

	// Update is called once per frame
	void Update()
	{

	}
}
