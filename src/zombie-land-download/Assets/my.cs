using UnityEngine;

[System.Serializable]
public class my {
	// density-independent pixels to screen pixels
	public static float DP2PIX (float dp) {
		return dp * Screen.dpi / 160;
	}
}
