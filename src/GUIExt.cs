/*
 * Maps rectangles written in a fixed 1280 by 800 design space onto the current screen and draws
 * IMGUI textures, labels, buttons and text fields with them. Each drawing method scales its rect
 * with the same formula: x and width by TARGET_WIDTH/MAX_WIDTH, and y and height by
 * TARGET_HEIGHT/MAX_HEIGHT. Many of them then skip the draw when the scaled rect falls outside a
 * band that covers the screen plus a strip above it. Text methods first overwrite the caller's
 * style font with one that GetFont or GetFontSmall picks from the live screen width. ButtonSH,
 * TextAreaSH, DrawTextureSH and DrawTextureS keep some coordinates in raw screen pixels instead,
 * and Password scales with GameInfo's values.
 */
using UnityEngine;

public class GUIExt :ScriptableObject {
	private GUIExt()
    {
    }

    private static GUIExt _instance = null;

    /// <summary>
    /// Read from Screen only once, when the class's static fields are first initialised, so a later
    /// change of resolution does not reach the scaling. GetFont and GetFontSmall read Screen.width
    /// live instead.
    /// </summary>
    private static float TARGET_WIDTH= Screen.width;
	private static float TARGET_HEIGHT= Screen.height;
	
	/// <summary>
	/// Design-space size that callers' rects are written in. For example, x = 640 maps to the
	/// horizontal middle of the screen whatever its width, since 640 / 1280 * TARGET_WIDTH is half
	/// of it.
	/// </summary>
	private static float MAX_WIDTH= 1280;
	public static float MAX_HEIGHT= 800;
	
	/// <summary>
	/// Because the constructor is private, creates the single instance through
	/// ScriptableObject.CreateInstance on the first call and returns that same object on every
	/// later call.
	/// </summary>
	public static GUIExt GetInstance()
    {
        if(_instance==null)
        {
            _instance = (GUIExt)ScriptableObject.CreateInstance("GUIExt");
            
        }
        return _instance;
    }

    public static void DrawTexture(Rect drawRect, Texture2D tex)
	{
		// Example on a 1920x1200 screen: the design rect (100, 200, 300, 40) becomes (150, 300,
		// 450, 60), because each axis is scaled by 1.5.
		Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);		
		// Visible band: the full screen width, and from 50 design units above the top edge down to
		// the bottom. On a screen 1200 pixels high that is y = -75 to 1200.
		Rect clippingArea=new Rect(0,(-50/MAX_HEIGHT)*TARGET_HEIGHT, Screen.width, Screen.height+(50/MAX_HEIGHT)*TARGET_HEIGHT);
        // The texture is drawn when its top-left or its bottom-right corner lies in the band, so a
        // rect that hangs partly off an edge still draws. A rect with both corners outside the
        // band is skipped.
        if (clippingArea.Contains(new Vector2(newRect.x, newRect.y)) || clippingArea.Contains(new Vector2(newRect.x + newRect.width, newRect.y + newRect.height)))
        {
            GUI.DrawTexture(newRect, tex);
		}			
	}

    /// <summary>
    /// Uses the same scaling and corner test as DrawTexture. texCo selects the part of the texture
    /// to show in texture coordinates, and alpha is passed through as the alpha-blend flag.
    /// </summary>
    public static void DrawTextureWithCoords(Rect drawRect, Texture2D tex, Rect texCo, bool alpha)
    {
        Rect newRect = new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);
        Rect clippingArea = new Rect(0, (-50 / MAX_HEIGHT) * TARGET_HEIGHT, Screen.width, Screen.height + (50 / MAX_HEIGHT) * TARGET_HEIGHT);
        if (clippingArea.Contains(new Vector2(newRect.x, newRect.y)) || clippingArea.Contains(new Vector2(newRect.x + newRect.width, newRect.y + newRect.height)))
        {
            GUI.DrawTextureWithTexCoords(newRect, tex, texCo, alpha);
        }
    }

    public static void DrawTextureNB(Rect drawRect, Texture2D tex)
    {
        Rect newRect = new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);
        Rect clippingArea = new Rect(0, (-50 / MAX_WIDTH) * TARGET_WIDTH, Screen.width, Screen.height + (50 / MAX_HEIGHT) * TARGET_HEIGHT);
        // Draws the scaled rect with no visibility test at all.
        GUI.DrawTexture(newRect, tex);
    }

    public static bool Button(Rect drawRect,string name,GUIStyle style)
	{
		// The font and the hover background are assigned on the caller's GUIStyle object itself,
		// so both changes stay on that style after the call returns.
		style.font= GetFont();
        style.hover.background= style.active.background ;
		 Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);	
        Rect clippingArea = new Rect(0, (-50 / MAX_WIDTH) * TARGET_WIDTH, Screen.width, Screen.height + (50 / MAX_HEIGHT) * TARGET_HEIGHT);
            // No visibility test guards this call; the result of GuiButton.Button is returned as
            // it is.
            return GuiButton.Button(newRect, name, style);
	}


    /// <summary>
    /// Scales with GameInfo's width and height values rather than this class's. When the centre is
    /// outside the area it returns the text unchanged.
    /// </summary>
    public static string Password(Rect drawRect, string name, GUIStyle style)
    {
        style.font = GetFont();
        Rect newRect = new Rect((drawRect.x / GameInfo.GetInstance().MAX_WIDTH) * GameInfo.GetInstance().TARGET_WIDTH, (drawRect.y / GameInfo.GetInstance().MAX_HEIGHT) * GameInfo.GetInstance().TARGET_HEIGHT, (drawRect.width / GameInfo.GetInstance().MAX_WIDTH) * GameInfo.GetInstance().TARGET_WIDTH, (drawRect.height / GameInfo.GetInstance().MAX_HEIGHT) * GameInfo.GetInstance().TARGET_HEIGHT);
        Rect clippingArea = new Rect(0, (-50 / GameInfo.GetInstance().MAX_HEIGHT) * GameInfo.GetInstance().TARGET_HEIGHT, Screen.width, Screen.height + (50 / GameInfo.GetInstance().MAX_HEIGHT) * GameInfo.GetInstance().TARGET_HEIGHT);
        if (clippingArea.Contains(newRect.center))
        {
            // '*' is the mask character shown in place of each typed character. The edited value
            // is returned.
            return GUI.PasswordField(newRect, name, '*', style);
        }
        return name;
    }

    /// <summary>
    /// In the shown code this does the same as Button: same font, same style change, same scaling
    /// and same GuiButton call.
    /// </summary>
    public static bool ButtonSmall(Rect drawRect,string name,GUIStyle style)
	{
		style.font= GetFont();
        style.hover.background = style.active.background;
		 Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);	
        Rect clippingArea = new Rect(0, (-50 / MAX_WIDTH) * TARGET_WIDTH, Screen.width, Screen.height + (50 / MAX_HEIGHT) * TARGET_HEIGHT);
            return GuiButton.Button(newRect, name, style);
	}

    public static void Label(Rect drawRect,string name,GUIStyle style)
	{
		style.font= GetFont();
		Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);			
		Rect clippingArea=new Rect(0,(-50/MAX_HEIGHT)*TARGET_HEIGHT, Screen.width, Screen.height+(50/MAX_HEIGHT)*TARGET_HEIGHT);
		// Only the top-left corner is tested here, so a label whose origin lies above the band or
		// past the right edge is not drawn, even if the rest of it would show.
		if(clippingArea.Contains(new Vector2(newRect.x,newRect.y)))
		{
			GUI.Label(newRect, name, style);
		}			
	}

    public static void LabelS(Rect drawRect,string name,GUIStyle style)
	{
		// Uses the GetFontSmall font. The rect is fully scaled and drawn without any visibility
		// test.
		style.font= GetFontSmall();
		Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);			
			GUI.Label(newRect, name, style);
	}

    /// <summary>
    /// Same as LabelS but with the standard font. LabelAutoSize draws through this method.
    /// </summary>
    public static void LabelS1(Rect drawRect,string name,GUIStyle style)
	{
		style.font= GetFont();
		Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);			
			GUI.Label(newRect, name, style);
	}


    public static void LabelSH(Rect drawRect,string name,GUIStyle style)
	{
		// Full scaling and the standard font, drawn without a visibility test.
		style.font= GetFont();
		Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);
			GUI.Label(newRect, name, style);
	}

    public static bool ButtonSH(Rect drawRect,string name,GUIStyle style)
	{
		style.font= GetFont();
        style.hover.background = style.active.background;
		// Centres the unscaled width within the span the scaled width would cover. Example: width
		// 200 at a scale of 1.5 would span 300, so offSet = 150 - 100 = 50 pixels.
		float offSet=((drawRect.width/MAX_WIDTH)*TARGET_WIDTH)/2-(drawRect.width/2);
		
		 // Only x is scaled; y, width and height are used as screen pixels, so the button keeps
		 // its pixel size on every screen.
		 Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH + offSet, drawRect.y, drawRect.width, drawRect.height);
		Rect clippingArea=new Rect(0,(-50/MAX_HEIGHT)*TARGET_HEIGHT, Screen.width, Screen.height+(50/MAX_HEIGHT)*TARGET_HEIGHT);
		// Tests the centre of the rect and returns false (not clicked) when it lies outside the
		// band. This variant calls GUI.Button directly, not GuiButton.Button.
		if(clippingArea.Contains(newRect.center))
		{
        return GUI.Button(newRect,name,style);	
		}
		return false;
	}


    public static bool ButtonS(Rect drawRect,string name,GUIStyle style)
	{
		// Small-font variant of Button, with the same hover change on the caller's style and no
		// visibility test.
		style.font= GetFontSmall();
        style.hover.background = style.active.background;
		 Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);	
		 Rect clippingArea=new Rect(0,(-50/MAX_WIDTH)*TARGET_WIDTH, Screen.width, Screen.height+(50/MAX_HEIGHT)*TARGET_HEIGHT);
			return GuiButton.Button(newRect, name, style);
	}

    /// <summary>
    /// x and width are scaled; y and height are screen pixels. Returns the text unchanged when the
    /// centre is outside the area.
    /// </summary>
    public static string TextAreaSH(Rect drawRect, string name, GUIStyle style)
    {
        style.font = GetFont();
        Rect newRect = new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, drawRect.y, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, drawRect.height);
        Rect clippingArea = new Rect(0, (-50 / MAX_HEIGHT) * TARGET_HEIGHT, Screen.width, Screen.height + (50 / MAX_HEIGHT) * TARGET_HEIGHT);
        if (clippingArea.Contains(newRect.center))
        {
            return GUI.TextArea(newRect, name, style);
        }
        return name;
    }

    public static void DrawTextureSH(Rect drawRect, Texture2D tex)
    {
        // Applies the corner test from DrawTexture to a rect whose y and height are raw pixels.
        Rect newRect = new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, drawRect.y, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, drawRect.height);
        Rect clippingArea = new Rect(0, (-50 / MAX_HEIGHT) * TARGET_HEIGHT, Screen.width, Screen.height + (50 / MAX_HEIGHT) * TARGET_HEIGHT);
        if (clippingArea.Contains(new Vector2(newRect.x, newRect.y))||clippingArea.Contains(new Vector2(newRect.x+newRect.width, newRect.y+newRect.height)))
        {
            GUI.DrawTexture(newRect, tex);
        }
    }

	public static void DrawTextureS(Rect drawRect, Texture2D tex)
	{
		// Only y stays in screen pixels; x, width and height are scaled. At a scale of 1.5, the
		// rect (100, 200, 300, 40) becomes (150, 200, 450, 60).
		Rect newRect=new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, drawRect.y, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height/MAX_HEIGHT)*TARGET_HEIGHT);		
		Rect clippingArea=new Rect(0,(-50/MAX_HEIGHT)*TARGET_HEIGHT, Screen.width, Screen.height+(50/MAX_HEIGHT)*TARGET_HEIGHT);
        if (clippingArea.Contains(new Vector2(newRect.x, newRect.y)) || clippingArea.Contains(new Vector2(newRect.x + newRect.width, newRect.y + newRect.height)))
        {
			GUI.DrawTexture(newRect, tex);
		}		
	}

    /// <summary>
    /// When the centre is outside the area it returns the text unchanged.
    /// </summary>
    public static string TextArea(Rect drawRect,string name,GUIStyle style)
    {
        style.font = GetFont();
        Rect newRect = new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);
        Rect clippingArea = new Rect(0, (-50 / MAX_HEIGHT) * TARGET_HEIGHT, Screen.width, Screen.height + (50 / MAX_HEIGHT) * TARGET_HEIGHT);
        if (clippingArea.Contains(newRect.center))
        {
            return GUI.TextArea(newRect, name, style);
        }
        return name;
    }


	/// <summary>
	/// A text area that shows its label as a hint while the text is empty.
	/// </summary>
	public static string TextAreaLabled(Rect drawRect, string text, string label, GUIStyle style)
	{
		// TextArea applies the font and the scaling. The hint is then drawn through Label with the
		// same design rect and style, after the field, so it appears over it.
		string result = TextArea(drawRect, text, style);
		// Tests the value edited in this call, so the hint stops showing once the field holds any
		// text. The hint also passes Label's own top-left corner test.
		if(result == string.Empty)
		{
			Label(drawRect, label, style);
		}
		return result;
	}

	/// <summary>
	/// Draws the label as tall as its text needs and returns that height, in the design units of
	/// drawRect: a line of the standard font is 30 high and holds about width/15 characters.
	/// </summary>
	public static float LabelAutoSize(Rect drawRect, string text, GUIStyle style)
	{
		// Allows 15 design units per character; Mathf.Max keeps the count at least 1, so a rect
		// narrower than 15 cannot cause a division by zero below. A width of 300 gives 20.
		int charsPerLine = (int)Mathf.Max(1, drawRect.width / 15);
		int lines = 0;
		foreach(string line in text.Split('\n'))
		{
			// With word wrap on, a non-empty line takes ceil(length / charsPerLine) rows, written
			// as 1 + (length - 1) / charsPerLine. Example: 45 characters at 20 per line give 1 +
			// 44/20 = 3 rows. An empty line gives 1 + (-1)/20 = 1, because integer division
			// truncates toward zero.
			lines += style.wordWrap ? 1 + (line.Length - 1) / charsPerLine : 1;
		}
		// Never shrinks below the height the caller gave. Example: 4 rows give 120.
		float height = Mathf.Max(drawRect.height, lines * 30);
		// LabelS1 scales this design rect to the screen, so the returned height stays in design
		// units for the caller's layout.
		LabelS1(new Rect(drawRect.x, drawRect.y, drawRect.width, height), text, style);
		return height;
	}

    /// <summary>
    /// Returns the same design-to-screen mapping the drawing methods apply, without drawing
    /// anything.
    /// </summary>
    public static Rect Coverter(Rect drawRect)
	{
		return new Rect((drawRect.x / MAX_WIDTH) * TARGET_WIDTH, (drawRect.y / MAX_HEIGHT) * TARGET_HEIGHT, (drawRect.width / MAX_WIDTH) * TARGET_WIDTH, (drawRect.height / MAX_HEIGHT) * TARGET_HEIGHT);
	}
	
	/// <summary>
	/// Scales a horizontal length only. Example: 640 on a 1920-wide screen gives 960.
	/// </summary>
	public static float convertWidth(float width)
	{
		return (width / MAX_WIDTH) * TARGET_WIDTH;
	}
	
	
	
	/// <summary> Picks the text font sized for the current screen width.</summary>
	/// <returns> the loaded font </returns>
	public static Font GetFont()
	{
		Font currentFont;
		// Bands by Screen.width, read at call time: up to 480, 481 to 854, 855 to 1024, 1025 to
		// 1280, and above. Each upper bound belongs to its own band, so exactly 1024 picks the
		// third asset.
		if(Screen.width <= 480)
		{
 			// Resources.Load runs on every call. "as Font" yields null when the asset is missing
 			// or is not a Font, and that null is what the caller's style receives.
 			currentFont = Resources.Load("Font/Burvetica NC 10") as Font;
		}
		else if(Screen.width > 480 && Screen.width <= 854)
		{
			currentFont = Resources.Load("Font/Burvetica NC 14") as Font;			
		}
		else if(Screen.width > 854 && Screen.width <= 1024)
        {
 			currentFont = Resources.Load("Font/Burvetica NC 23") as Font;	
 		}
		else if(Screen.width > 1024 && Screen.width <= 1280)
        {
			currentFont = Resources.Load("Font/Burvetica NC 30") as Font;
 		}
		else
        {
            currentFont = Resources.Load("Font/Burvetica NC 34") as Font;
 		}
		return (currentFont);
	}
	
	/// <summary>
	/// Uses the same width bands as GetFont, with a separate set of font assets. LabelS and ButtonS
	/// use it.
	/// </summary>
	public static Font GetFontSmall()
	{
		Font currentFont;
		if(Screen.width <= 480)
		{
 			currentFont = Resources.Load("Font/Burvetica NC 8") as Font;
		}
		else if(Screen.width > 480 && Screen.width <= 854)
		{
			currentFont = Resources.Load("Font/Burvetica NC 10") as Font;			
		}
		else if(Screen.width > 854 && Screen.width <= 1024)
        {
 			currentFont = Resources.Load("Font/Burvetica NC 18") as Font;	
 		}
		else if(Screen.width > 1024 && Screen.width <= 1280)
        {
			currentFont = Resources.Load("Font/Burvetica NC 23") as Font;
 		}
		else
        {
            currentFont = Resources.Load("Font/Burvetica NC 30") as Font;
        }
		return (currentFont);
	}
	
	
}
