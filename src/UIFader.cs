/*
 * Fades img's alpha after a start delay. FadeIn goes from opaque to clear and then disables the
 * image; FadeOut goes from clear to opaque and leaves it enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIFader : MonoBehaviour
{
	public UnityEngine.UI.Image img;

	public enum FADE { FadeIn, FadeOut};

	public void Fade( FADE fadeDir, float fadeDuration, float StartDelay)
	{
		if (img != null)
		{
			if (fadeDir == FADE.FadeIn)
			{
				StartCoroutine(FadeCoroutine(1.0f, 0.0f, fadeDuration, StartDelay, true));
			}
			if (fadeDir == FADE.FadeOut)
			{
				StartCoroutine(FadeCoroutine(0.0f, 1.0f, fadeDuration, StartDelay, false));
			}
		}
	}

	IEnumerator FadeCoroutine(float From, float To, float Duration, float StartDelay, bool DisableOnFinish)
	{
		yield return new WaitForSeconds(StartDelay);

		float t = 0.0f;

		Color col = img.color;
		img.enabled = true;
		img.color = new Color(col.r, col.g, col.b, From);
		while (t < 1.0f)
		{
			float alpha = Mathf.Lerp(From, To, t);
			img.color = new Color(col.r, col.g, col.b, alpha);
			// Each frame adds its share of the duration; for example, with Duration 0.5 at 60 fps
			// the loop runs about 30 frames. The line after the loop snaps to the exact target.
			t += Time.deltaTime / Duration;
			yield return 0;
		}
		img.color = new Color(col.r, col.g, col.b, To);
		img.enabled = !DisableOnFinish;
	}
}
