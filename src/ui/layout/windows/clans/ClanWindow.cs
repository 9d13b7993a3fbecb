/*
 * Builds a clan window with one enabled tab whose content is a declarative layout tree. The
 * `TabbedWindow` base reads the overridden size and title methods. `ClanTab` nests elements by
 * indexing a container with its children. Each crest in the tree is built by `Crest` from a packed
 * long. Every text and number shown is a literal in the code rather than read from a model.
 */
namespace ui.layout.windows.clans
{
    using system.localization;
    using basic;
    using q.types;
    using x;
    using x.prop;
    using x.raw;
    using x.support;
    using q.lego;
    using q.lego.windows;
    using q.lego.alias;

    /// <summary>
    /// Window subclass that only supplies fixed metrics, a title key and one tab to `TabbedWindow`.
    /// </summary>
    public class ClanWindow : TabbedWindow
    {
        /// <summary>
        /// Passes `useScrollBars: true` to the base constructor.
        /// </summary>
        public ClanWindow() : base(useScrollBars: true) {}

        /// <summary>
        /// Fixed tab width of 160, a double unlike the int width and height.
        /// </summary>
        protected override double TabWidth()
        {
            return 160;
        }

        /// <summary>
        /// Fixed window width of 704.
        /// </summary>
        protected override int Width()
        {
            return 704;
        }

        /// <summary>
        /// Fixed window height of 810.
        /// </summary>
        protected override int Height()
        {
            return 810;
        }

        /// <summary>
        /// Localized title key, so the text comes from the localization tables.
        /// </summary>
        protected override L Title()
        {
            return L.Wnd.Title.Clan0;
        }

        /// <summary>
        /// There is only one tab, and it is enabled.
        /// </summary>
        protected override void MakeTabs()
        {
            // Arguments are the tab label key, the enabled flag and the content tree built once
            // here.
            AddTab(
                L.Tab.Clan.Clan0,
                true,
                ClanTab()
            );
        }

        /// <summary>
        /// Returns a vertical stack of rows: the large crest and the name row with edit, exit and
        /// delete buttons; a level panel with a progress bar given 464 and 0.5; a member count with
        /// an open marker; a requirements row; a motto area; rating column headers; and a scroll
        /// box of member rows. Integers such as `(L)1` and `(L)999` become `L` through a conversion
        /// on `L`.
        /// </summary>
        XObj ClanTab()
        {
            // The large crest uses config 0, so every byte is 0: the shape is "a", the back is "1"
            // and the icon is "1". Both colors are entry 0, giving "clan.crest.back.a1.normal".
            // Each member row uses `Crest.Tiny(256)`; 256 is 0x100, so only the icon byte is 1 and
            // the icon key becomes "clan.crest.front.f2.tiny".
            return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 12)[
                X.HDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 12)[
                    X.Div(140)[
                        Crest.Large(0)[
                            X.BtnFixed("clan.icon.edit", anchor: Anchor.RightBottom)
                        ]
                    ],
                    X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
                        X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
                            Txt.AccentLeft(L.OfTextUntranslated("Pirates of the Caribbean"), U.Parent),
                            X.Btn("clan.icon.edit"),
                            X.Btn("clan.icon.exit"),
                            X.Btn("clan.icon.delete")
                        ],
                        Area.Light(U.Parent, 100)[
                            X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 6)[
                                X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle)[
                                    Txt.Accent(L.Wnd.Clan.Level),
                                    WinBlock.Spacer(8),
                                    X.Img("clan.icon.level"),
                                    WinBlock.Spacer(8),
                                    Txt.Accent((L)1)
                                ],
                                X.ProgressBar(464, 0.5),
                                Txt.Accent(L.OfTextUntranslated("100000/200000"))
                            ]
                        ]
                    ]
                ],
                X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle)[
                    X.Img("clan.icon.member"),
                    WinBlock.Spacer(6),
                    Txt.AccentLeft(L.OfTextUntranslated("10/45"), 100),
                    Txt.Accent(L.Wnd.Clan.Open),
                    WinBlock.Spacer(8),
                    Area.Light(28, 28)[
                        X.Img("mission.marker.check")
                    ]
                ],
                X.HDiv(U.Parent)[
                    Txt.AccentLeft(L.Wnd.Clan.Requirements0, U.Parent),
                    X.Img("res.playerlevel.tiny"),
                    WinBlock.Spacer(8),
                    Txt.AccentLeft((L)10, 30),
                    WinBlock.Spacer(8),
                    X.Img("clan.icon.edit")
                ],
                Area.Light(U.Parent, 80)[
                    Txt.Normal(L.Wnd.Clan.Motto)
                ],
                X.HDiv(U.Parent)[
                    Txt.AccentLeft(L.Wnd.Clan.Rating.Place, 100),
                    X.Img("clan.misc.arrow"),
                    Txt.AccentLeft(L.Wnd.Clan.Rating.Level, 40),
                    Txt.AccentLeft(L.Wnd.Clan.Rating.Name, U.Parent)
                ],
                X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                    X.VDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 0)[
                        X.HDiv(U.Parent)[
                            Txt.AccentCenter(L.OfTextUntranslated("you"), 100),
                            Crest.Tiny(256),
                            X.Img("ui.marker.star"),
                            Txt.AccentLeft((L)999, null),
                            Txt.AccentLeft(L.OfTextUntranslated("Drunken sailor"), null)
                        ],
                        X.HDiv(U.Parent)[
                            Txt.AccentCenter(L.OfTextUntranslated("2"), 100),
                            Crest.Tiny(256),
                            X.Img("ui.marker.star"),
                            Txt.AccentLeft((L)12, null),
                            Txt.AccentLeft(L.OfTextUntranslated("Drunken sailor"), null)
                        ]
                    ]
                ]
            ];
        }
    }
}
