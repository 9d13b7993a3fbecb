using System;
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using UnityEngine;

namespace ui.layout.windows {
  /// <summary>
  /// Builds the splash loading pane, with a progress bar, a percent label, a status message and the
  /// application version.
  /// </summary>
  public static class Preloader {

    public static XObj Pane(Prop<double> progress, Prop <L> message) {
      return X.ImgSlicedFixed("splash.screen")[
        X.VDivFixed(padY: 20, x: 0, y: 120, anchor: Anchor.MiddleBottom)[
          X.MiniPreloaderBar(292, progress),
          Txt.Preloader(progress.Map(v => L.Fixed((int) Math.Round ( v *100.0, 4) + "%"))),
          Txt.PreloaderSmall(message.Map(v => v))
        ],
        X.DivFixed(padL: 20, padR: 20, padT: 20, padB: 20, anchor: Anchor.MiddleBottom)[
          Txt.Version(L.Fixed(Application.version))
        ]
      ];
    }
  }
}
