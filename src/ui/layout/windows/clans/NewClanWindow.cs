/*
 * Builds a two-tab clan window: one tab lists clan search results and the other collects the
 * settings for a new clan and sends them to the server. The create form binds its inputs to the
 * window's AVar fields, and the create button reads them when clicked. The crest editor is pushed
 * on top of the window. It works on its own copies of the crest parts and writes the packed long
 * back to _clanCrest only when Done is pressed. A successful create RPC fills the local user
 * profile from the same fields before the clan window opens.
 */
using System.Collections.Generic;
using library.settings.allianceInputValidate;
using Model;
using system.localization;
using system.storage;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.support;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using utils.lang;

namespace ui.layout.windows.clans
{
    /// <summary>
    /// The tab content gets scroll bars because the base constructor receives true. Both tabs are
    /// built once, in MakeTabs, and read and write the shared fields below.
    /// </summary>
    public class NewClanWindow : TabbedWindow
    {
        /// <summary>
        /// Form state shared by the create tab, the crest editor and OnClanCreated. The defaults
        /// are empty text, crest 0, minimum level 1 and an open clan, so the create button starts
        /// disabled until both text fields are filled.
        /// </summary>
        readonly AVar<string> _clanName = AVar<string>.Of(string.Empty);
        readonly AVar<string> _clanMotto = AVar<string>.Of(string.Empty);
        readonly AVar<long> _clanCrest = AVar<long>.Of(0);
        readonly AVar<int> _minLevel = AVar<int>.Of(1);
        readonly AVar<bool> _open = AVar<bool>.Of(true);

        /// <summary>
        /// Derived value that gates the create button. It only checks that the name and motto are
        /// non-empty; the character and length rules are enforced by CheckName and CheckMotto on
        /// text input.
        /// </summary>
        readonly Prop<bool> _inputValid;

        /// <summary>
        /// The tabs' content gets scroll bars.
        /// </summary>
        public NewClanWindow() : base(true)
        {
            // For example, the name "Wolves" with an empty motto gives false, and the button stays
            // disabled.
            _inputValid = AFunc<bool>.Of(_clanName, _clanMotto, (s1, s2) => !string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2));
        }

        protected override double TabWidth() => 160;

        protected override int Width() => 704;

        protected override int Height() => 810;

        protected override L Title() => L.Wnd.Title.Clan0;

        /// <summary>
        /// Tab order sets the display order: the search list comes first, then the create form.
        /// </summary>
        protected override void MakeTabs()
        {
            AddTab(L.Tab.Clan.Enter, true, FindClan());
            AddTab(L.Btn.Clan.Create, true, CreateClan());
        }

        /// <summary>
        /// Returns the search tab's layout. Each SearchResult in the list becomes one light row
        /// showing its crest, level, name, member count and a lock icon.
        /// </summary>
        XObj FindClan()
        {
            // Starts as null and is then filled from Model.Make(). Repeat builds the rows from
            // whatever list the AVar holds.
            var results = AVar<List<Model.SearchResult>>.Of(null);
            results.Set(Model.Make());

            // Below the header, the scroll box takes the middle of the tab, and the search field
            // and button sit under it. For example, a result with Members 12 and MaxMembers 30
            // shows "12/30". The lock image is visible only when the result's Open flag is false.
            return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, padY: 12, alignment: Anchor.Middle)
                [
                    X.HDiv(padX: 12, alignment: Anchor.Middle)[
                        X.Img(Prop<string>.Of("clan.icon.refresh")),
                        Txt.Accent(L.Wnd.Clan.Recommended)
                    ],
                    X.ScrollBox(U.Parent, U.Parent, alignment: Anchor.MiddleTop)[
                        X.VDiv(U.Parent, U.Content, padY: 12, alignment: Anchor.Middle)[
                            results.Repeat(b => Area.Light(U.Parent, U.Content)[
                                X.HDiv(U.Parent, alignment: Anchor.Middle)[
                                    X.Div(28, U.Content, alignment: Anchor.Middle)[
                                        Crest.Tiny(b.Crest)
                                    ],
                                    WinBlock.Spacer(8),
                                    X.Img(Prop<string>.Of("ui.marker.star")),
                                    WinBlock.Spacer(8),
                                    X.Div(40, alignment: Anchor.Middle)[
                                        Txt.AccentLeft((L) b.Level)
                                    ],
                                    X.Div(U.Parent, alignment: Anchor.Middle)[
                                        Txt.AccentLeftEllipsis(L.Fixed(b.Name))
                                    ],
                                    X.Img(Prop<string>.Of("clan.icon.member")),
                                    WinBlock.Spacer(8),
                                    X.Div(100, alignment: Anchor.Middle)[
                                        Txt.AccentLeft(L.Fixed(b.Members + "/" + b.MaxMembers))
                                    ],
                                    X.Div(28, alignment: Anchor.Middle)[
                                        X.Img(Prop<string>.Of("clan.icon.lock"), Prop<bool>.Of(!b.Open))
                                    ]
                                ]
                            ])
                        ]
                    ],
                    X.HDiv(padX: 12, alignment: Anchor.Middle)[
                        Area.Light(U.Parent, U.Parent)[
                            Txt.Accent(L.OfTextUntranslated("_"))
                        ],
                        Btn.Green(L.Btn.Clan.Search, Prop<bool>.True, () => { }, 164)
                    ]
                ];
        }

        /// <summary>
        /// Returns the create tab's layout. It has name input, crest preview with its change
        /// button, open toggle, minimum level, motto input and the create button with its cost.
        /// </summary>
        XObj CreateClan()
        {
            // Read once, when the tab is built, from the first entry of AllianceCreateCost. The
            // click handler below captures this number rather than re-reading the settings.
            int needGold = state.GameState.LibSettings.AllianceCreateCost[0].Amount;

            // The check next to "open" flips _open on each click, and the check image is bound to
            // _open, so it shows only while the clan is open. "Change" pushes a fresh CrestEditor
            // each time, which starts from the current _clanCrest.
            return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, padY: 12, alignment: Anchor.Middle)[
                Btn.TextInput(U.Parent, 52, _clanName, CheckName, L.Wnd.Clan.Pick.Name),
                X.HDiv(U.Parent, 270, padX: 12, alignment: Anchor.Middle)[
                    Area.Light(U.Parent, U.Parent)[
                        X.VDiv(null, U.Parent, null, 0, 0, -6, alignment: Anchor.Middle)[
                            Txt.Accent(L.Wnd.Clan.Banner),
                            X.Div(null, U.Parent, alignment: Anchor.Middle)[
                                Crest.Editable(_clanCrest)
                            ],
                            Btn.Green(L.Btn.Change, Prop<bool>.True, () => Push(CrestEditor()), 164)
                        ]
                    ],
                    Area.Light(U.Parent, U.Parent)[
                        X.VDiv(null, U.Parent)[
                            Txt.Accent(L.Wnd.Clan.Requirements.Short),
                            WinBlock.FillSpacer(),
                            X.HDiv(164, padX: 12, alignment: Anchor.Middle)[
                                Txt.AccentLeft(L.Wnd.Clan.Open, U.Parent),
                                X.BtnSliced("ui.area.light", handler: () => _open.Set(!_open.Get()),
                                    width: 28, height: 28, alignment: Anchor.Middle)[
                                    X.Img(Prop<string>.Of("mission.marker.check"), _open)
                                ]
                            ],
                            WinBlock.Spacer(12),
                            X.HDiv(164, padX: 12, alignment: Anchor.Middle)[
                                X.Img(Prop<string>.Of("res.playerlevel.tiny")),
                                Txt.AccentLeft(_minLevel.CastToT(), U.Parent),
                                X.Btn("clan.icon.edit", handler: EditMinLevel)
                            ],
                            WinBlock.FillSpacer()
                        ]
                    ]
                ],
                Btn.TextInput(U.Parent, 60, _clanMotto, CheckMotto, L.Wnd.Clan.Motto),
                Txt.AccentMultiline(L.Wnd.Clan.Explanation, U.Parent, U.Parent),
                Btn.GreenWithCost(L.Btn.Clan.Create, _inputValid, () =>
                {
                    // Compares the numeric value of game-state type 3 with the captured cost, the
                    // same resource GreenWithCost is given for its price display. If there is too
                    // little, MWindow.Lawka is shown and no request is sent.
                    if (state.GameState.OfTypeId(3).NumValue.Get() < needGold)
                    {
                        MWindow.Lawka();
                        return;
                    }

                    // The crest goes to the server as the decimal string of the packed long.
                    // OnClanCreated receives the id the RPC returns.
                    RpcLock.CreateClan(_clanName.Get(), _clanMotto.Get(), _open.Get(),
                        _minLevel.Get(), _clanCrest.Get().ToString(), OnClanCreated);
                }, () => { MWindow.Notify(L.Wnd.Title.Error, L.Wnd.Clan.Wrong.Input); }, state.GameState.OfTypeId(3), needGold, 316)
            ];
        }

        /// <summary>
        /// RPC callback that turns a returned id into local clan state, so the clan window can open
        /// without a second server round trip.
        /// </summary>
        void OnClanCreated(int id)
        {
            // An id of -1 is reported with the duplicate message, and the user profile is left
            // unchanged, so the form stays filled for another try.
            if (id == -1)
            {
                MWindow.Notify(L.Wnd.Title.Error, L.Wnd.Clan.Wrong.Duplicate);
                return;
            }
                    
            // The profile's clan is built from this window's current fields, with MembersCount 1
            // and the current user as the only member.
            state.GameState.UserProfile.ClanId = id;
            state.GameState.UserProfile.ClanInfo = new state.clan.ClanInfo
            {
                Crest =  _clanCrest.Get(),
                Id = id,
                MembersCount = 1,
                Name = _clanName.Get(),
                Motto = _clanMotto.Get(),
                Open = _open.Get(),
                Members = new List<state.clan.ClanMember>
                {
                    new state.clan.ClanMember
                    {
                        // int.Parse throws if the stored user id is not a whole number, in which
                        // case ClanInfo is not assigned and MWindow.Clan is not reached.
                        Id = int.Parse(LocalStorage.UserId),
                        Level = state.GameState.OfTypeId(6).NumValue.Get(),
                        Name = state.GameState.Name.Get()
                    }
                }
            };
                    
            // Runs only after ClanId and ClanInfo are set, so the clan window sees the new clan.
            MWindow.Clan();
        }

        /// <summary>
        /// Opens the keyboard prefilled with the current minimum level and stores the typed value
        /// only if it passes the range check.
        /// </summary>
        void EditMinLevel()
        {
            Keyboard.GetUserInput(_minLevel.Get().ToString(),
                s =>
                {
                    // The accepted range is 1 to 98, because 99 fails the strict less-than. For
                    // example, "20" is stored, while "0", "99" or "abc" show the level error and
                    // keep the old value.
                    if (int.TryParse(s, out var lvl) && lvl >= 1 && lvl < 99)
                    {
                        _minLevel.Set(lvl);
                        return;
                    }

                    MWindow.Notify(L.Wnd.Title.Error, L.Wnd.Clan.Wrong.Level);
                });
        }

        /// <summary>
        /// Validation callback for the name input. It returns true when the text passes, and
        /// otherwise notifies the user and returns false.
        /// </summary>
        static bool CheckName(string name)
        {
            var validation = state.GameState.LibSettings.AllianceInputValidate;

            // Uses the title length bounds from the alliance validation settings; the motto check
            // uses the description bounds with the same allowed characters.
            if (Keyboard.IsValidString(name, validation.AllowedCharacters,
                validation.TitleMinLength, validation.TitleMaxLength)) return true;

            MWindow.Notify(L.Wnd.Title.Error, L.Wnd.Clan.Wrong.Name);
                
            return false;
        }

        /// <summary>
        /// Same shape as CheckName, applied to the motto with its own error message.
        /// </summary>
        static bool CheckMotto(string motto)
        {
            var validation = state.GameState.LibSettings.AllianceInputValidate;
                
            if (Keyboard.IsValidString(motto, validation.AllowedCharacters,
                validation.DescriptionMinLength, validation.DescriptionMaxLength)) return true;

            MWindow.Notify(L.Wnd.Title.Error, L.Wnd.Clan.Wrong.Motto);
            return false;
        }

        /// <summary>
        /// Builds one colour swatch bound to selector. Clicking sets the selector to ix, and the
        /// check mark shows while the selector equals ix.
        /// </summary>
        static XObj ColorBtn(Color32 color, int ix, AVar<int> selector, bool locked)
        {
            // A white sliced image, cast to XImg so it can be tinted with the given colour.
            var area = X.ImgSliced("ui.shade.white100", width: 56, height: 56);
            ((XImg) area).Color = color;

            // Locked swatches are a plain framed image with a lock overlay and no click handler,
            // so the selector can never be set to their index from here.
            if (locked)
            {
                return X.Img("ui.frame.small2", null, 2)[
                    area,
                    X.ImgFixed("ui.lock.small", null, null, null, 0, 0, 0, 0, Anchor.RightBottom, Anchor.Middle, -10, -10)
                ];
            }

            // The 2-pixel padding on each side matches the 2 given to the locked frame, so locked
            // and unlocked cells line up.
            return X.Btn("ui.frame.small2", handler: () => selector.Set(ix), padL: 2, padR: 2, padT: 2, padB: 2)[
                area,
                X.ImgFixed("mission.marker.check", selector.Map(v => v == ix))
            ];
        }
        
        /// <summary>
        /// Same as ColorBtn, but the cell shows an image from assetKey instead of a tinted swatch.
        /// A mapped Prop lets the image change as another selector changes.
        /// </summary>
        static XObj IconBtn(Prop<string> assetKey, int ix, AVar<int> selector, bool locked)
        {
            var area = X.ImgSliced(assetKey);
            
            if (locked)
            {
                return X.Img("ui.frame.small2", null, 2)[
                    area,
                    X.ImgFixed("ui.lock.small", null, null, null, 0, 0, 0, 0, Anchor.RightBottom, Anchor.Middle, -10, -10)
                ];
            }

            return X.Btn("ui.frame.small2", handler: () => selector.Set(ix), padL: 2, padR: 2, padT: 2, padB: 2)[
                area,
                X.ImgFixed("mission.marker.check", selector.Map(v => v == ix))
            ];
        }

        /// <summary>
        /// Builds the crest editor view. Five local AVars are unpacked from _clanCrest, and the
        /// packed preview is derived from them. The result goes back to _clanCrest only when Done
        /// is pressed, and Cancel just pops, so leaving without Done keeps the old crest.
        /// </summary>
        XObj CrestEditor()
        {
            // Copy of the stored crest. The shifts below consume this local value, and _clanCrest
            // itself is not changed.
            var val = _clanCrest.Get();
            // The crest packs five selectors into one long, one byte each, lowest byte first: byte
            // 0 is iconColor, byte 1 icon, byte 2 shapeColor, byte 3 shapeBack, byte 4 shapeType.
            // The unpack order here must match the shifts in config below, or a stored crest
            // reopens with its parts swapped.
            var iconColor = AVar<int>.Of((int) (val & 0xFF));
            
            val >>= 8;
            var icon = AVar<int>.Of((int) (val & 0xFF));

            val >>= 8;
            var shapeColor = AVar<int>.Of((int) (val & 0xFF));

            val >>= 8;
            var shapeBack = AVar<int>.Of((int) (val & 0xFF));
            
            val >>= 8;
            var shapeType = AVar<int>.Of((int) (val & 0xFF));

            // Maps the shape index to the letter in the asset keys for the pattern buttons.
            var shapeLetters = new[] {"a", "b", "c", "d"};

            // The lambda parameters bind positionally to the AVars passed. The result puts shapeType
            // at bits 32-39, shapeBack at 24-31, shapeColor at 16-23, icon at 8-15 and iconColor at
            // 0-7, which is the layout unpacked above. For example, shapeType 2, shapeBack 1,
            // shapeColor 3, icon 5 and iconColor 0 give 0x0201030500.
            var config = AFunc<long>.Of(shapeColor, shapeType, shapeBack, iconColor, icon,
                (shapeColor, shapeType, shapeBack, iconColor, icon) =>
                    (((((long) shapeType << 8) | shapeBack) << 8 | shapeColor) << 8 | icon) << 8 | iconColor);
            
            // Done copies the packed value into _clanCrest and then pops, while Cancel only pops.
            // The pattern images follow shapeType through Map: with shapeType 1, the second
            // pattern button shows "clan.crest.back.b2.small". The last shape, pattern and colour
            // buttons and the last two icon buttons are built locked.
            return X.HDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, padX: 12, alignment: Anchor.Middle)[
                X.VDiv(null, U.Parent, padY: 12, alignment: Anchor.MiddleTop)[
                    Crest.Editable(config),
                    Btn.Green(L.Btn.Clan.Done, Prop<bool>.True, () =>
                    {
                        _clanCrest.Set(config.Get());
                        Pop();
                    }, 164),
                    Btn.AlwaysBlue(L.Btn.Clan.Cancel, Pop, 164)
                ],
                X.VDiv(U.Parent, U.Parent, alignment: Anchor.LeftTop)[
                    Txt.Accent(L.Wnd.Clan.Editor.Shape), WinBlock.Spacer(8),
                    Area.Light(U.Parent, U.Content)[
                        X.HDiv(U.Parent, U.Content, padX: 12, alignment: Anchor.LeftMiddle)[
                            IconBtn("clan.crest.shape.a", 0, shapeType, false),
                            IconBtn("clan.crest.shape.b", 1, shapeType, false),
                            IconBtn("clan.crest.shape.c", 2, shapeType, false),
                            IconBtn("clan.crest.shape.d", 3, shapeType, true)
                        ]
                    ], WinBlock.Spacer(8),
                    Txt.Accent(L.Wnd.Clan.Editor.Pattern), WinBlock.Spacer(8),
                    Area.Light(U.Parent, U.Content)[
                        X.HDiv(U.Parent, U.Content, padX: 12, alignment: Anchor.LeftMiddle)[
                            IconBtn(shapeType.Map(s => $"clan.crest.back.{shapeLetters[s]}1.small"), 0, shapeBack, false),
                            IconBtn(shapeType.Map(s => $"clan.crest.back.{shapeLetters[s]}2.small"), 1, shapeBack, false),
                            IconBtn(shapeType.Map(s => $"clan.crest.back.{shapeLetters[s]}3.small"), 2, shapeBack, false),
                            IconBtn(shapeType.Map(s => $"clan.crest.back.{shapeLetters[s]}4.small"), 3, shapeBack, true)
                        ]
                    ], WinBlock.Spacer(12),
                    Area.Light(U.Parent, U.Content)[
                        X.ScrollBox(U.Parent, U.Content, Anchor.LeftMiddle)[
                            X.HDiv(U.Content, U.Content, padX: 12, alignment: Anchor.Middle)[
                                ColorBtn(Crest.ShapeColors[0], 0, shapeColor, false),
                                ColorBtn(Crest.ShapeColors[1], 1, shapeColor, false),
                                ColorBtn(Crest.ShapeColors[2], 2, shapeColor, false),
                                ColorBtn(Crest.ShapeColors[3], 3, shapeColor, false),
                                ColorBtn(Crest.ShapeColors[4], 4, shapeColor, false),
                                ColorBtn(Crest.ShapeColors[5], 5, shapeColor, true)
                            ]
                        ]
                    ], WinBlock.Spacer(8),
                    Txt.Accent(L.Wnd.Clan.Editor.Icon), WinBlock.Spacer(8),
                    Area.Light(U.Parent, U.Content)[
                        X.ScrollBox(U.Parent, U.Content, Anchor.LeftMiddle)[
                            X.HDiv(U.Content, U.Content, padX: 12, alignment: Anchor.LeftMiddle)[
                                IconBtn("clan.crest.front.f1.small", 0, icon, false),
                                IconBtn("clan.crest.front.f2.small", 1, icon, false),
                                IconBtn("clan.crest.front.f3.small", 2, icon, false),
                                IconBtn("clan.crest.front.f4.small", 3, icon, false),
                                IconBtn("clan.crest.front.f5.small", 4, icon, false),
                                IconBtn("clan.crest.front.f6.small", 5, icon, false),
                                IconBtn("clan.crest.front.f7.small", 6, icon, true),
                                IconBtn("clan.crest.front.f8.small", 7, icon, true)
                            ]
                        ]
                    ], WinBlock.Spacer(12),
                    Area.Light(U.Parent, U.Content)[
                        X.ScrollBox(U.Parent, U.Content, Anchor.LeftMiddle)[
                            X.HDiv(U.Content, U.Content, padX: 12, alignment: Anchor.Middle)[
                                ColorBtn(Crest.IconColors[0], 0, iconColor, false),
                                ColorBtn(Crest.IconColors[1], 1, iconColor, false),
                                ColorBtn(Crest.IconColors[2], 2, iconColor, false),
                                ColorBtn(Crest.IconColors[3], 3, iconColor, false),
                                ColorBtn(Crest.IconColors[4], 4, iconColor, false),
                                ColorBtn(Crest.IconColors[5], 5, iconColor, true)
                            ]
                        ]
                    ]
                ]
            ];
        }
    }
}
