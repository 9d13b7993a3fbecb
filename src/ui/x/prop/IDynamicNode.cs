using ui.x.raw;

namespace ui.x.prop
{
    /// <summary>
    /// A generator of children that an XObj holds. Destroy only stops it: the parent destroys the
    /// generated children itself.
    /// </summary>
    public interface IDynamicNode
    {
        void AttachToParent(XObj parent);
        void Destroy();
    }
}
