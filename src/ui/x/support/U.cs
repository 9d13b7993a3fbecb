/*
 * Describes a size either as a number or as a mode resolved later: mode 1 follows the parent, 2
 * fits the content, 3 uses the element's default, and 0 is numeric. The implicit conversions let
 * plain doubles stand for numeric sizes and read a U back as a double. Any non-numeric mode reads
 * back as 0.
 */
using System;
using ui.resolution;

namespace ui.x.support
{

  public class U
  {
    public static U Parent = new U(0, 1);
    public static U Content = new U(0, 2);
    public static U Default = new U(0, 3);

    private readonly int _mode;

    private readonly double _value;

    private U(double value, int mode = 0)
    {
      _value = value;
      _mode = mode;
    }

    public int GetMode()
    {
      return _mode;
    }

    public override string ToString()
    {
      switch (_mode)
      {
        case 0:
          return "{" + _value + "}";
        case 1:
          return "Parent";
        case 2:
          return "Content";
        case 3:
          return "Default";
        default:
          return string.Empty;
      }
    }

    public bool IsNumeric()
    {
      return _mode == 0;
    }

    public bool IsParent()
    {
      return _mode == 1;
    }

    public bool IsContent()
    {
      return _mode == 2;
    }

    public bool IsDefault()
    {
      return _mode == 3;
    }

    public static U FromReal(double value)
    {
      // Converts a real-pixel value to UI units for the current resolution, the inverse of
      // Ui.Scale: 1080 pixels give 720 on Xhd.
      return new U(value / Ui.Scale, 0);
    }

    public static implicit operator U(double value)
    {
      return new U(value, 0);
    }

    public static implicit operator double(U input)
    {
      return input._mode == 0 ? input._value : 0;
    }
  }
}
