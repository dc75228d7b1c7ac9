/*
 * Fills one map with every imitated endpoint group, sharing one State.
 */
using System;
using System.Collections.Generic;

namespace ObvoLixServer
{
    public static partial class Endpoints
    {
        /// <summary>Every endpoint, by its file name without ".php".</summary>
        public static void Map(Dictionary<string, Func<Request, string>> map, State s)
        {
            MapStart(map, s);
            MapRegistration(map, s);
            MapAccounts(map, s);
            MapData(map, s);
            MapLeagues(map, s);
            MapRegisterCode(map, s);
        }
    }
}
