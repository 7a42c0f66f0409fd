/*
 * Maps an AnimatorHandler style to a tween function that gives start at time 0 and start + length
 * at duration; any unlisted style gives null.
 */
using UnityEngine;

public static class Easing
{
	public static AnimatorHandler.Ease GetEase(AnimatorHandler.Style style)
	{
		switch (style)
		{
			case AnimatorHandler.Style.Linear: return Linear;
			case AnimatorHandler.Style.QuadraticIn: return QuadraticIn;
			case AnimatorHandler.Style.QuadraticOut: return QuadraticOut;
			case AnimatorHandler.Style.QuadraticInOut: return QuadraticInOut;
		}
		return null;
	}

	private static float Linear(float time, float start, float length, float duration)
	{
		return start + length * time / duration;
	}

	private static float QuadraticIn(float time, float start, float length, float duration)
	{
		time /= duration;
		return start + length * time * time;
	}

	private static float QuadraticOut(float time, float start, float length, float duration)
	{
		time /= duration;
		return start - length * time * (time - 2);
	}

	private static float QuadraticInOut(float time, float start, float length, float duration)
	{
		// Time is measured in half-durations. With duration 2, length 10 and time 1.5, time
		// becomes 1.5, then 0.5 after the decrement, and the result is -5 * (0.5 * -1.5 - 1) =
		// 8.75.
		time /= duration / 2;
		if (time < 1)
			return start + length / 2 * time * time;
		time--;
		return start - length / 2 * (time * (time - 2) - 1);
	}
}
