/*
 * Shows a full-screen blocking shade with a spinning wheel and wait text, and rotates the wheel on
 * every ticker tick.
 */
using system.localization;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout.windows.overlay {
  // OBS: async overlay
  public class Spinner : Overlay {

    private XImg _wheel;
    private double _angle = 0;

    public Spinner() {}

    public override void Show() {
      Root = X.BtnSliced("ui.shade.black50",
                  () => { },
                  width: U.Parent, height: U.Parent, z: 100000)[
        _wheel = (XImg) X.Img("ui.spinner"),
        X.DivFixed(height: 62, opacity: 0.6)[
          Txt.SpinnerText(L.Spinner.Wait)
        ]
      ];

      UiRoot.Add(Root);
      // Show subscribes Rotator to the ticker and Stop unsubscribes it. Stop does not remove Root.
      scene.Ticker.OnTick += Rotator;
    }

    public void Stop() {
      scene.Ticker.OnTick -= Rotator;
    }

    private void Rotator() {
      // The angle comes from elapsed Time.time and not from a per-tick counter, so the speed is
      // 150 per second whatever the tick rate.
      _angle = UnityEngine.Time.time * 150;
      _wheel.Angle = _angle;
    }
  }
}
