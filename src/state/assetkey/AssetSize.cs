/*
 * A closed set of asset sizes, each holding a suffix string. The private constructor limits them
 * to these four instances.
 */
namespace state.assetkey {
  public class AssetSize {
    public readonly string Suffix;

    private AssetSize(string suffix) => Suffix = suffix;
    
    public static AssetSize Normal = new AssetSize("normal");
    public static AssetSize Small = new AssetSize("small");
    public static AssetSize Smaller = new AssetSize("smaller");
    public static AssetSize Tiny = new AssetSize("tiny");
  }
}
