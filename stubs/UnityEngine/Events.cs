// Stand-in for Unity's UnityEngine.Events: only the UnityAction delegate.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
