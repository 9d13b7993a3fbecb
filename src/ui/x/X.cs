/*
 * Static factory methods that build UI objects with their defaults filled in, each passing a full
 * positional argument list to a constructor. A null show becomes true. A null size becomes
 * U.Content for containers and U.Default for images and buttons, and a null id becomes a bracketed
 * tag naming the kind. Block variants use Layout.Block with the middle anchor at 0,0, while the
 * Fixed variants use Layout.Fixed with the caller's anchor, x and y. ScrollBox and the two
 * progress bars join several of these into small trees.
 */
using ui.q.types;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace ui.x
{
    /// <summary>
    /// Holds no state; each call builds new objects.
    /// </summary>
    public static class X { // The X context!!

        // --------------------------------------------------------------
        // --------------------------------------------------------------
        // Containers
        // --------------------------------------------------------------
        // --------------------------------------------------------------

        // DIV
        // --------------------------------------------------------------
        public static XObj Div(U width = null, U height = null, Prop<bool> show = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = Anchor.Middle, int z = 1, string id = null) 
        {
            // After the layout, the positional arguments are anchor, x, y, scaleX, scaleY, angle,
            // opacity, z, alignment and id. Div always uses the middle anchor and passes its
            // alignment parameter in the slot after z.
            return new XObj(show ?? true, width ?? U.Content, height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
                alignment, id ?? "[Div]", false);
        }
        public static XObj DivFixed(U width = null, U height = null, Prop<bool> show = null,
           Anchor anchor = Anchor.Middle, double x = 0, double y = 0,
           double padL = 0, double padR = 0, double padT = 0, double padB = 0,
           int z = 1, double opacity = 1f, string id = null)
        {
            // Unlike Div, the anchor, x, y and opacity come from the caller, while alignment is
            // always the middle.
            return new XObj(show ?? true, width ?? U.Content, height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Fixed, anchor, x, y, 1, 1, 0, opacity, z,
                Anchor.Middle, id??"[FDiv]", false);
        }
        
        // HDIV
        // --------------------------------------------------------------
        public static XHDiv HDiv(U width = null, U height = null, Prop<bool> show = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0, double padX = 0,
            Anchor alignment = Anchor.Middle, int z = 1, string id = null)
        {
            // The XHDiv constructor takes padX after alignment and before the id, with no trailing
            // flag as the XObj constructor has.
            return new XHDiv(show ?? true, width ?? U.Content, height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
                alignment, padX, id ?? "[HDiv]");
        }

        public static XHDiv HDivFixed(U width = null, U height = null, Prop<bool> show = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0, double padX = 0,
            Anchor anchor = Anchor.Middle, double x = 0, double y = 0,
            int z = 1, Anchor alignment = Anchor.Middle)
        {
            // HDivFixed has no id parameter, so every one it builds carries the id [HDiv], the
            // same as HDiv's default.
            return new XHDiv(show ?? true, width ?? U.Content, height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Fixed, anchor, x, y, 1, 1, 0, 1, z,
                alignment, padX, "[HDiv]");
        }

        // VDIV
        // --------------------------------------------------------------
        public static XVDiv VDiv(U width = null, U height = null, Prop<bool> show = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0, double padY = 0,
            Anchor alignment = Anchor.Middle, double scaleX = 1, double scaleY = 1,
            int z = 1, string id = null)
        {
            // VDiv is the only container here whose scale comes from the caller; padY takes the
            // slot that HDiv gives to padX.
            return new XVDiv(show ?? true, width ?? U.Content, height ?? U.Content, 
                padL, padR, padT, padB,
                Layout.Block, Anchor.Middle, 0, 0, scaleX, scaleY, 0, 1, z,
                alignment, padY, id ?? "[VDiv]");
        }

        public static XVDiv VDivFixed(U width = null, U height = null, Prop<bool> show = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0, double padY = 0,
            Anchor anchor = Anchor.Middle, double x = 0, double y = 0,
            Anchor alignment = Anchor.Middle,
            int z = 1, string id = null)
        {
            // The default id matches VDiv's, so block and fixed vertical divs both read [VDiv]
            // unless one is given.
            return new XVDiv(show ?? true, width ?? U.Content, height ?? U.Content,
                padL, padR, padT, padB,
                Layout.Fixed, anchor, x, y, 1, 1, 0, 1, z,
                alignment, padY, id ?? "[VDiv]");
        }

        // --------------------------------------------------------------
        // --------------------------------------------------------------
        // Object Items
        // --------------------------------------------------------------
        // --------------------------------------------------------------

        // Image
        // --------------------------------------------------------------
        public static XObj Img(Prop<string> assetKey, Prop<bool> show = null, int z = 1)
        {
            // Img offers no size or padding: both sizes are U.Default with zero padding, and only
            // the key, show and z can be set.
            return new XImg(show ?? true, U.Default, U.Default, 0,0,0,0,
                Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
                Anchor.Middle, "[Img]", assetKey, ImageMode.Simple);
        }

        public static XObj ImgFixed(Prop<string> assetKey, Prop<bool> show = null,
            U width = null, U height = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor anchor = Anchor.Middle, Anchor alignment = Anchor.Middle,  
            double x = 0, double y = 0, double scaleX = 1, double scaleY = 1,
            double angle = 0, int z = 1, string id = null)
        {
           
            // The only image factory that forwards scale and angle; its default id [ImgFx] is
            // shared with ImgTiledFixed.
            return new XImg(show ?? true, width ?? U.Default, height ?? U.Default, padL, padR, padT, padB,
                Layout.Fixed, anchor, x, y, scaleX, scaleY, angle, 1, z,
                alignment, id ?? "[ImgFx]", assetKey, ImageMode.Simple);
        }


        public static XObj ImgSliced(Prop<string> assetKey, Prop<bool> show = null,
           U width = null, U height = null, double padL = 0, double padR = 0, double padT = 0, double padB = 0,
           Anchor alignment = Anchor.Middle, int z = 1, string id = null)
        {
            // Sliced mode, with the size from the caller or U.Default, placed in the block flow
            // like Img.
            return new XImg(show ?? true, width ?? U.Default, height ?? U.Default, padL, padR, padT, padB,
                Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, z,
                alignment, id ?? "[ImgS]", assetKey, ImageMode.Sliced);
        }

        public static XObj ImgSlicedFixed(Prop<string> assetKey, Prop<bool> show = null,
           U width = null, U height = null, double padL = 0, double padR = 0, double padT = 0, double padB = 0,
           Anchor anchor = Anchor.Middle, double x = 0, double y = 0,
           int z = 1)
        {
            // No id or alignment parameters: every one is named [Img] and aligned to the middle.
            return new XImg(show ?? true, width ?? U.Default, height ?? U.Default, padL, padR, padT, padB,
                Layout.Fixed, anchor, x, y, 1, 1, 0, 1, z,
                Anchor.Middle, "[Img]", assetKey, ImageMode.Sliced);
        }


        public static XObj ImgTiledFixed(Prop<string> assetKey, Prop<bool> show = null,
            U width = null, U height = null, 
            Anchor anchor = Anchor.Middle, double x = 0, double y = 0,
            double angle = 0, int z = 1, string id = null)
        {
            // Tiled mode with zero padding; angle is forwarded but scale stays 1.
            return new XImg(show ?? true, width ?? U.Default, height ?? U.Default, 0, 0, 0, 0,
                Layout.Fixed, anchor, x, y, 1, 1, angle, 1, z,
                Anchor.Middle, id ?? "[ImgFx]", assetKey, ImageMode.Tiled);
        }

        // Button
        // --------------------------------------------------------------
        public static XBtn Btn(Prop<string> assetKey, UnityAction handler = null, Prop<bool> show = null, Prop<bool> enabled = null,
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = Anchor.Middle, double opacity = 1.0f, int z = 1,
            string id = "[Btn]", bool animate = false)
        {
            // Btn's id defaults to [Btn] rather than null, so an explicit null id reaches the
            // constructor unchanged. A null enabled becomes true, and the handler may stay null.
            return new XBtn(show ?? true, U.Default, U.Default, padL, padR, padT, padB,
                Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, opacity, z,
                alignment, id, assetKey, ImageMode.Simple,
                handler, enabled ?? true, animate);
        }

        public static XBtn BtnFixed(Prop<string> assetKey, UnityAction handler = null, Prop<bool> show = null,
            U width = null, U height = null, Prop<bool> enabled = null, 
            Anchor anchor = Anchor.Middle, double x = 0, double y = 0, double opacity = 1, 
            int z = 1, string id = null, bool animate = false)
        {
            // Fixed buttons get zero padding and middle alignment; width and height fall back to
            // U.Default.
            return new XBtn(show ?? true, width ?? U.Default, height ?? U.Default, 0, 0, 0, 0,
                Layout.Fixed, anchor, x, y, 1, 1, 0, opacity, z,
                Anchor.Middle, id ?? "[BtnFx]", assetKey, ImageMode.Simple,
                handler, enabled ?? true, animate);
        }

        public static XBtn BtnSliced(Prop<string> assetKey, UnityAction handler = null, Prop<bool> show = null, Prop<bool> enabled = null,
            U width = null, U height = null, double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            Anchor alignment = Anchor.Middle, double scaleX = 1, double scaleY = 1, double opacity = 1, 
            int z = 1, string id = null, bool animate = false)
        {
            // Sliced buttons forward scale and opacity; a null id becomes [Btn], the same as Btn's
            // default.
            return new XBtn(show ?? true, width ?? U.Default, height ?? U.Default, padL, padR, padT, padB,
                Layout.Block, Anchor.Middle, 0, 0, scaleX, scaleY, 0, opacity, z,
                alignment, id ?? "[Btn]", assetKey, ImageMode.Sliced,
                handler, enabled ?? true, animate);
        }

        // Ani
        // --------------------------------------------------------------
        public static XObj AniFixed(string assetKey, AniConfig config,
            Anchor anchor = Anchor.Middle, double x = 0, double y = 0,
            int z = 1)
        {
            // AniFixed takes a plain string key and an AniConfig in place of size and padding.
            // Anchor, x, y and z come from the caller, with scale 1, angle 0 and opacity 1, and it
            // is always shown.
            return new XAni(true, config,
                Layout.Fixed, anchor, x, y, 1, 1, 0, 1, z,
                "[Ani]", assetKey);
        }


        // --------------------------------------------------------------
        // --------------------------------------------------------------
        // GUI Items
        // --------------------------------------------------------------
        // --------------------------------------------------------------

        // Scrollbox
        // --------------------------------------------------------------
        public static XObj ScrollBox(U width, U height, Anchor alignment)
        {
            //Size the container
            XScroll xscroll = new XScroll(true, width, height, 0,0,0,0, Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1, alignment, 
                "[Sb]"
                );


            //make the viewport
            XMask mask = new XMask(true, U.Parent, U.Parent, 0, 0, 0, 0, Layout.Fixed, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                Anchor.Middle, "[SMask]");

            
            //add the viewport to the scroll container
            xscroll.Add(mask);
             // The mask is a fixed, middle-anchored child sized U.Parent on both axes, so it takes
             // the scroll box's size; it is added as a child before it is set as the box's mask.
             xscroll.SetMask(mask);

            // The XScroll is returned as an XObj, so callers see only the base type.
            return xscroll;   
        }

        // Grid Container
        // --------------------------------------------------------------
        public static XObj GridDiv(U width, U height, int nCols, double childW, double childH, 
            double padL = 0, double padR = 0, double padT = 0, double padB = 0,
            double padX = 0, double padY = 0, Anchor alignment = Anchor.Middle)
        {
            // nCols, padX, padY, childW and childH follow alignment in that order; z and opacity
            // are always 1 and the layout is always Block.
            return new XGrid(true,width,height, padL, padR, padT, padB, 
                Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,alignment,
                nCols, padX, padY,
                childW, childH, "[Grid]")
                ;
        }

        // Mini preloader (app bundle)
        // --------------------------------------------------------------
        public static XObj MiniPreloaderBar(double width, Prop<double> value, int z = 1)
        {
            // The double width is converted to the U that HDiv takes. The row holds the clear left
            // image, a sliced clear centre sized U.Parent and the clear right image. Next comes an
            // XProgressManager that receives value, set with Layout.Fixed at the middle, sized
            // U.Parent and at z 2 against the row's 1. It holds filled left and right images
            // around a sliced full centre.
            return HDiv(width, U.Content, padR:0,padT:0, padB:0,
                padX: 0, alignment: Anchor.Middle, 
                z: 1, id: "[PBInactive]")
                [
                    Img("splash.progressbar.clear.left", z:1),
                    ImgSliced("splash.progressbar.clear.center", width: U.Parent, height: U.Parent, padL:0,padR:0,padB:0,padT:0,
                        alignment:Anchor.Middle, z: 1),
                    Img("splash.progressbar.clear.right", z: 1),
                    new XProgressManager(true, value, U.Parent, U.Parent, 0, 0, 0, 0,
                        Layout.Fixed, Anchor.Middle, 0, 0, 1, 1, 0,1, 2,
                        "[XBpMgr]")
                    [
                        new XImg(true, U.Default, U.Default, 0, 0, 0, 0,
                            Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                            Anchor.Middle, "[Img]", "splash.progressbar.full.left", ImageMode.Filled),
                        ImgSliced("splash.progressbar.full.center", width: U.Parent, height: U.Parent, padL:0,padR:0,padB:0,padT:0,
                            alignment:Anchor.Middle, z: 1),
                        new XImg(true, U.Default, U.Default, 0, 0, 0, 0,
                            Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                            Anchor.Middle, "[Img]", "splash.progressbar.full.right", ImageMode.Filled)
                    ]
               ];
            
        }

        /// <summary>
        /// Same tree as MiniPreloaderBar, with asset keys under ui.progressbar in place of
        /// splash.progressbar.
        /// </summary>
        public static XObj ProgressBar(double width, Prop<double> value, int z = 1) {
            return 
                HDiv(width, U.Content, padR: 0, padT: 0, padB: 0,
                padX: 0, alignment: Anchor.Middle,
                z: 1, id: "[PBInactive]")
                [
                    Img("ui.progressbar.clear.left", z: 1),
                    ImgSliced("ui.progressbar.clear.center", width: U.Parent, height: U.Parent, padL: 0, padR: 0, padB: 0, padT: 0,
                        alignment: Anchor.Middle, z: 1),
                    Img("ui.progressbar.clear.right", z: 1),
                    new XProgressManager(true, value, U.Parent, U.Parent, 0, 0, 0, 0,
                        Layout.Fixed, Anchor.Middle, 0, 0, 1, 1, 0,1, 2,
                        "[XBpMgr]")
                    [
                        new XImg(true, U.Default, U.Default, 0, 0, 0, 0,
                            Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                            Anchor.Middle, "[Img]", "ui.progressbar.full.left", ImageMode.Filled),
                        ImgSliced("ui.progressbar.full.center", width: U.Parent, height: U.Parent, padL: 0, padR: 0, padB: 0, padT: 0,
                            alignment: Anchor.Middle, z: 1),
                        new XImg(true, U.Default, U.Default, 0, 0, 0, 0,
                            Layout.Block, Anchor.Middle, 0, 0, 1, 1, 0, 1, 1,
                            Anchor.Middle, "[Img]", "ui.progressbar.full.right", ImageMode.Filled)
                    ]
                ];
        }


    }
}
