// Stand-in for Steam sign-in: the signed-in user is this machine's user.
using System;

namespace Steamworks
{
    public static class SteamFriends
    {
        public static string GetPersonaName()
        {
            return Environment.UserName;
        }
    }
}
