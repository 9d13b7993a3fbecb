/*
 * Runs one metagame tutorial step. An empty tag shows an NPC dialogue that ends the step when
 * clicked. A tag raises the tagged button above the overlays and intercepts its click. It then
 * points an arrow at the button and may add a dialogue. Complete removes what was added, restores
 * the button's z and signals Runner.Ready.
 */
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using library.tutorialItem.tutorialItemActions.tutorialItemActions.metagame;
using system.localization;
using tutor.runner;
using tutor.tag;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;


namespace ui.layout.windows.overlay {
  public class TutorAction {

    private readonly TutorialItemActionsMetagame _action;

    private XBtn _btn;
    private int _oldZ;

    private XObj _dialogue;
    private XObj _arrow;

    public TutorAction(TutorialItemActionsMetagame action) {
      _action = action;
    }

    public void Execute() {
      string tag = _action.Tag;
      string textKey = _action.TextKey;
      // With no tag there is no button to point at. The dialogue sits at y 0 and carries
      // complete=true, so clicking it finishes the step.
      if (tag.Length == 0) {
        MakeDialogue(_action.NpcAssetKey, _action.TextKey, 0, true);
      } else {
        _btn = TagStorage.Find(tag);
        // The original z is saved so Complete can put the button back. The value 100002 places it
        // above the dialogue's 100001 and the spinner's 100000.
        _oldZ = _btn.Z;
        _btn.Z = 100002;
        _btn.Intercept(Complete);

        double vX = _btn.ScreenX;
        double vY = _btn.ScreenY;
        // Top is used when it is set explicitly, or when no position is set and the button's
        // screen Y is above 0.
        bool top = _action.TutorDialogueVPos == TutorDialogueVPos.Top || (_action.TutorDialogueVPos == TutorDialogueVPos.None && vY > 0);
        // The arrow sits 150 from the button and the dialogue 300, both on the chosen side. The
        // arrow is flipped 180 when not top.
        MakeArrow(vX, top ? vY - 150 : vY + 150, !top);

        if (textKey.Length > 0) {
          MakeDialogue(_action.NpcAssetKey, _action.TextKey, top ? vY- 300 : vY + 300, false);
        }
      }
    }

    private void MakeDialogue(string npcKey, string textKey, double y, bool complete) {
      _dialogue = X.HDivFixed(U.Parent, U.Content, null, 12, 12, 12, 12, 12, Anchor.Middle, 0, y, 100001)[ 
        X.Img("ui.frame.metal")[
          X.Img(npcKey)
        ],
        X.BtnSliced("ui.area.bubble", handler: () => {
          // A tagged step's dialogue only hides itself when clicked. The step ends through the
          // intercepted button click.
          if (complete) {
            Complete();
          } else {
            _dialogue.Destroy();
            _dialogue = null;
          }
        }, width: U.Parent, height: U.Content)[
          X.VDiv(U.Parent, null, null, 24, 12, 12, 12, 12)[
            Txt.AccentMultiline(L.OfKey(textKey), U.Default, U.Parent),
            WinBlock.Spacer(8),
            Txt.Normal(L.Coregame.Click.To.Continue)
          ]
        ]
      ];
      UiRoot.Add(_dialogue);
    }

    private void MakeArrow(double x, double y, bool rotate) {
      _arrow = X.ImgFixed("ui.tutor.arrow", x: x, y: y, angle: rotate ? 180 : 0, z: 100002);
      UiRoot.Add(_arrow);
    }

    private void Complete() {
      // These null checks allow for the dialogue or arrow never being made, or the dialogue having
      // been cleared by a click.
      if (_dialogue != null) {
        _dialogue.Destroy();
      }
      if (_arrow != null) {
        _arrow.Destroy();
      }
      if (_btn != null) {
        _btn.Z = _oldZ;
      }
      Runner.Ready();
    }
  }
}
