// Stands in for UnityEngine.Social and UnityEngine.SocialPlatforms: the platform's local user signs in
// at once as the local test account (setting signin_id).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    /// <summary>The device's signed-in account: the local test account.</summary>
    class LocalUser : ILocalUser
    {
        public string id { get; private set; } = "";

        public void Authenticate(Action<bool> callback)
        {
            id = Settings.Get("signin_id");
            Debug.Log("[Sign-in] signed in as " + id);
            if (callback != null) callback(true);
        }

        public void SignOut()
        {
            id = "";
        }
    }

    class LocalPlatform : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();

        public ILocalUser localUser { get { return user; } }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new LocalPlatform();
        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}
