/*
 * Shows a story dialogue on the canvas when activated, and stays pending until the player presses
 * the speech bubble. Init builds the layout: a framed portrait of the given NPC asset next to a
 * bubble button that holds the localized text and a click-to-continue line, and then adds it to
 * the canvas. The bubble's handler only sets _skip. On the next tick, Execute sees the flag,
 * destroys the dialogue and finishes, so any chained maneuvers start after the player has
 * dismissed the dialogue.
 */
using system.localization;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace coregame.renderer.maneuver.raw
{
    public class ShowStoryDialogManeuver : Maneuver
    {
        private readonly XObj _cvs;
        private readonly string _textKey;
        private readonly string _npcAssetKey;
        /// <summary>
        /// Picks which of the two layouts is built: true puts the portrait first, false puts the
        /// bubble first.
        /// </summary>
        private bool _left;
        private bool _skip;
        private XObj _dialogue;

        public ShowStoryDialogManeuver(XObj cvs, string textKey, string npcAssetKey, bool left)
        {
            _cvs = cvs;
            _textKey = textKey;
            _npcAssetKey = npcAssetKey;
            _left = left;
        }

        /// <summary>
        /// This is called from the button's click handler, outside the tick. It only sets a flag,
        /// and Execute acts on it on the next frame.
        /// </summary>
        private void SkipHandler()
        {
            _skip = true;
        }

        protected override void Init()
        {
            // The dialogue is created at activation and not in the constructor, so it appears only
            // when the chain reaches this step.
            _cvs.Add(_dialogue = _left
                ? X.HDivFixed(U.Parent, U.Content, null, 12.0, 12.0, 0.0, 0.0, 12.0, Anchor.MiddleBottom, 0.0, 180.0, 1600, Anchor.Middle)[
                    X.Img("ui.frame.metal")[
                        X.Img(_npcAssetKey)
                    ],
                    X.BtnSliced("ui.area.bubble", SkipHandler, null, null, U.Parent, U.Content, 0, 0, 0, 0, Anchor.Middle, 1.0)[
                        X.VDiv(U.Parent, null, null, 24.0, 12.0, 12.0, 12.0, 12.0, Anchor.Middle, 1.0)[
                            Txt.AccentMultiline(L.OfKey(_textKey), U.Default, U.Parent),
                            Txt.Normal(L.Coregame.Click.To.Continue)
                        ]
                    ]
                         ]
                : X.HDivFixed(U.Parent, U.Content, null, 12.0, 12.0, 0.0, 0.0, 12.0, Anchor.MiddleBottom, 0.0, 180.0, 1600, Anchor.Middle)[
                    X.BtnSliced("ui.area.bubble", SkipHandler, null, null, U.Parent, U.Content, 0, 0, 0, 0, Anchor.Middle, -1.0)[
                        X.VDiv(U.Parent, null, null, 24.0, 12.0, 12.0, 12.0, 12.0, Anchor.Middle, -1.0)[
                            Txt.AccentMultiline(L.OfKey(_textKey), U.Default, U.Parent),
                            WinBlock.Spacer(8),
                            Txt.Normal(L.Coregame.Click.To.Continue)
                        ]
                    ],
                    X.Img("ui.frame.metal")[
                        X.Img(_npcAssetKey)
                    ]
                ]);
        }

        protected override bool Execute()
        {
            if (_skip)
            {
                // The dialogue is destroyed in the same tick that reports completion.
                _dialogue.Destroy();
            }
            return _skip;
        }
    }
}
