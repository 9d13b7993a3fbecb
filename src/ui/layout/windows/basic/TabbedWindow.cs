using System.Collections.Generic;
using system.localization;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.basic {
  /// <summary>
  /// A full window with a row of tabs over the selected tab's content. Push covers the tabs with a
  /// pane of its own (an editor, a detail view) and Pop goes back one pane. The tabs are made when
  /// the window is shown, after the subclass's constructor has run.
  /// </summary>
  public abstract class TabbedWindow : Popup {
    private readonly bool _useScrollBars;
    private readonly AVar<int> _selected;
    private readonly AVar<int> _depth = new AVar<int>(0);
    private readonly List<XObj> _pushed = new List<XObj>();
    private XObj _column;
    private XObj _tabRow;
    private XObj _body;
    private int _tabs;

    protected TabbedWindow(bool useScrollBars, int initialTab = 0) : base(true) {
      _useScrollBars = useScrollBars;
      _selected = new AVar<int>(initialTab);
    }

    protected abstract double TabWidth();
    protected abstract int Width();
    protected abstract int Height();
    protected abstract L Title();
    protected abstract void MakeTabs();

    protected override XObj MakeContent() {
      var onTabs = _depth.Map(d => d == 0);
      _tabRow = X.HDiv(U.Parent, U.Content, onTabs, 0, 0, 0, 0, 8, Anchor.LeftMiddle);
      _body = X.Div(U.Parent, U.Parent, onTabs);
      _column = X.VDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 8)[
        Txt.WindowTitle(Title()),
        _tabRow,
        _body
      ];
      var root = X.ImgSliced("ui.wnd.tabbed", null, Width(), Height(), 12, 12, 12, 12)[
        _column,
        X.BtnFixed("ui.btn.close", MWindow.Pop, anchor: Anchor.RightTop)
      ];
      MakeTabs();
      return root;
    }

    /// <summary>
    /// A tab that is not enabled shows but cannot be selected.
    /// </summary>
    protected void AddTab(L title, bool enabled, XObj content) {
      var index = _tabs++;
      var selected = _selected.Map(s => s == index);
      _tabRow.Add(X.Div()[
        X.BtnSliced("ui.wnd.tab.nonactive", () => { if (enabled) _selected.Set(index); }, selected.Not(), null, TabWidth())[
          Txt.Tab(title)
        ],
        X.ImgSliced("ui.wnd.tab.active", selected, TabWidth())[Txt.Tab(title)]
      ]);
      _body.Add(X.Div(U.Parent, U.Parent, selected)[
        _useScrollBars ? X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[content] : content
      ]);
    }

    protected void Push(XObj pane) {
      var depth = _pushed.Count + 1;
      var wrapper = X.Div(U.Parent, U.Parent, _depth.Map(d => d == depth))[pane];
      _pushed.Add(wrapper);
      _column.Add(wrapper);
      _depth.Set(depth);
    }

    /// <summary>
    /// Back one pane; with none pushed it does nothing.
    /// </summary>
    protected void Pop() {
      if (_pushed.Count == 0) {
        return;
      }
      _pushed[_pushed.Count - 1].Destroy();
      _pushed.RemoveAt(_pushed.Count - 1);
      _depth.Set(_pushed.Count);
    }
  }
}
