using System;
using System.Collections.Generic;

namespace ObvoLixServer
{
    public static partial class Endpoints
    {
        /// <summary>
        /// The registration code is a licence check, and this stand-in keeps no valid codes: each
        /// endpoint always refuses, with the reply that RegisterCodeCl reads as a refusal.
        /// </summary>
        static void MapRegisterCode(Dictionary<string, Func<Request, string>> map, State s)
        {
            // Read as WrongCode (errCode 400), with no code sent.
            map["checkPhoneRegisterCode"] = r => E(Json(new { res = "-1", err = "wrong code", errCode = "400", cTaied = "" }));
            // A reply without "err" is read as Fail.
            map["addRegisterCode"] = r => E("-1");
            // Read as notRegistered (errCode 400).
            map["CheckRegisterCode"] = r => E(Json(new { res = "-1", err = "not registered", errCode = "400" }));
        }
    }
}
