using UnityEngine;
using System.Collections;

/// <summary>
/// Sprite coroutines for StartCoroutine.
/// </summary>
public static class SpriteEffects
{
	/// <summary>
	/// Raises the alpha of every SpriteRenderer under obj from 0 to 1 over seconds, one step a
	/// frame, ending at exactly 1. Other colour channels are kept.
	/// </summary>
	public static IEnumerator SpriteFadeIn(GameObject obj, float seconds)
	{
		SpriteRenderer[] sprites = obj.GetComponentsInChildren<SpriteRenderer>();
		float t = 0f;

		SetAlpha(sprites, 0f);

		while (t < seconds)
		{
			yield return null;
			t += Time.deltaTime;
			SetAlpha(sprites, Mathf.Clamp01(t / seconds));
		}

		SetAlpha(sprites, 1f);
	}

	static void SetAlpha(SpriteRenderer[] sprites, float alpha)
	{
		foreach (SpriteRenderer sr in sprites)
		{
			// A renderer destroyed during the fade is skipped.
			if (sr == null)
				continue;
			Color c = sr.color;
			c.a = alpha;
			sr.color = c;
		}
	}
}
