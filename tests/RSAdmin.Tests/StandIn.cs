using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using RS.Admin.Code;
using RSService;
using Xunit;

namespace RSAdmin.Tests
{
    /// <summary>
    /// Starts the stand-in service once on 127.0.0.1, points the program at it, and logs accounts
    /// in the way the main window does.
    /// </summary>
    internal static class StandIn
    {
        private static Service service;
        /// <summary>
        /// Counts created accounts so each login is unique, e.g. the second call yields user2 with
        /// pw2.
        /// </summary>
        private static int accounts;

        internal static Service Service
        {
            get
            {
                if (service == null)
                {
                    // Binding port 0 lets the OS pick a free port; stopping the probe releases it
                    // for the service.
                    TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    service = new Service(port);
                    service.Start();
                    ServiceRedirect.Register(service.BaseUrl);
                }
                return service;
            }
        }

        internal static Account NewAccount(bool premium)
        {
            accounts++;
            return Service.AddAccount(premium, "user" + accounts, "pw" + accounts);
        }

        internal static void LogIn(Account account)
        {
            // Reset before setting the account type that the login uses.
            Config.Instance = null;
            Config.Instance.AccountType = account.Premium ? AccountType.Premium : AccountType.Collector;
            Assert.True(RSLogic.Login(new LoginInfo(account.Login, account.Password, false, null, Config.Instance.AccountType)));
        }

        /// <summary>A 1000-byte file uploaded the given number of days ago.</summary>
        internal static HostedFile NewFile(Account owner, string name, int daysAgo = 0)
        {
            return Service.AddFile(owner, name, 1000, DateTime.Now.AddDays(-daysAgo));
        }

        /// <summary>Logs the account in and loads its files and folders into RSLogic.Ctx.RootFolder.</summary>
        internal static void Load(Account account)
        {
            LogIn(account);
            RSLogic.LoadProfile(false);
        }

        internal static object Call(object target, string method, params object[] args)
        {
            // These flags match only non-public instance methods; public or static ones are not
            // found.
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        internal static T Field<T>(object target, string field)
        {
            // Like Call, this only finds non-public instance fields.
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}
