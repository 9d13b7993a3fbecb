/*
 * Shows a resource as an icon followed by an accent-styled amount in a horizontal row. Every
 * overload funnels into the Prop<string>, Prop<L> overload, converting an Item, an int amount or a
 * reject entry on the way.
 */
using ui.x.raw;
using ui.x.prop;
using state.items;
using system.localization;
using state.assetkey;
using ui.x;
using ui.q.types;

namespace ui.q.lego.windows.brick {

  public static class ResInfo {
    public static XObj Of(Item resource) {
      return Of(resource.AssetKey(AssetSize.Tiny), resource.ValueFormatted);
    }
    
		/// <summary>
		/// A null resource or a null amount is passed on as null instead of being dereferenced.
		/// </summary>
		public static XObj Of(Item resource, Prop<int> amount) {
      return Of(resource?.AssetKey(AssetSize.Tiny), amount == null ? null : amount.CastToT());
		}

    /// <summary>
    /// Uses the Small asset size, while the Item overloads use Tiny.
    /// </summary>
    public static XObj Of(Prop<state.reject.RejectEntry> rejectEntry) {
      return Of(
        rejectEntry.Map(r => r.Item.AssetKey(AssetSize.Small)),
        rejectEntry.Map(r => r.Needed.GetSingleValue()).CastToT()
      );
		}

    public static XObj Of(Prop<string> assetKey, Prop<int> amount) {
      return Of(assetKey, amount.CastToT());
    }

    public static XObj Of(Prop<string> assetKey, Prop<L> amount) {
			return
				X.HDiv(padX: 4, alignment: Anchor.Middle)[
					X.Img(assetKey),
					Txt.Accent(amount)
				];
		}
	}
}
