/*
 * Sorts the screen's shape into an ASPECT_RATIO value and gives fixed density and width figures.
 * aspectRatio keeps its default until Init runs.
 */
using UnityEngine;
namespace v1 {
public class Device {
	public static int BASE_PPI = 326;
	public static float SCREEN_INCH_WIDE_IPHONE = 1.96319f;
	public static float SCREEN_INCH_WIDE_IPAD = 5.818181f;

	//Apple PPI spec
	public static int PPI_IPHONE = 163;
	public static int PPI_IPHONE4 = 326;
	public static int PPI_IPAD = 132;
	public static int PPI_IPAD3 = 264;

	public static ASPECT_RATIO aspectRatio;

	public static void Init() {
		// Height over width, so 1136 tall by 640 wide gives 1.775 and RATIO16_9; a screen wider
		// than tall gives under 1.
		float sizeRatio = (float)Screen.height/Screen.width;
		if(Mathf.Abs(sizeRatio - 1.5f) < 0.01f) {
			aspectRatio = ASPECT_RATIO.RATIO3_2;
		} else if(Mathf.Abs(sizeRatio-1.775f) < 0.01f) {
			aspectRatio = ASPECT_RATIO.RATIO16_9;
		} else if(Mathf.Abs(sizeRatio-1.706f) < 0.01f) {
			aspectRatio = ASPECT_RATIO.RATIO10_7;
		} else if(Mathf.Abs(sizeRatio-1.6f) < 0.01f) {
			aspectRatio = ASPECT_RATIO.RATIO16_10;
		} else if(Mathf.Abs(sizeRatio-1.666f) < 0.01f) {
			aspectRatio = ASPECT_RATIO.RATIO5_3;
		} else {
			// Any ratio outside every 0.01 band, landscape ones included, lands here.
			aspectRatio = ASPECT_RATIO.RATIO4_3;
		}
	}

	public static int screenPPI {
		get {
			// The iPad density is returned whatever the screen.
			return PPI_IPAD;
		}
	}

	public static float screenInchWide {
		get {
			// Only widths 320 and 640 take the iPhone figure.
			switch(Screen.width) {
				case 320:
				case 640:
					return SCREEN_INCH_WIDE_IPHONE;
				default:
					return SCREEN_INCH_WIDE_IPAD;
			}
		}
	}
}
}
