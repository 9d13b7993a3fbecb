namespace api
{
    /// <summary>
    /// A refused or failed server call: the server's error code and message, or Network when no
    /// answer came.
    /// </summary>
    public class RpcError
    {
        public const int Network = -1;
        public const int UpdateRequired = 426;

        public readonly int Code;
        public readonly string Message;

        public RpcError(int code, string message)
        {
            Code = code;
            Message = message;
        }
    }
}
