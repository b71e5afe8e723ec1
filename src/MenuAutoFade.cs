using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen out to a colour, loads a level and fades back in. A fade in progress ignores
/// further calls until m_Fading is cleared.
/// </summary>
public class MenuAutoFade : MonoBehaviour
{
	public bool m_Fading;
	public Color m_FadeColor;

	public void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
	{
		if (m_Fading)
			return;

		m_Fading = true;
		m_FadeColor = color;
		StartCoroutine(Fade(level, fadeOutTime, fadeInTime));
	}

	IEnumerator Fade(string level, float fadeOutTime, float fadeInTime)
	{
		yield return new WaitForSeconds(fadeOutTime);
		Application.LoadLevel(level);
		yield return new WaitForSeconds(fadeInTime);
		m_FadeColor.a = 0;
	}
}
