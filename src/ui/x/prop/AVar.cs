namespace ui.x.prop
{
    /// <summary>
    /// A prop whose value is set from outside.
    /// </summary>
    public class AVar<T> : Prop<T>
    {
        public AVar(T value) : base(value)
        {
        }

        public static new AVar<T> Of(T value)
        {
            return new AVar<T>(value);
        }

        public static AVar<T> New(T value)
        {
            return new AVar<T>(value);
        }

        public void Set(T value)
        {
            Change(value);
        }
    }
}
