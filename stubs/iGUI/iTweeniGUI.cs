// Replacement for the iGUI asset's tween easing (iTweeniGUI.EaseType): the ease curves the iGUI
// element tweens use; iTween's replacement eases through it too.
using System;
using UnityEngine;

public class iTweeniGUI
{
	public enum EaseType { linear, spring, easeOutElastic, easeOutExpo, easeOutBounce, easeInOutQuad, easeOutQuint, easeOutBack }

	// Eased progress for t in 0..1 (0 at the start, exactly 1 at the end; some curves overshoot).
	public static float Ease(EaseType type, float t)
	{
		if (t >= 1f)
			return 1f;
		switch (type)
		{
			case EaseType.spring:
				return 1f - Mathf.Cos(t * Mathf.PI * 4.5f) * (float)Math.Exp(-6f * t);
			case EaseType.easeOutElastic:
				return (float)Math.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * Mathf.PI * 2f / 3f) + 1f;
			case EaseType.easeOutExpo:
				return 1f - (float)Math.Pow(2f, -10f * t);
			case EaseType.easeOutBounce:
				if (t < 1f / 2.75f)
					return 7.5625f * t * t;
				if (t < 2f / 2.75f)
					return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
				if (t < 2.5f / 2.75f)
					return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
				return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			case EaseType.easeInOutQuad:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeOutQuint:
				return 1f - (float)Math.Pow(1f - t, 5f);
			case EaseType.easeOutBack:
				return 1f + 2.70158f * (t - 1f) * (t - 1f) * (t - 1f) + 1.70158f * (t - 1f) * (t - 1f);
			default:
				return t;
		}
	}
}
