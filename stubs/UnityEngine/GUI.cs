// Stand-in for the immediate-mode GUI: each control drawn in OnGUI is recorded (kind, rect, text,
// style name) and a pending click is taken by the first Button or slider drawn under it.
// GUITexture is placed at its transform's viewport position plus its pixel inset.
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public sealed class GUIStyleState
	{
		public Texture2D background;
	}

	public sealed class GUIStyle
	{
		public string name = string.Empty;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
			normal = new GUIStyleState { background = other.normal.background };
		}
	}

	public static class GUI
	{
		internal static List<GuiControl> drawn = new List<GuiControl>();
		static List<GuiControl> drawing;
		internal static Vector2? click;

		/// <summary>Only the rotation set by GUIUtility.RotateAroundPivot is kept, for the record.</summary>
		public static Matrix4x4 matrix;

		internal static void BeginFrame() { drawing = new List<GuiControl>(); matrix = Matrix4x4.identity; }

		internal static void EndFrame()
		{
			drawn = drawing;
			drawing = null;
			click = null;
		}

		static void Record(string kind, Rect rect, string text, GUIStyle style)
		{
			if (drawing == null) return;
			drawing.Add(new GuiControl { Kind = kind, Rect = rect, Text = text ?? string.Empty, Style = style == null ? string.Empty : style.name, Angle = matrix.angle });
		}

		static bool Take(Rect rect)
		{
			if (click == null || !rect.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, style); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, text, style);
			return Take(position);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("Texture", position, image == null ? string.Empty : image.name, null);
		}

		/// <summary>A click inside the bar moves the thumb to that point.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Record("Slider", position, value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), null);
			Vector2? at = click;
			if (!Take(position)) return value;
			return leftValue + (at.Value.x - position.x) / position.width * (rightValue - leftValue);
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix.angle += angle;
			GUI.matrix.pivot = pivotPoint;
		}
	}

	public class GUIElement : Behaviour
	{
		/// <summary>Whether a screen point (bottom-left origin) lies on the element.</summary>
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		public virtual Rect GetScreenRect() { return new Rect(); }
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}
}
