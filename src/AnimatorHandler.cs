/*
 * Interpolates a position between two points with an easing curve chosen in the Inspector. Start
 * must run first: it sets the style, and the style's setter fetches the delegate that GetNext
 * relies on.
 */
using UnityEngine;

public class AnimatorHandler : MonoBehaviour
{
	public delegate float Ease( float time, float start, float length, float duration );
	public enum Style { Linear, QuadraticIn, QuadraticOut, QuadraticInOut }
		
	[SerializeField]
	private Style m_easeStyle;

	private Ease _ease;
	private Style _easeStyle;		
	private Style easeStyle
	{
		get { return _easeStyle; }
		set
		{
			_easeStyle = value;
			_ease = Easing.GetEase( value );
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		easeStyle = m_easeStyle;		
	}
	
	// Calculate the next position of the object
	public Vector3 GetNext( Vector3 start, Vector3 end, float time, float duration)
	{
		if( _ease == null ) 
		{
			throw new UnityException( "Undefined Easing" );
		}	
		
		// A start of 0 and a length of 1 make the eased value a fraction of the path, which then
		// scales the vector from start to end.
		float next = _ease( time, 0, 1, duration );
		Vector3 distance = end - start;
		distance *= next;
		Vector3 pos = start + distance;
		
		return pos; 
	}

}
