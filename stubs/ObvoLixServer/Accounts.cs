using System;
using System.Collections.Generic;

namespace ObvoLixServer
{
    public static partial class Endpoints
    {
        static void MapAccounts(Dictionary<string, Func<Request, string>> map, State s)
        {
        }
    }
}
