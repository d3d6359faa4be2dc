/*
 * Serializable holder of a username and a cookie string, with plain get/set properties and no
 * validation.
 */
using System;

namespace RS.Admin.Code
{
    [Serializable]
    public class UserAccount
    {
        public string Cookie{
            get { return cookie; }
            set{
                cookie = value;
            }
        }

        public string Username
        {
            get { return username; }
            set
            {
                username = value;
            }
        }

        string cookie;
        string username;
    }
}
