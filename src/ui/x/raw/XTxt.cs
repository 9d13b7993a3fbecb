/*
 * Wraps a TextMeshPro UGUI component as a layout element whose text source, style and alignment
 * are fixed when it is built. MakeComponents creates the component and styles it from the
 * TextStyle, and it must run before the render and sizing overrides, which all use that component.
 * DefaultWidth and DefaultHeight report the text's preferred size in UI units, so boxes with a
 * Default size fit their content. BeforeRender pushes the current translation and any change in
 * opacity on each render.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ui.q.raw.txt;
using ui.q.types;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw
{
  public class XTxt : XObj
  {
    private readonly Prop<system.localization.L> _text;
    private Prop<string> _realText;
    private readonly TextStyle _style;
    private readonly TextAlignmentOptions _textAlignment;
    private readonly bool _ellipsis;
    private TextMeshProUGUI _tmpro;
    private Prop<double> _naturalWidth;
    private Prop<double> _naturalHeight;
    /// <summary>
    /// Last opacity written into the color. It starts at 1, so an unchanged full opacity never
    /// rebuilds the color.
    /// </summary>
    private double _opacityCache = 1d;

    public XTxt
    (
      Prop<system.localization.L> text,
      U width,
      U height,
      TextStyle style,
      TextAlignmentOptions textAlignment,
      Layout layout = Layout.Block,
      double x = 0,
      double y = 0,
      int z = 1,
      bool ellipsis = false
    ) : base(true, width, height, 0, 0, 0, 0, layout, Anchor.Middle, x, y, 1, 1, 0, 1, z, Anchor.Middle, "[Txt]", true)
    {
      _text = text;
      _style = style;
      _textAlignment = textAlignment;
      _ellipsis = ellipsis;
    }

    protected override void BeforeRender()
    {
      if (_tmpro == null) Debug.Log("null");
      // The translation is reassigned on every render, so any change to the property's value shows
      // on the next pass.
      _tmpro.text = _text.Get().Translation;

      // The color is rebuilt only when opacity has moved, keeping the style's RGB and leaving the
      // component untouched otherwise.
      if (_realOpacity != _opacityCache)
      {
        _tmpro.color = new Color(_style.Color.r, _style.Color.g, _style.Color.b, (float) _realOpacity);
        _opacityCache = _realOpacity;
      }
    }

    protected override double DefaultWidth()
    {
      if (_tmpro == null) Debug.Log("null");
      // preferredWidth is in pixels, and dividing by the UI scale gives layout units: 300 px at
      // scale 1.5 is 200 units.
      return _tmpro.preferredWidth / resolution.Ui.Scale;
    }

    protected override double DefaultHeight()
    {
      // Sets the rect to the already resolved width, converted back to pixels, before measuring,
      // so preferredHeight reflects line wrapping at that width. Width must therefore be resolved
      // before height.
      _tmpro.rectTransform.sizeDelta = new Vector2((float) (_realW*resolution.Ui.Scale), 0);
      return _tmpro.preferredHeight / resolution.Ui.Scale;
    }

    protected override void MakeComponents(GameObject gameObject)
    {
      _tmpro = gameObject.AddComponent<TextMeshProUGUI>();
      // The font and the material are loaded from the same resource path.
      _tmpro.font = Resources.Load<TMP_FontAsset>(_style.FontFace.Asset);
      _tmpro.fontMaterial = Resources.Load<Material>(_style.FontFace.Asset);
      // The preset size is multiplied into pixels, matching the division by the same scale in
      // DefaultWidth and DefaultHeight.
      _tmpro.fontSize = (float) (_style.FontSize*resolution.Ui.Scale);

      if (_style.Gradient)
      {
        _tmpro.enableVertexGradient = true;
        _tmpro.colorGradient = new VertexGradient(_style.TopColor, _style.TopColor, _style.BottomColor, _style.BottomColor);
      }
      else
      {
        _tmpro.color = new Color(_style.Color.r, _style.Color.g, _style.Color.b, (float) _realOpacity);
      }

      _tmpro.alignment = _textAlignment;

      // Shadow and outline strengths of 0.1 or less count as off.
      if (_style.Shadow > 0.1)
      {
        _tmpro.fontMaterial.SetColor(ShaderUtilities.ID_UnderlayColor, _style.ShadowColor);
        // The offset is negated, so a positive Shadow value pushes the underlay downward.
        _tmpro.fontMaterial.SetFloat(ShaderUtilities.ID_UnderlayOffsetY, (float) -_style.Shadow);
        _tmpro.fontMaterial.EnableKeyword("UNDERLAY_ON");
        _tmpro.UpdateFontAsset();
      }

      if (_style.Outline > 0.1)
      {
        _tmpro.fontMaterial.EnableKeyword("OUTLINE_ON");
        _tmpro.outlineColor = _style.OutlineColor;
        _tmpro.outlineWidth = (float) _style.Outline;
        // Face dilation is set to the outline width as well, so the glyph face thickens along with
        // the outline.
        _tmpro.fontMaterial.SetFloat(ShaderUtilities.ID_FaceDilate, (float) _style.Outline);
        _tmpro.UpdateFontAsset();
      }

      if (_ellipsis)
      {
        _tmpro.overflowMode = TextOverflowModes.Ellipsis;
      }

      // Registers the text with the mask when there is one, so it takes part in that clipping; OnDestroy
      // removes it again.
      if (_mask != null)
      {
        _mask.AddClippable(_tmpro);
      }
    }

    protected override void OnDestroy()
    {
      // Returns the cache to its starting value.
      _opacityCache = 1;

      if (_mask != null)
      {
        _mask.RemoveClippable(_tmpro);
      }
    }
  }
}
