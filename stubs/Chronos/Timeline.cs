// Stand-in for the time-control library's Timeline class: src/Chronos/chronos.cs names the type,
// and nothing calls a member of it.
namespace Chronos {
    public class Timeline {
    }
}
