// Stand-in for Unity's social platform interfaces: the signed-in user that Social.localUser gives.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}
