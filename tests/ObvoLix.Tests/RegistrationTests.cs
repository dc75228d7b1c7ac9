/*
 * Tests registering a guest by phone, by mail or by username and password, logging in by SMS, mail
 * or password, and the wait before a code is sent again. Sent codes are read from
 * Play.Server.Sent, where the code is the last word of the message. Some tests drive ElteTia
 * directly; others go through the demo's login script, whose txtResult shows "loginResult:" and
 * "CodeTaiedResult:" followed by the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Code = ElteTia.CodeTaiedResult;

public class RegistrationTests
{
    private static readonly System.Random random = new System.Random();
    /// <summary>
    /// Next's upper bound is exclusive, so the number is always nine digits, giving "09" plus nine
    /// digits, 11 characters in all.
    /// </summary>
    private static string NewPhone() => "09" + random.Next(100000000, 1000000000);
    private static string NewMail() => "p" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@mail.example";
    private static string NewUser() => "user" + Guid.NewGuid().ToString("N").Substring(0, 10);

    private static ElteTia Started()
    {
        var game = Play.NewGame();
        Play.Registered(game);
        return game;
    }

    /// <summary>The code that the server last sent to this phone or mail.</summary>
    private static string CodeSentTo(string to) => Play.Server.Sent.Last(m => m.To == to).Text.Split(' ').Last();

    /// <summary>Registers a new player on a device of its own with the phone or mail, and checks the code sent to it.</summary>
    private static ElteTia RegisterNew(string to, bool mail)
    {
        var game = Started();
        var reg = ElteTia.RegisterResult.none;
        var code = Code.none;
        game.OnRegisterEvent += r => reg = r;
        game.OnCodeTaiedEvent += r => code = r;
        if (mail) game.RegisterPlayerWithMail(to, false);
        else game.RegisterPlayer(to);
        Assert.True(Play.Until(() => reg == ElteTia.RegisterResult.success));
        game.CheckCodeTaied(CodeSentTo(to));
        Assert.True(Play.Until(() => code == Code.success));
        return game;
    }

    private static ElteTia.RegisterResult RegisterWithPass(ElteTia game, string user, string pass)
    {
        var reg = ElteTia.RegisterResult.none;
        game.OnRegisterEvent += r => reg = r;
        // Asking for the first question sets the question index to 0, which the server then stores
        // as Question "0".
        game.getSecurityQuestion();
        game.RegisterPlayer(user, pass, pass, "rose");
        // The wait ends on any final answer other than none or Loading, so callers can check for
        // either success or Exsist.
        Assert.True(Play.Until(() => reg != ElteTia.RegisterResult.none && reg != ElteTia.RegisterResult.Loading));
        return reg;
    }

    /// <summary>The demo's login script on the game's object, started.</summary>
    private static login Demo(ElteTia game)
    {
        var demo = Play.Add<login>(game);
        demo.obvolix = game;
        demo.txtPhoneNo = new GameObject().AddComponent<InputField>();
        demo.txtUserName = new GameObject().AddComponent<InputField>();
        demo.txtPass = new GameObject().AddComponent<InputField>();
        demo.txtCodeTaied = new GameObject().AddComponent<InputField>();
        demo.txtResult = new GameObject().AddComponent<Text>();
        Application.RunFrame();
        return demo;
    }

    [Fact]
    public void RegisterPlayerByPhoneTakesTheRightCodeAfterAWrongOne()
    {
        var game = Started();
        string pid = game.GetUserId(), phone = NewPhone();
        var reg = ElteTia.RegisterResult.none;
        var codes = new List<Code>();
        game.OnRegisterEvent += r => reg = r;
        game.OnCodeTaiedEvent += r => codes.Add(r);
        game.RegisterPlayer(phone);
        Assert.True(Play.Until(() => reg == ElteTia.RegisterResult.success));

        // Appending "1" makes the code wrong; the player must stay logged out after it.
        game.CheckCodeTaied(CodeSentTo(phone) + "1");
        Assert.True(Play.Until(() => codes.Contains(Code.Incorrect)));
        Assert.False(game.CheckLogin());
        game.CheckCodeTaied(CodeSentTo(phone));
        // One frame after the right code, the events read Incorrect then Loading, so the check
        // reports Loading before the server's answer.
        Application.RunFrame();
        Assert.Equal(new[] { Code.Incorrect, Code.Loading }, codes);
        Assert.True(Play.Until(() => codes.Contains(Code.success)));

        Assert.True(game.CheckLogin());
        Assert.Equal(phone, game.GetPhoneNo());
        // The phone binds to the guest's existing id; registering does not change the id.
        Assert.Equal(phone, Play.Server.Find(pid).Phone);
        Assert.Equal(pid, game.GetUserId());

        var other = Started();
        reg = ElteTia.RegisterResult.none;
        other.OnRegisterEvent += r => reg = r;
        other.RegisterPlayer(phone);
        // A second guest that asks for the same phone gets Exsist.
        Assert.True(Play.Until(() => reg == ElteTia.RegisterResult.Exsist));
    }

    [Fact]
    public void RegisterPlayerWithMailBindsTheMailOnceTheCodeIsRight()
    {
        string mail = NewMail();
        var game = RegisterNew(mail, true);

        Assert.True(game.CheckLogin());
        Assert.Equal(mail, Play.Server.Find(game.GetUserId()).Mail);
    }

    [Fact]
    public void RegisterPlayerWithPassKeepsTheAccountAndRefusesATakenName()
    {
        var game = Started();
        string pid = game.GetUserId(), user = NewUser();

        Assert.Equal(ElteTia.RegisterResult.success, RegisterWithPass(game, user, "secret1"));
        Assert.True(game.CheckLogin());
        var p = Play.Server.Find(pid);
        // The server keeps the name, the password, question index "0" and the answer.
        Assert.Equal((user, "secret1", "0", "rose"), (p.Username, p.Password, p.Question, p.Answer));

        Assert.Equal(ElteTia.RegisterResult.Exsist, RegisterWithPass(Started(), user, "other"));
    }

    [Fact]
    public void LoginPlayerWithSmsReachesTheRegisteredPlayerAfterAWrongCode()
    {
        string phone = NewPhone();
        string pid = RegisterNew(phone, false).GetUserId();
        var game = Started();
        var demo = Demo(game);

        demo.txtPhoneNo.text = phone;
        // Offline gives Fail, an unknown phone gives notExsist, and only the registered phone
        // gives success and a sent code.
        Play.Offline(() =>
        {
            demo.LoginPlayerWithSms();
            Assert.True(Play.Until(() => demo.txtResult.text == "loginResult:Fail"));
        });
        demo.txtPhoneNo.text = NewPhone();
        demo.LoginPlayerWithSms();
        Assert.True(Play.Until(() => demo.txtResult.text == "loginResult:notExsist"));
        demo.txtPhoneNo.text = phone;
        demo.LoginPlayerWithSms();
        Assert.True(Play.Until(() => demo.txtResult.text == "loginResult:success"));

        demo.txtCodeTaied.text = CodeSentTo(phone) + "1";
        demo.CheckCodeTaied();
        Assert.True(Play.Until(() => demo.txtResult.text == "CodeTaiedResult:Incorrect"));
        var codes = new List<Code>();
        // The handler is attached after the wrong code, so it sees only the events of the right
        // code's check.
        game.OnCodeTaiedEvent += r => codes.Add(r);
        demo.txtCodeTaied.text = CodeSentTo(phone);
        demo.CheckCodeTaied();
        Assert.True(Play.Until(() => demo.txtResult.text == "CodeTaiedResult:success"));
        Assert.DoesNotContain(Code.Incorrect, codes);

        demo.CheckIsLogined();
        Assert.Equal("True", demo.txtResult.text);
        // After the login the game takes the registered player's id.
        Assert.Equal(pid, game.GetUserId());
    }

    [Fact]
    public void LoginUserWithMailThenCheckCodeTaiedLogin()
    {
        string mail = NewMail();
        string pid = RegisterNew(mail, true).GetUserId();
        var game = Started();
        var login = ElteTia.LoginResult.none;
        var code = Code.none;
        game.OnLoginEvent += r => login = r;
        game.OnCodeTaiedEvent += r => code = r;

        game.LoginUserWithMail(mail, true);
        Assert.True(Play.Until(() => login == ElteTia.LoginResult.success));
        game.CheckCodeTaiedLogin(CodeSentTo(mail));
        Assert.True(Play.Until(() => code == Code.success));

        Assert.True(game.CheckLogin());
        Assert.Equal(pid, game.GetUserId());
    }

    [Fact]
    public void LoginPlayerPassRefusesAWrongPasswordAndAnUnknownUser()
    {
        var first = Started();
        string pid = first.GetUserId(), user = NewUser();
        Assert.Equal(ElteTia.RegisterResult.success, RegisterWithPass(first, user, "secret1"));
        var game = Started();
        var demo = Demo(game);

        demo.txtUserName.text = user;
        demo.txtPass.text = "wrong";
        demo.LoginPlayerPass();
        // A wrong password answers Fail, while an unknown name answers notExsist, and neither logs
        // the player in.
        Assert.True(Play.Until(() => demo.txtResult.text == "loginResult:Fail"));
        demo.txtUserName.text = NewUser();
        demo.LoginPlayerPass();
        Assert.True(Play.Until(() => demo.txtResult.text == "loginResult:notExsist"));
        demo.CheckIsLogined();
        Assert.Equal("False", demo.txtResult.text);

        demo.txtUserName.text = user;
        demo.txtPass.text = "secret1";
        demo.LoginPlayerPass();
        Assert.True(Play.Until(() => demo.txtResult.text == "loginResult:success"));
        demo.CheckIsLogined();
        Assert.Equal("True", demo.txtResult.text);
        Assert.Equal(pid, game.GetUserId());
        Assert.Equal(user, game.GetUserName());
    }

    [Fact]
    public void ResendCodeTaiedMustWaitAMinuteThenSendsANewCode()
    {
        string phone = NewPhone();
        RegisterNew(phone, false);
        var game = Started();
        var demo = Demo(game);
        demo.txtPhoneNo.text = phone;
        demo.LoginPlayerWithSms();
        Assert.True(Play.Until(() => demo.txtResult.text == "loginResult:success"));

        demo.ResendCodeTaied();
        Assert.True(Play.Until(() => demo.txtResult.text.StartsWith("CodeTaiedResult:MustWait")));
        // The seconds left follow the last colon and must be between 55 and 60, matching
        // GetTimeForResendCodeTaied.
        Assert.InRange(int.Parse(demo.txtResult.text.Split(':').Last()), 55, 60);
        Assert.InRange(game.GetTimeForResendCodeTaied(), 55, 60);

        int sent = Play.Server.Sent.Count(m => m.To == phone);
        // Moving the start back by 61 puts it past the 60 that the wait counts down from, so the
        // resend is allowed without sleeping.
        Play.Func.startTimeCodeTaied -= 61;
        Assert.Equal(0, game.GetTimeForResendCodeTaied());
        demo.ResendCodeTaied();
        Assert.True(Play.Until(() => demo.txtResult.text.StartsWith("CodeTaiedResult:success")));
        // The resend sends exactly one new message to the phone.
        Assert.Equal(sent + 1, Play.Server.Sent.Count(m => m.To == phone));

        // The newest code is the one that logs the player in.
        demo.txtCodeTaied.text = CodeSentTo(phone);
        demo.CheckCodeTaied();
        Assert.True(Play.Until(() => demo.txtResult.text == "CodeTaiedResult:success"));
        demo.CheckIsLogined();
        Assert.Equal("True", demo.txtResult.text);
    }
}
