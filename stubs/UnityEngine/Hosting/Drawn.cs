// Part of the engine stand-in: what the GUI drew in the last frame's Repaint pass, as text, so that the
// host and the tests can read the screen.
using System.Collections.Generic;

namespace UnityEngine.Hosting
{
	public class Drawn
	{
		/// <summary>Label, Button, Texture, TextArea, PasswordField or ScrollView.</summary>
		public readonly string Kind;
		/// <summary>The rect on the screen, in pixels from the top left.</summary>
		public readonly Rect Rect;
		public readonly string Text;
		/// <summary>The name of the texture drawn, or of the style's background.</summary>
		public readonly string Texture;

		public Drawn(string kind, Rect rect, string text, string texture)
		{
			Kind = kind;
			Rect = rect;
			Text = text;
			Texture = texture;
		}

		public static List<Drawn> LastFrame = new List<Drawn>();

		public override string ToString()
		{
			return Kind + (Text != null ? " \"" + Text + "\"" : "") + (Texture != null ? " [" + Texture + "]" : "") + " " + Rect;
		}
	}
}
