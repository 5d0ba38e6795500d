// Stand-in for the Unity engine: immediate-mode GUI drawn as text. Each call records a line of
// the frame's screen; a button returns true for the first one drawn over a pending click.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum EventType { Repaint }

	// The GUI event being handled: OnGUI runs once a frame here, as its repaint pass.
	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public class Font : Object { }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public Font font;
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name) : base(name) { }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public static class GUI
	{
		public static int depth;

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Draw("button " + position + " \"" + text + "\"");
			if (Engine.click == null || !position.Contains(Engine.click.Value)) return false;
			Engine.click = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Engine.Draw("label " + position + " \"" + text + "\""); }
		public static void Box(Rect position, string text, GUIStyle style) { Engine.Draw("box " + position + " \"" + text + "\""); }

		public static void DrawTexture(Rect position, Texture image) { Engine.Draw("texture " + position + " " + (image == null ? "none" : image.name)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }
	}
}
