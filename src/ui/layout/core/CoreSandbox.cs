using System;
using System.Linq;
using coregame.engine;
using coregame.engine.skill;
using coregame.renderer;
using library.item.libraryItem.skillData.skillData;
using state;
using state.items;
using system.storage;
using ui.managers;
using utils.SimpleJSON;

namespace ui.layout.core
{
    /// <summary>
    /// A battle, built from the attempt the server started: the field and its renderer as the main
    /// pane, the mission's goals in the header, the team's skills in the footer, the stick, then
    /// the engine's intro.
    /// </summary>
    public class CoreSandbox
    {
        public CoreSandbox(int attemptId, int missionId, JSONNode config)
        {
            var stick = new Stick();
            var renderer = new UiRenderer(attemptId, missionId, stick);
            MMain.Coregame(renderer.Pane);

            // Each hero of the team brings his first skill, charged with the consumable it spends.
            var skills = LocalStorage.Team.Get().Select(heroId => GameState.OfTypeId<SHero>(heroId).Skills[0]).ToList();
            var states = skills.Select(skill =>
            {
                var data = (SkillDataActive) skill.LibItem.SkillData;
                return new SkillState((SkillType) Enum.Parse(typeof(SkillType), data.SkillType),
                    GameState.OfTypeId(data.ConsumableId).NumValue.Get());
            }).ToList();

            var engine = new CoreEngine(renderer, missionId, config, states);
            MHeader.Coregame(engine.Entries);
            MFooter.CoregameFooter(new CoreFooter(renderer, skills), engine);
            TestJostick.Start(stick);
            engine.Start();
        }
    }
}
