// Stand-in for TextMesh Pro (TMPro): a text graphic that keeps its settings and measures plainly:
// each character is fontSize * 0.5 wide, each line fontSize * 1.2 high, and lines wrap at the
// rect width when it is set.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Capline,
        CaplineLeft,
        CaplineRight,
        Midline,
        MidlineGeoAligned,
        MidlineLeft,
        Bottom
    }

    public enum TextOverflowModes
    {
        Overflow,
        Ellipsis
    }

    public struct VertexGradient
    {
        public Color topLeft;
        public Color topRight;
        public Color bottomLeft;
        public Color bottomRight;

        public VertexGradient(Color topLeft, Color topRight, Color bottomLeft, Color bottomRight)
        {
            this.topLeft = topLeft;
            this.topRight = topRight;
            this.bottomLeft = bottomLeft;
            this.bottomRight = bottomRight;
        }
    }

    public static class ShaderUtilities
    {
        public static int ID_UnderlayColor = 1;
        public static int ID_UnderlayOffsetY = 2;
        public static int ID_FaceDilate = 3;
    }

    public class TMP_FontAsset : UnityEngine.Object
    {
        internal TMP_FontAsset()
        {
        }
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        private Material _fontMaterial;

        public string text { get; set; }

        public TMP_FontAsset font { get; set; }

        public Material fontMaterial
        {
            get => _fontMaterial ?? (_fontMaterial = new Material { name = "TMP material" });
            set => _fontMaterial = value;
        }

        public float fontSize { get; set; } = 36;

        public bool enableVertexGradient { get; set; }

        public VertexGradient colorGradient { get; set; }

        public TextAlignmentOptions alignment { get; set; }

        public Color32 outlineColor { get; set; }

        public float outlineWidth { get; set; }

        public TextOverflowModes overflowMode { get; set; }

        /// <summary>
        /// The longest line, unwrapped, at fontSize * 0.5 a character.
        /// </summary>
        public float preferredWidth
        {
            get
            {
                var longest = 0;
                foreach (var line in Lines(0))
                {
                    longest = Math.Max(longest, line.Length);
                }
                return longest * fontSize * 0.5f;
            }
        }

        /// <summary>
        /// The line count after wrapping at rectTransform.sizeDelta.x, at fontSize * 1.2 a line.
        /// </summary>
        public float preferredHeight => Lines(rectTransform.sizeDelta.x).Count * fontSize * 1.2f;

        public void UpdateFontAsset()
        {
        }

        /// <summary>
        /// Splits at line breaks, then wraps each line at word boundaries so it fits the width
        /// (a word longer than the width is cut). A width of 0 or less does not wrap.
        /// </summary>
        private List<string> Lines(float width)
        {
            var lines = new List<string>();
            if (string.IsNullOrEmpty(text))
            {
                return lines;
            }
            var charWidth = fontSize * 0.5f;
            var maxChars = width > 0 && charWidth > 0 ? Math.Max(1, (int) Math.Floor(width / charWidth + 0.001)) : int.MaxValue;
            foreach (var paragraph in text.Replace("\r", "").Split('\n'))
            {
                var line = "";
                foreach (var part in paragraph.Split(' '))
                {
                    var word = part;
                    var joined = line.Length == 0 ? word : line + " " + word;
                    if (joined.Length <= maxChars)
                    {
                        line = joined;
                        continue;
                    }
                    if (line.Length > 0)
                    {
                        lines.Add(line);
                    }
                    while (word.Length > maxChars)
                    {
                        lines.Add(word.Substring(0, maxChars));
                        word = word.Substring(maxChars);
                    }
                    line = word;
                }
                lines.Add(line);
            }
            return lines;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
