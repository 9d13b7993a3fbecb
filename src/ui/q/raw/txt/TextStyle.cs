/*
 * Holds an immutable bundle of text rendering settings: font face, size and colour, plus shadow,
 * outline and gradient options.
 */
using UnityEngine;
using ui.q.types;

namespace ui.q.raw.txt {

  public struct TextStyle {
    public readonly FontFace FontFace;
    public readonly double FontSize;
    public readonly Color Color;
    public readonly double Shadow;
    public readonly Color ShadowColor;
    public readonly double Outline;
    public readonly Color OutlineColor;
    public readonly bool Gradient;
    public readonly Color TopColor;
    public readonly Color BottomColor;

    /// <summary>
    /// Optional sizes default to 0 and optional colours to new Color(), whose components are all
    /// zero. Gradient defaults to false, so a style built with only a face, size and colour carries
    /// zeroed effect values.
    /// </summary>
    public TextStyle(FontFace fontFace, double fontSize, Color color, double shadow = 0, Color shadowColor = new Color(), double outline = 0, Color outlineColor = new Color(), bool gradient = false, Color topColor = new Color(), Color bottomColor = new Color()) {
      FontFace = fontFace;
      FontSize = fontSize;
      Color = color;
      Shadow = shadow;
      ShadowColor = shadowColor;
      Outline = outline;
      OutlineColor = outlineColor;
      Gradient = gradient;
      TopColor = topColor;
      BottomColor = bottomColor;
    }
  }
}
