/*
 * Wraps a font asset path. The constructor is private, so the three static instances are the only
 * ones, and ToString returns the path.
 */
namespace ui.q.types
{
    public  class FontFace
    {
        public static FontFace Calibri  = new FontFace("Font/calibri-normal");
        public static FontFace CalibriBold  = new FontFace("Font/calibri-bold");
        public static FontFace Cartonsix  = new FontFace("Font/cartonsix-ru");

        public readonly string Asset;

        FontFace(string asset)
        {
            Asset = asset;
        }

        public override string ToString()
        {
            return Asset;
        }
    }
}
