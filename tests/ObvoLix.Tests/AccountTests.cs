/*
 * Tests the game's account actions against the in-memory server reached through Play. Each test
 * builds a game whose player exists at Play.Server and sets that Player's fields directly. It then
 * calls ElteTia methods or the ChangePass and ForgetPass handlers and waits with Play.Until for
 * each event or result text before the next step. Where several calls are made, every non-Loading
 * event value is kept in order and the whole sequence is compared, so a result raised twice or out
 * of order fails the test.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoLixServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests
{
    /// <summary>A started game and its player at the server, with a username, password and security answer.</summary>
    private static (ElteTia game, Player p) NewPlayer(string password = "old-pass")
    {
        var game = Play.NewGame();
        // Find returns the Player object held in the server's list, so the fields set below take
        // effect at the server without any request. The ChangePass test relies on the default
        // password, and the ForgetPass test on the answer rose.
        var p = Play.Server.Find(Play.Registered(game));
        p.Username = "user" + p.Pid;
        p.Password = password;
        p.Question = "0";
        p.Answer = "rose";
        return (game, p);
    }

    /// <summary>What the client itself keeps after a login with a username.</summary>
    private static void LogIn(Player p) => Play.Func.writeFile("dt", "un15.arp", p.Username);

    /// <summary>
    /// Pads the pid to seven digits behind the prefix: prefix 0912 and pid 1001 give 09120001001.
    /// </summary>
    private static string Phone(string prefix, Player p) => prefix + p.Pid.PadLeft(7, '0');

    /// <summary>
    /// The new GameObject joins the stub scene, so the next RunFrame starts it. Only an InputField
    /// gets the text, and a Text starts empty.
    /// </summary>
    private static T Field<T>(string text = "") where T : Component, new()
    {
        var f = new GameObject().AddComponent<T>();
        if (f is InputField i) i.text = text;
        return f;
    }

    [Fact]
    public void ChangePassEditPasswordStoresTheNewPassword()
    {
        var (game, p) = NewPlayer();
        var demo = Play.Add<ChangePass>(game);
        demo.obvolix = game;
        demo.oldPass = Field<InputField>("old-pass");
        demo.newPass = Field<InputField>("new-pass");
        demo.txtResult = Field<Text>();
        Application.RunFrame();
        demo.EditPassword();

        Assert.True(Play.Until(() => demo.txtResult.text == "changePassResult: success"));
        Assert.Equal("new-pass", p.Password);
    }

    [Fact]
    public void PasswordMistakesAreReportedOnceAndTheNextChangeSucceeds()
    {
        var (game, p) = NewPlayer("a");
        var seen = new List<ElteTia.ChangePassResult>();
        game.OnChangePassEvent += r => { if (r != ElteTia.ChangePassResult.Loading) seen.Add(r); };
        void Change(string old, string pass, string confirm)
        {
            // Waits for one more result than was seen before the call, so each call is matched to
            // its own result in order.
            int n = seen.Count;
            game.ChangePassword(old, pass, confirm);
            Assert.True(Play.Until(() => seen.Count > n));
        }

        // An empty new password gives passIncorrect even with the right old one. Then a to b
        // succeeds, c against d gives NotEqual and keeps b, and b to c succeeds. A wrong old one
        // fails, and c to d leaves d.
        Change("a", "", "");
        Change("a", "b", "b");
        Change("b", "c", "d");
        Change("b", "c", "c");
        Change("wrong", "d", "d");
        Change("c", "d", "d");
        Play.Frames(0.2);

        Assert.Equal(new[] {
            ElteTia.ChangePassResult.passIncorrect, ElteTia.ChangePassResult.success,
            ElteTia.ChangePassResult.NotEqual, ElteTia.ChangePassResult.success,
            ElteTia.ChangePassResult.passIncorrect, ElteTia.ChangePassResult.success }, seen);
        Assert.Equal("d", p.Password);
    }

    [Fact]
    public void ChangeNickNameShowsTheNewNameAndAnEmptyOneIsReportedOnce()
    {
        var (game, p) = NewPlayer();
        var seen = new List<ElteTia.ChangeNickNameResult>();
        game.OnChangeNickNameEvent += r => { if (r != ElteTia.ChangeNickNameResult.Loading) seen.Add(r); };
        // A name of only a space is expected to give emptyNickName. Both real names succeed, and
        // the last is what the game and the server show.
        foreach (string name in new[] { " ", "Hero", "Hero Two" })
        {
            int n = seen.Count;
            game.ChangeNickName(name);
            Assert.True(Play.Until(() => seen.Count > n));
        }
        Play.Frames(0.2);

        Assert.Equal(new[] { ElteTia.ChangeNickNameResult.emptyNickName, ElteTia.ChangeNickNameResult.success, ElteTia.ChangeNickNameResult.success }, seen);
        Assert.Equal("Hero Two", game.GetNickName());
        Assert.Equal("Hero Two", p.Name);
    }

    [Fact]
    public void ChangeUsernameNeedsALoginAndAFreeName()
    {
        var (game, p) = NewPlayer();
        // Another guest owns a taken username, so changing to it gives Exsist. The first change
        // comes before LogIn and gives mustLogin, leaving the username unchanged.
        var other = Play.Server.NewGuest();
        other.Username = "taken" + other.Pid;
        var seen = new List<ElteTia.ChangeUsernameResult>();
        game.OnChangeUsernameEvent += r => { if (r != ElteTia.ChangeUsernameResult.Loading) seen.Add(r); };
        void Change(string name)
        {
            int n = seen.Count;
            game.ChangeUsername(name);
            Assert.True(Play.Until(() => seen.Count > n));
        }

        Change("new" + p.Pid);
        LogIn(p);
        Change(other.Username);
        Change("new" + p.Pid);
        Play.Frames(0.2);

        Assert.Equal(new[] { ElteTia.ChangeUsernameResult.mustLogin, ElteTia.ChangeUsernameResult.Exsist, ElteTia.ChangeUsernameResult.success }, seen);
        Assert.Equal("new" + p.Pid, p.Username);
        Assert.Equal("new" + p.Pid, game.GetUserName());
    }

    [Fact]
    public void SetPhoneNoSendsACodeAndTheRightCodeStoresThePhoneAfterAWrongOne()
    {
        var (game, p) = NewPlayer();
        var other = Play.Server.NewGuest();
        // Another player owns a 0935 number, so setting it gives Exsist. The first try with p's
        // own number comes before LogIn and gives mustLogin.
        other.Phone = Phone("0935", other);
        string phone = Phone("0912", p);
        var seen = new List<ElteTia.SetPhoneNoResult>();
        var codes = new List<ElteTia.CodeTaiedResult>();
        game.OnSetPhoneNoEvent += r => { if (r != ElteTia.SetPhoneNoResult.Loading) seen.Add(r); };
        game.OnCodeTaiedSetPhoneNoEvent += r => { if (r != ElteTia.CodeTaiedResult.Loading) codes.Add(r); };
        void Set(string number)
        {
            int n = seen.Count;
            game.SetPhoneNo(number);
            Assert.True(Play.Until(() => seen.Count > n));
        }
        void Check(string code)
        {
            int n = codes.Count;
            game.SetPhoneNoCheckCodeTaied(code);
            Assert.True(Play.Until(() => codes.Count > n));
        }

        Set(phone);
        LogIn(p);
        Set(other.Phone);
        Set(phone);
        // The code is the last word of the last message to that phone: SendCode writes "ObvoLix
        // verification code: 48213", which ends in 48213.
        string sent = Play.Server.Sent.Last(m => m.To == phone).Text.Split(' ').Last();
        // NewCode gives five digits, so 12345 is a wrong code unless it was the one sent, and then
        // 12346 is. It must give Incorrect before the right one succeeds.
        Check(sent == "12345" ? "12346" : "12345");
        Check(sent);
        Play.Frames(0.2);

        Assert.Equal(new[] { ElteTia.SetPhoneNoResult.mustLogin, ElteTia.SetPhoneNoResult.Exsist, ElteTia.SetPhoneNoResult.success }, seen);
        Assert.Equal(new[] { ElteTia.CodeTaiedResult.Incorrect, ElteTia.CodeTaiedResult.success }, codes);
        Assert.Equal(phone, p.Phone);
        Assert.Equal(phone, game.GetPhoneNo());
    }

    [Fact]
    public void ForgetPassButtonsCheckTheSecurityAnswerAndSetANewPassword()
    {
        var (game, p) = NewPlayer();
        var demo = Play.Add<ForgetPass>(game);
        demo.obvolix = game;
        demo.txtUserName = Field<InputField>(p.Username);
        demo.txtSecurityQuestion = Field<Text>();
        demo.txtAnswer = Field<InputField>("tulip");
        demo.txtPass = Field<InputField>("new-pass");
        demo.txtResult = Field<Text>();
        Application.RunFrame();

        demo.GetSecurityQuestion();
        // No Until here: the question is expected as soon as GetSecurityQuestion returns.
        Assert.NotEqual("", demo.txtSecurityQuestion.text);
        // The answer field still holds tulip, not the stored rose, so this check fails.
        demo.ForgetPassAuth();
        Assert.True(Play.Until(() => demo.txtResult.text == "ForgetPassAuthResult:Fail"));
        demo.txtAnswer.text = "rose";
        demo.ForgetPassAuth();
        Assert.True(Play.Until(() => demo.txtResult.text == "ForgetPassAuthResult:success"));
        demo.SetPass();
        Assert.True(Play.Until(() => demo.txtResult.text == "SetPassResult:success"));
        // A second SetPass after one success gives notAuthorized, so one passed answer allows one
        // new password.
        demo.SetPass();
        Assert.True(Play.Until(() => demo.txtResult.text == "SetPassResult:notAuthorized"));

        var login = ElteTia.LoginResult.none;
        game.OnLoginEvent += r => login = r;
        game.LoginUserWithPass(p.Username, "new-pass");
        Assert.True(Play.Until(() => login == ElteTia.LoginResult.success));
    }

    [Fact]
    public void GetPassWithPhoneAndMailSendThePasswordToAKnownPlayer()
    {
        var (game, p) = NewPlayer("secret");
        p.Phone = Phone("0913", p);
        p.Mail = "u" + p.Pid + "@mail.example";
        var byPhone = new List<ElteTia.GetPassWithPhoneResult>();
        var byMail = ElteTia.GetPassWithMailResult.none;
        game.OnGetPassWithPhoneEvent += r => byPhone.Add(r);
        game.OnGetPassWithMailEvent += r => byMail = r;

        game.GetPassWithPhone(Phone("0914", p));
        Assert.True(Play.Until(() => byPhone.LastOrDefault() == ElteTia.GetPassWithPhoneResult.Fail));
        game.GetPassWithPhone(p.Phone);
        Assert.True(Play.Until(() => byPhone.LastOrDefault() == ElteTia.GetPassWithPhoneResult.success));
        game.GetPassWithMail(p.Mail, false);
        Assert.True(Play.Until(() => byMail == ElteTia.GetPassWithMailResult.success));

        // Tuples compare by value, so Contains needs both the exact address and the exact text.
        Assert.Contains((p.Phone, "ObvoLix password: secret"), Play.Server.Sent);
        Assert.Contains((p.Mail, "ObvoLix password: secret"), Play.Server.Sent);
    }

    [Fact]
    public void LogOutLeavesANewGuest()
    {
        var (game, p) = NewPlayer();
        LogIn(p);
        Assert.True(game.CheckLogin());
        var result = ElteTia.LogOutResult.none;
        game.OnLogOutEvent += r => result = r;
        game.LogOut();

        Assert.True(Play.Until(() => result == ElteTia.LogOutResult.success));
        Assert.False(game.CheckLogin());
        string pid = game.GetUserId();
        Assert.NotEqual(p.Pid, pid);
        // NewGuest names each player player_ plus its pid. So a different pid with that name, at
        // the server and in the game, shows that LogOut took a fresh guest.
        Assert.Equal("player_" + pid, Play.Server.Find(pid).Name);
        Assert.Equal("player_" + pid, game.GetNickName());
    }
}
