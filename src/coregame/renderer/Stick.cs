/*
 * Draws an on-screen joystick. A fixed back image holds a ring and a star, and their offsets
 * follow the input passed to SetPos. The back image is dimmed to 0.6 opacity until Show and again
 * after Hide.
 */
using System;
using coregame.renderer.state;
using ui.q.types;
using ui.x.raw;

namespace coregame.renderer {
  public class Stick {
    private readonly XObj _base;
    private readonly XObj _cross;
    private readonly XObj _circle;

    public Stick() {
      _base = ui.x.X.ImgFixed("coregame.stick.back", true, x: 50, y: 146, anchor: Anchor.LeftTop, z: 1600)[
        new[] {
          _circle = ui.x.X.ImgFixed("coregame.stick.ring", anchor: Anchor.Middle),
          _cross = ui.x.X.ImgFixed("coregame.stick.star", anchor: Anchor.Middle, z: 2)
        }];
      _base.Opacity = 0.6;
    }

    public XObj GetRoot() {
      return _base;
    }

    public void Show() {
      _base.Opacity = 1;
    }

    public void Hide() {
      _base.Opacity = 0.6;
      SetPos(0, 0);
    }

    /// <summary>
    /// The input is first clamped to length 80, then the star moves by 0.12 of it and the ring by
    /// half that, with y negated. For example, (160, 0) clamps to (80, 0), which puts the star at x
    /// 9.6 and the ring at x 4.8.
    /// </summary>
    public void SetPos(double x, double y) {
      var len = Math.Sqrt(x * x + y * y);
      var max = 80;
      var ampl = 0.12;
      if (len > max) {
        x = x * max / len;
        y = y * max / len;
      }

      _cross.X = x * ampl;
      _cross.Y = -y * ampl;
      _circle.X = x * ampl / 2;
      _circle.Y = -y * ampl / 2;
    }
  }
}
