using System;
using System.Collections.Generic;

namespace ObvoLixServer
{
    public static partial class Endpoints
    {
        static void MapRegistration(Dictionary<string, Func<Request, string>> map, State s)
        {
        }
    }
}
