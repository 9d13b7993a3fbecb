/*
 * Builds preconfigured XTxt text elements. Each factory pairs a localized text property with a
 * width, a height, a TxtPreset style and a TextMeshPro alignment, and some also set a layout, a
 * position, a draw order or ellipsis. Plain numbers such as 28 or 40 become numeric U sizes
 * through U's implicit conversion from double. U.Parent and U.Default leave the size to be
 * resolved during layout. The text is not read here: XTxt reads the current translation each time
 * it renders, so a change to the property changes the shown string.
 */
using ui.q.raw.txt;
using ui.q.types;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.x
{
  public static class Txt
  {
    /// <summary>
    /// The width follows the parent and the height is a fixed 40 units. The font size comes from
    /// the preset, so 40 sizes the box, not the glyphs. Right alignment in a parent-wide box puts
    /// the text against the parent's right edge.
    /// </summary>
    public static XTxt Header(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Parent, 40, TxtPreset.Header, TMPro.TextAlignmentOptions.CaplineRight);
    }

    public static XTxt HeaderMissionGoal(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 40, TxtPreset.Header, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt HeaderPlayerLvl(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 40, TxtPreset.HeaderPlayerLvl, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt WindowTitle(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Parent, 60, TxtPreset.WindowTitle, TMPro.TextAlignmentOptions.Capline);
    }

    /// <summary>
    /// Takes height before width, the reverse of NormalMultiline, but hands them to XTxt in width,
    /// height order. Callers must keep the argument order straight or the sizes cross. Both sizes
    /// come from the caller, so a numeric pair fixes the box and the text wraps inside it.
    /// </summary>
    public static XTxt AccentMultiline(Prop<system.localization.L> text, U height, U width)
    {
      return new XTxt(text, width, height, TxtPreset.Accent, TMPro.TextAlignmentOptions.MidlineLeft);
    }

    public static XTxt AccentMultilineCenter(Prop<system.localization.L> text, U height, U width)
    {
      return new XTxt(text, width, height, TxtPreset.Accent, TMPro.TextAlignmentOptions.Midline);
    }

    public static XTxt AccentMultilineGeoAligned(Prop<system.localization.L> text, U height, U width)
    {
      return new XTxt(text, width, height, TxtPreset.Accent, TMPro.TextAlignmentOptions.MidlineGeoAligned);
    }

    public static XTxt Tab(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.Tab, TMPro.TextAlignmentOptions.Capline);
    }

    /// <summary>
    /// The U.Default width is resolved through XTxt.DefaultWidth, the text's preferred width in UI
    /// units, so the box hugs the string. The height is fixed at 28.
    /// </summary>
    public static XTxt Accent(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.Accent, TMPro.TextAlignmentOptions.Capline);
    }

    /// <summary>
    /// A null width falls back to U.Parent. By default the box spans the parent and left alignment
    /// puts the text against the parent's left edge; passing a width narrows the box.
    /// </summary>
    public static XTxt AccentLeft(Prop<system.localization.L> text, U width = null)
    {
      return new XTxt(text, width ?? U.Parent, 28, TxtPreset.Accent, TMPro.TextAlignmentOptions.CaplineLeft);
    }

    /// <summary>
    /// The trailing Layout.Block, 0, 0, 1 repeat XTxt's own defaults only to reach the ellipsis
    /// flag. With the flag set, text wider than the box is cut and ended with an ellipsis instead
    /// of overflowing.
    /// </summary>
    public static XTxt AccentLeftEllipsis(Prop<system.localization.L> text, U width = null)
    {
      return new XTxt(text, width ?? U.Parent, 28, TxtPreset.Accent, TMPro.TextAlignmentOptions.CaplineLeft, Layout.Block, 0, 0, 1, true);
    }

    public static XTxt AccentCenter(Prop<system.localization.L> text, U width = null)
    {
      return new XTxt(text, width ?? U.Parent, 28, TxtPreset.Accent, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt AccentRight(Prop<system.localization.L> text, U width = null)
    {
      return new XTxt(text, width ?? U.Parent, 28, TxtPreset.Accent, TMPro.TextAlignmentOptions.CaplineRight);
    }

    public static XTxt Normal(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.Normal, TMPro.TextAlignmentOptions.Capline);
    }

    /// <summary>
    /// Width comes first here, matching the order of XTxt's constructor.
    /// </summary>
    public static XTxt NormalMultiline(Prop<system.localization.L> text, U width, U height)
    {
      return new XTxt(text, width, height, TxtPreset.Normal, TMPro.TextAlignmentOptions.MidlineLeft);
    }

    public static XTxt NormalMultilineEllipsis(Prop<system.localization.L> text, U width, U height)
    {
      return new XTxt(text, width, height, TxtPreset.Normal, TMPro.TextAlignmentOptions.MidlineLeft, Layout.Block, 0, 0, 1, true);
    }

    public static XTxt NormalMultilineCenter(Prop<system.localization.L> text, U width, U height)
    {
      return new XTxt(text, width, height, TxtPreset.Normal, TMPro.TextAlignmentOptions.Midline);
    }

    public static XTxt NormalLeft(Prop<system.localization.L> text, U width = null)
    {
      return new XTxt(text, width ?? U.Parent, 28, TxtPreset.Normal, TMPro.TextAlignmentOptions.CaplineLeft);
    }

    public static XTxt NormalRight(Prop<system.localization.L> text, U width = null)
    {
      return new XTxt(text, width ?? U.Parent, 28, TxtPreset.Normal, TMPro.TextAlignmentOptions.CaplineRight);
    }

    public static XTxt AhoyVictory(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 56, TxtPreset.AhoyVictory, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt AhoyDefeat(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 56, TxtPreset.AhoyDefeat, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt AhoyYellow(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.AhoyYellow, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt AhoyYellowRight(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Parent, 28, TxtPreset.AhoyYellow, TMPro.TextAlignmentOptions.CaplineRight);
    }

    /// <summary>
    /// Width follows the parent while height is U.Default. XTxt.DefaultHeight resolves that height
    /// by setting the text rect to the resolved width and reading the wrapped preferred height, so
    /// the box grows with the number of lines.
    /// </summary>
    public static XTxt AhoyYellowMultiline(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Parent, U.Default, TxtPreset.AhoyYellow, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt AhoyAccent(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.AhoyAccent, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt AhoyNormal(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.AhoyNormal, TMPro.TextAlignmentOptions.Capline);
    }

    /// <summary>
    /// The only factory here that aligns to the bottom of its 28-unit box rather than to a capline
    /// or midline.
    /// </summary>
    public static XTxt AhoySmall(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.AhoySmall, TMPro.TextAlignmentOptions.Bottom);
    }

    public static XTxt AhoyNormalMultiline(Prop<system.localization.L> text, U width, U height)
    {
      return new XTxt(text, width, height, TxtPreset.AhoyNormal, TMPro.TextAlignmentOptions.MidlineLeft);
    }

    public static XTxt BtnGreen(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.BtnGreen, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt BtnBlue(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.BtnBlue, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt BtnDisabled(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.BtnDisabled, TMPro.TextAlignmentOptions.Capline);
    }
    
    public static XTxt MapText(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.MapText, TMPro.TextAlignmentOptions.Capline);
    }

    public static XTxt SkillAmount(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.SkillAmount, TMPro.TextAlignmentOptions.Capline);
    }

    /// <summary>
    /// Like AhoyYellowMultiline, the parent-wide box takes its height from the wrapped text, here
    /// left-aligned on the midline.
    /// </summary>
    public static XTxt Comment(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Parent, U.Default, TxtPreset.Comment, TMPro.TextAlignmentOptions.MidlineLeft);
    }

    /// <summary>
    /// Only the draw order z can be changed; the element stays in block layout at 0, 0.
    /// </summary>
    public static XTxt CoreAttr(Prop<system.localization.L> text, int z = 1)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.CoreAttr, TMPro.TextAlignmentOptions.Capline, Layout.Block, 0, 0, z);
    }

    /// <summary>
    /// Layout.Fixed places the text at x, y instead of in the parent's block flow. A vertical stack
    /// such as XVDiv hands fixed children its full height and positions them from their own
    /// offsets. CoreCritDamage, CoreHealth and CoreDodge differ from this only in preset.
    /// </summary>
    public static XTxt CoreDamage(Prop<system.localization.L> text, double x, double y, int z)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.CoreDamage, TMPro.TextAlignmentOptions.Capline, Layout.Fixed, x, y, z);
    }

    public static XTxt CoreCritDamage(Prop<system.localization.L> text, double x, double y, int z)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.CoreCritDamage, TMPro.TextAlignmentOptions.Capline, Layout.Fixed, x, y, z);
    }

    public static XTxt CoreHealth(Prop<system.localization.L> text, double x, double y, int z)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.CoreHealth, TMPro.TextAlignmentOptions.Capline, Layout.Fixed, x, y, z);
    }

    public static XTxt CoreDodge(Prop<system.localization.L> text, double x, double y, int z)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.CoreDodge, TMPro.TextAlignmentOptions.Capline, Layout.Fixed, x, y, z);
    }

    public static XTxt Preloader(Prop<system.localization.L> text, int z = 1)
    {
      return new XTxt(text, U.Default, 28, TxtPreset.Preloader, TMPro.TextAlignmentOptions.Capline, Layout.Block, 0, 0, z);
    }

    /// <summary>
    /// Shares the Preloader preset but uses a 20-unit box instead of 28, so only the box height
    /// differs.
    /// </summary>
    public static XTxt PreloaderSmall(Prop<system.localization.L> text, int z = 1)
    {
      return new XTxt(text, U.Default, 20, TxtPreset.Preloader, TMPro.TextAlignmentOptions.Capline, Layout.Block, 0, 0, z);
    }

    /// <summary>
    /// z is passed as 1, the same as XTxt's default. The 14-unit box is the smallest height among
    /// these factories.
    /// </summary>
    public static XTxt Version(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 14, TxtPreset.Version, TMPro.TextAlignmentOptions.Capline, Layout.Block, 0, 0, 1);
    }

    public static XTxt CollectionLevel(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 20, TxtPreset.CollectionLevel, TMPro.TextAlignmentOptions.Capline, Layout.Block, 0, 0, 1);
    }

    public static XTxt SpinnerText(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 24, TxtPreset.SpinnerText, TMPro.TextAlignmentOptions.Capline, Layout.Block, 0, 0, 1);
    }

    public static XTxt SlotTimer(Prop<system.localization.L> text)
    {
      return new XTxt(text, U.Default, 40, TxtPreset.SlotTimer, TMPro.TextAlignmentOptions.Capline, Layout.Block, 0, 0, 1);
    }
  }
}
