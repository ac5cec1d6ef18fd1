/*
 * Parses comma-separated text into Unity vectors and colours, and supplies easing curves that move
 * a value from start to target as t runs from 0 to 1. A curve is chosen by name, or by a flag word
 * that GetEaseEquation turns into one of those names, so both paths meet in one switch. Each named
 * curve returns target once t reaches 1 or start equals target; below that its formula runs
 * unclamped.
 */
using UnityEngine;
using System;
using System.Globalization;

namespace v1 {
	public class MathUtils  {

		/// <summary>
		/// LINEAR overrides all other bits; EASE_IN and EASE_OUT set the direction, both together
		/// giving InOut; the other seven choose the shape.
		/// </summary>
		public static uint LINEAR 		= 	0x10000000;
		public static uint EASE_IN 	= 	0x20000000;
		public static uint EASE_OUT 		= 	0x40000000;
		public static uint EASE_QUAD 	= 	0x01000000;
		public static uint EASE_CUBE 	= 	0x00100000;
		public static uint EASE_QRT 	= 	0x00010000;
		public static uint EASE_QNT 	= 	0x00001000;
		public static uint EASE_SIN 	= 	0x00000100;
		public static uint EASE_EXPO = 	0x00000010;
		public static uint EASE_CIRC 	=		0x00000001;
			
		/// <summary>
		/// The parameter order matches Mathf.Lerp, so Lerp can be returned as an EaseEquation.
		/// </summary>
		public delegate float EaseEquation(float start, float target, float t) ;

		/// <summary>
		/// Converts csv string to Vector2
		/// Eg. 12.34,56.78
		/// </summary>
		public static Vector2 ParseVector2(string str) {
			// The values are read with a dot as the decimal mark, whatever the culture. Fewer than
			// two parts throws.
			var strs = str.Split(',');
			return new Vector2(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture));
		}
		
		/// <summary>
		/// Converts csv string to Vector3
		/// Eg. 12.34,56.78,11.33
		/// </summary>
		public static Vector4 ParseVector3(string str) {
			var strs = str.Split(',');
			// The Vector3 is widened to the Vector4 return type with w set to 0.
			return new Vector3(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture));
		}
		
		/// <summary>
		/// Converts csv string to Vector4
		/// Eg. 12.34,56.78,11.33,0.15
		/// </summary>
		public static Vector4 ParseVector4(string str) {
			var strs = str.Split(',');
			return new Vector4(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture), float.Parse(strs[3], CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Converts csv string to Color
		/// Eg. 0.5,0.5,0.75
		/// </summary>
		public static Color ParseColor(string str) {
			var strs = str.Split(',');
			// Three parts give alpha 1; any other count reads four, so two or fewer throws and
			// parts past the fourth are ignored.
			if (strs.Length == 3) {
				return new Color(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture));
			}
			else {
				return new Color(float.Parse(strs[0], CultureInfo.InvariantCulture), float.Parse(strs[1], CultureInfo.InvariantCulture), float.Parse(strs[2], CultureInfo.InvariantCulture), float.Parse(strs[3], CultureInfo.InvariantCulture));
			}
		}		

		/// <summary>
		/// Unknown names fall back to Mathf.Lerp, which clamps t to 0..1. debugMsg is not used.
		/// </summary>
		public static EaseEquation GetEaseEquationByName(string name, string debugMsg)
		{
			switch(name) {
				case "EaseInQuad": 				return EaseInQuad;
				case "EaseOutQuad": 			return EaseOutQuad;
				case "EaseInOutQuad": 			return EaseInOutQuad;
				case "EaseInCubic": 			return EaseInCubic;
				case "EaseOutCubic": 			return EaseOutCubic;
				case "EaseInOutCubic": 			return EaseInOutCubic;
				case "EaseInQuart": 			return EaseInQuart;
				case "EaseOutQuart": 			return EaseOutQuart;
				case "EaseInOutQuart": 			return EaseInOutQuart;
				case "EaseInQuint": 			return EaseInQuint;
				case "EaseOutQuint": 			return EaseOutQuint;
				case "EaseInOutQuint": 			return EaseInOutQuint;
				case "EaseInSine": 				return EaseInSine;
				case "EaseOutSine": 			return EaseOutSine;
				case "EaseInOutSine": 			return EaseInOutSine;
				case "EaseInExpo": 				return EaseInExpo;
				case "EaseOutExpo": 			return EaseOutExpo;
				case "EaseInOutExpo": 			return EaseInOutExpo;
				case "EaseInCirc": 				return EaseInCirc;
				case "EaseOutCirc": 			return EaseOutCirc;
				case "EaseInOutCirc": 			return EaseInOutCirc;
				case "LinearTween": 			return Mathf.Lerp;
				default: 						return Mathf.Lerp;
			}
		}

		private static bool IsMarked(uint flags, uint id) {
			// True only when every bit of id is set, not just some.
			return (flags & id) == id; 
		}

		public static EaseEquation GetEaseEquation(uint flags, string debugMsg) {
			// Direction and shape bits set beside LINEAR are ignored.
			if(IsMarked(flags, LINEAR)) { 
				return Mathf.Lerp;
			}
			else {
				var type = "Ease";
				if(IsMarked(flags, EASE_IN)) type+="In";
				if(IsMarked(flags, EASE_OUT)) type+="Out";

				// Only the first shape in this order counts: EASE_IN | EASE_OUT | EASE_CUBE |
				// EASE_SIN builds "EaseInOutCubic". With no direction bit the name looks like
				// "EaseQuad", and with no shape bit like "EaseIn"; neither is in the switch, so
				// both give Mathf.Lerp.
				if(IsMarked(flags,EASE_QUAD)) type+="Quad"; else 
				if(IsMarked(flags,EASE_CUBE)) type+="Cubic"; else 
				if(IsMarked(flags, EASE_QRT)) type+="Quart"; else 
				if(IsMarked(flags, EASE_QNT)) type+="Quint"; else 
				if(IsMarked(flags, EASE_SIN)) type+="Sine"; else 
				if(IsMarked(flags, EASE_EXPO)) type+="Expo"; else 
				if(IsMarked(flags, EASE_CIRC)) type+="Circ"; 
				return GetEaseEquationByName(type, debugMsg);
			}
		}

		public static float EaseInQuad (float start, float target, float t)
		{
			// t below 0 is not clamped. Start 0, target 10, t 0.5 gives 10 * 0.25 = 2.5.
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			return diff * t * t + start;
		}
		
		public static float EaseOutQuad (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			// Start 0, target 10, t 0.5 gives (-5) * (-1.5) = 7.5.
			return (-diff * t) * (t - 2) + start;
		}
		
		public static float EaseInOutQuad (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			// Doubling lets each half use the full curve at half height: t 0.25 becomes 0.5 and
			// gives 5 * 0.25 = 1.25 for 0 to 10.
			t *= 2.0f;
			if (t < 1.0f) return diff/2*t*t + start;
			// Input 0.75 becomes 1.5, then 0.5, giving -5 * (0.5 * -1.5 - 1) = 8.75.
			t--;
			return -diff/2 * (t*(t-2) - 1) + start;
		}
		
		public static float EaseInCubic (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			return diff * t * t * t + start;
		}
		
		public static float EaseOutCubic (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			// t 0.5 becomes -0.5, giving 10 * (1 - 0.125) = 8.75.
			t -= 1.0f;
			return diff * (t * t * t + 1) + start;
		}
		
		public static float EaseInOutCubic (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			t *= 2.0f;
			if (t < 1) return diff/2*t*t*t + start;
			// Input 0.75 becomes -0.5, giving 5 * (2 - 0.125) = 9.375.
			t -= 2;
			return diff/2*(t*t*t + 2) + start;
		}
		
		public static float EaseInQuart (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			return diff * t * t * t * t + start;
		}
		
		public static float EaseOutQuart (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			// The fourth power loses the sign, so the outer minus keeps the curve rising: t 0.5
			// gives -10 * (0.0625 - 1) = 9.375.
			t--;
			return -diff * (t * t * t * t - 1) + start;
		}
		
		public static float EaseInOutQuart (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			t *= 2;
			if (t < 1) return diff/2*t*t*t*t + start;
			t -= 2;
			return -diff/2 * (t*t*t*t - 2) + start;
		}
		
		public static float EaseInQuint (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			return diff * t * t * t * t * t + start;
		}
		
		public static float EaseOutQuint (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			t--;
			return diff * (t * t * t * t * t + 1) + start;
		}
		
		public static float EaseInOutQuint (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			t *= 2;
			if (t < 1) return diff/2*t*t*t*t*t + start;
			t -= 2;
			return diff/2*(t*t*t*t*t + 2) + start;
		}
		
		public static float EaseInSine (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			// t 0.5 gives 10 - 10 * cos(pi/4), about 2.93, for 0 to 10.
			return -diff * Mathf.Cos(t * Mathf.PI * 0.5f) + diff + start;
		}
		
		public static float EaseOutSine (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			return diff * Mathf.Sin(t * Mathf.PI * 0.5f) + start;
		}
		
		public static float EaseInOutSine (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			// At t 0.5 the cosine is 0, giving exactly half the distance.
			return -diff * 0.5f * (Mathf.Cos(Mathf.PI * t) - 1) + start;
		}
		
		public static float EaseInExpo (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			// At t 0 the value is diff/1024 above start, so 0 to 1024 begins at 1.
			return diff * Mathf.Pow(2, 10 * (t - 1)) + start;
		}
		
		public static float EaseOutExpo (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			// t 0.5 gives 10 * (1 - 1/32) = 9.6875; the curve only touches target through the t >=
			// 1 check.
			return diff * (-Mathf.Pow(2, -10 * t) + 1) + start;
		}
		
		public static float EaseInOutExpo (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			t *= 2;
			if (t < 1) return diff/2 * Mathf.Pow( 2, 10 * (t - 1) ) + start;
			t--;
			return diff/2 * (-Mathf.Pow(2, -10 * t) + 2) + start;
		}
		
		public static float EaseInCirc (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			// t 0.6 gives -10 * (0.8 - 1) = 2. t below -1 makes the root's argument negative and
			// yields NaN.
			return -diff * (Mathf.Sqrt(1-t*t) - 1) + start;
		}
		
		public static float EaseOutCirc (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			t--;
			return diff * Mathf.Sqrt(1 - t * t) + start;
		}
		
		public static float EaseInOutCirc (float start, float target, float t)
		{
			if (t >= 1.0f || start == target)
				return target;
			var diff = target - start;
			t *= 2;
			if (t < 1) return -diff/2 * (Mathf.Sqrt(1 - t*t) - 1) + start;
			// Input 0.75 becomes -0.5, giving 5 * (sqrt(0.75) + 1), about 9.33.
			t -= 2;
			return diff/2 * (Mathf.Sqrt(1 - t*t) + 1) + start;
		}

		/*------------   Functions for Calculate          */
		public static float DistanceVector2d( Vector2 pos1, Vector2 pos2)
		{
			// (0,0) and (3,4) give 5.
			return Mathf.Sqrt ( Mathf.Pow ( pos1.x - pos2.x, 2) + Mathf.Pow ( pos1.y - pos2.y, 2));
		}
	}
}
