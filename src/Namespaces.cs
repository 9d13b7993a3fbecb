// The game imports these namespaces without using a member of them; each holds one
// empty marker type so that the imports compile.
namespace ui.x.table { internal static class TableNamespace { } }
namespace ui.x.act { internal static class ActNamespace { } }
namespace ui.x.sprid { internal static class SpridNamespace { } }
namespace utils.Disposable { internal static class DisposableNamespace { } }
namespace state.locations { internal static class LocationsNamespace { } }
namespace model.display { internal static class DisplayNamespace { } }
namespace system.coords { internal static class CoordsNamespace { } }
namespace state.modifier { internal static class ModifierNamespace { } }
namespace state.stage { internal static class StageNamespace { } }
namespace library.root.type { internal static class TypeNamespace { } }
namespace library.zoneObject { internal static class ZoneObjectNamespace { } }
namespace api.api { internal static class ApiNamespace { } }
namespace network { internal static class NetworkNamespace { } }
namespace unit { internal static class UnitNamespace { } }
namespace core.console { internal static class ConsoleNamespace { } }
namespace system.ads { internal static class AdsNamespace { } }
namespace tutor.step { internal static class StepNamespace { } }
namespace tutor.step.step { internal static class StepStepNamespace { } }
namespace ui.layout.windows.support { internal static class SupportNamespace { } }
namespace Model { internal static class ModelNamespace { } }
// RpcLock also names the type itself in a using alias.
namespace ui.layout.anim { internal static class PIXEL { } }
