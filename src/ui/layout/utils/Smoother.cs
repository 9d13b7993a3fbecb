using System;
using ui.x.prop;
using UnityEngine;

namespace ui.layout.utils {
  // Transfers changes gradually, transition between the old value and the new one.
  // Each change restarts a transition of fixed length that slows down as it
  // approaches the new value.
  public class Smoother {
    public Smoother(Prop<int> source, AVar<int> target) {
      // The target starts equal to the source, so no transition plays for the initial value.
      target.Set(source.Get());

      var fromValue = source.Get();
      var toValue = source.Get();
      var currentValue = source.Get();

      var targetTime = 0.0;
      var duration = 2.5;

      source.OnChange((oldV, newV) => {
        if (oldV != newV) {
          // Starts from the currently displayed value, so a change arriving mid-transition
          // continues smoothly instead of jumping back.
          fromValue = currentValue;
          toValue = newV;
          targetTime = Time.time + duration;
        }
      });

      scene.Ticker.OnTick += () => {
        var now = Time.time;
        if (now > targetTime) {
          if (currentValue != toValue) {
            target.Set(toValue);
            currentValue = toValue;
          }
        } else {
          // x falls from 1 to 0 over the duration; x^5 makes the value move fast at first and
          // settle slowly. Example: from 0 to 100, halfway through x=0.5, y≈0.03, shown value 97.
          var x = (targetTime - now) / duration;
          var y = Math.Pow(x, 5);

          // The cast truncates toward zero, so the shown value never overshoots toValue.
          var calculatedValue = toValue - (int) ((toValue - fromValue) * y);
          if (calculatedValue != currentValue) {
            target.Set(calculatedValue);
            currentValue = calculatedValue;
          }
        }
      };
    }
  }
}
