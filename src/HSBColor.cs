/*
 * Converts a colour given as hue, saturation, brightness and alpha to Unity's RGB Color, using the
 * six-sector HSV formula.
 */
using UnityEngine;

/// <summary>
/// A colour as hue, saturation and brightness, each in 0..1 (hue wraps round).
/// </summary>
public struct HSBColor {

	float h;
	float s;
	float b;
	float a;

	public HSBColor(float h, float s, float b, float a = 1){
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public Color ToColor(){
		// A hue of 1.25 wraps to 0.25, which gives sector 1.5, so i is 1, f is 0.5 and the result
		// is (q, b, p).
		float sector = Mathf.Repeat(h, 1) * 6;
		int i = (int)sector;
		float f = sector - i;
		float p = b * (1 - s);
		float q = b * (1 - s * f);
		float t = b * (1 - s * (1 - f));
		switch(i){
			case 0:
				return new Color(b, t, p, a);
			case 1:
				return new Color(q, b, p, a);
			case 2:
				return new Color(p, b, t, a);
			case 3:
				return new Color(p, q, b, a);
			case 4:
				return new Color(t, p, b, a);
			default:
				return new Color(b, p, q, a);
		}
	}
}
