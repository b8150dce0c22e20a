/*
 * FadeOut paints a 1x1 texture in the chosen colour, raises alpha from 0 to 1 over time seconds,
 * then loads level; OnGUI stretches that texture over the screen at the current alpha.
 */
using UnityEngine;
using System.Collections;

// Covers the screen in its colour, then opens the next level.
[System.Serializable]
public class FadeInAndOut : MonoBehaviour {
	public FadeColor fadeColor;
	public string level;
	public float time = 1.0f;
	
	private Texture2D texture;
	private float alpha;
	
	public virtual IEnumerator FadeOut() {
		texture = new Texture2D(1, 1);
		if (fadeColor == FadeColor.Black) texture.SetPixel(0, 0, Color.black);
		else if (fadeColor == FadeColor.White) texture.SetPixel(0, 0, Color.white);
		else texture.SetPixel(0, 0, new Color(0, 1, 0, 1));
		texture.Apply();
		float eTime = 0;
		while (eTime < time) {
			eTime += Time.deltaTime;
			alpha = Mathf.Lerp(0, 1.0f, eTime/time);
			yield return null;
		}
		Application.LoadLevel(level);
	}
	
	public virtual void OnGUI() {
		// Draws nothing until FadeOut has made the texture, so the screen stays clear before the
		// fade starts.
		if (texture) {
			GUI.depth = 0;
			GUI.color = new Color(1, 1, 1, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
		}
	}
}
