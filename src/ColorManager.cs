/*
 * Maps small integer ids to fixed RGB colors built from 0–255 channel values, and a second table
 * maps character ids onto that palette. All lookups are static, and the singleton instance holds
 * no state of its own.
 */
using UnityEngine;

[System.Serializable]
public class ColorManager  {
	
	/// <summary>
	/// Divides each 0–255 channel by 255 to get the 0–1 range that Color uses, with full alpha. For
	/// example, 47 becomes about 0.184.
	/// </summary>
	public static Color toRgbColor(int r, int g, int b){
		return new Color(r/255F, g/255F, b/255F,1);
	}

	[System.NonSerialized]
	private static Color colorNormal = toRgbColor(255,255,255);
	[System.NonSerialized]
	private static Color colorRed = toRgbColor(255,16,16);
	[System.NonSerialized]
	private static Color colorBlue = toRgbColor(47,47,255);
	[System.NonSerialized]
	private static Color colorGreen = toRgbColor(0,241,0);
	[System.NonSerialized]
	private static Color colorYellow = toRgbColor(255,230,16);
	[System.NonSerialized]
	private static Color colorOrange = toRgbColor(255,162,0);
	[System.NonSerialized]
	private static Color colorPurple = toRgbColor(180,0,196);
	
	[System.NonSerialized]
	public static ColorManager instance = new ColorManager();
	
	private ColorManager () {
		instance = this;
		
	}
	
	/// <summary>
	/// Ids 0 to 6 select a palette entry. Any other id returns the default Color, which has all
	/// channels and alpha at zero.
	/// </summary>
	public static Color getColor(int id){
		Color color = new Color();
		switch (id) {
		case 0:
			color = colorNormal;
			break;
		case 1:
			color = colorRed;
			break;
		case 2:
			color = colorBlue;
			break;
		case 3:
			color = colorGreen;
			break;
		case 4:
			color = colorYellow;
			break;
		case 5:
			color = colorOrange;
			break;
		case 6:
			color = colorPurple;
			break;
		default:
			break;
		}
		
		return color;
	}
	
	
	/// <summary>
	/// Names exist only for ids 0 to 4; other ids return null.
	/// </summary>
	public static string getColorName(int id){
		string name = null;
		switch (id) {
		case 0:
			name = "Normal";
			break;
		case 1:
			name = "Red";
			break;
		case 2:
			name = "Blue";
			break;
		case 3:
			name = "Verde";
			break;
		case 4:
			name = "Amarillo";
			break;
		default:
			break;
		}
		
		return name;
	}
	
	/// <summary>
	/// Maps character id to palette id: 0 blue, 1 purple, 2 orange, 3 purple, 4 red, 5 green, 6
	/// normal. Other ids get the transparent default.
	/// </summary>
	public static Color getCharColor(int id){
		Color color = new Color();
		switch (id) {
		case 0:
			color = getColor(2);
			break;
		case 1:
			color = getColor(6);
			break;
		case 2:
			color = getColor(5);
			break;
		case 3:
			color = getColor(6);
			break;
		case 4:
			color = getColor(1);
			break;
		case 5:
			color = getColor(3);
			break;
		case 6:
			color = getColor(0);
			break;
		default:
			break;
		}	
	
		return color;
	}

}
