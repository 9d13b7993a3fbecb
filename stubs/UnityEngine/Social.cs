// Stand-in for Unity's UnityEngine.Social: a platform is always active, and signing in answers
// false at once, as a device with no games service signed in would.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalPlatform Platform = new LocalPlatform();

        public static ISocialPlatform Active => Platform;

        public static ILocalUser localUser => Platform;

        private sealed class LocalPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;

            public void Authenticate(Action<bool> callback)
            {
                callback(false);
            }
        }
    }
}
