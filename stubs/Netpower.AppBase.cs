// Stand-in for the maker's app framework, here only its sign-in: a local guest whose Id is this machine's user name.
using System;

namespace Netpower.AppBase
{
    public class AppManager
    {
        public static AppManager Current { get; } = new AppManager();
        public Data.Account Account { get; } = new Data.Account();
    }
}

namespace Netpower.AppBase.Data
{
    public class Account
    {
        public User User { get; } = new User();
    }

    public class User
    {
        public string Id { get; } = Environment.UserName;
    }
}
