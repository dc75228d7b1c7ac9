/*
 * Runs each registration-code step for a registered guest and checks that every one is refused.
 * The check answers notRegistered even with the server out of reach, the resend answers MustWait,
 * the code is WrongCode, and the entered taied code is Incorrect. Each result starts at none and
 * is overwritten by its own event handler.
 */
using Xunit;

public class RegisterCodeTests
{
    [Fact]
    public void TheRegistrationCodeIsRefusedAtEveryStep()
    {
        var game = Play.NewGame();
        Play.Registered(game);
        var check = ElteTia.checkRegisterCodeResults.none;
        var register = ElteTia.RegisterCodeResult.none;
        var code = ElteTia.CodeTaiedResult.none;
        var resend = ElteTia.RegisterCode_ResendCodeResult.none;
        game.RegisterCode_CheckRegisterCodeEvent += r => check = r;
        game.RegisterCode_RegisterCodeEvent += r => register = r;
        game.RegisterCode_OnCodeTaiedEvent += r => code = r;
        game.RegisterCode_OnResendCodeTaiedEvent += r => resend = r;

        // Nothing is stored, so the check needs no request: it answers with the server out of reach.
        Play.Offline(() =>
        {
            game.RegisterCode_CheckRegister();
            Assert.True(Play.Until(() => check == ElteTia.checkRegisterCodeResults.notRegistered));
        });
        game.RegisterCode_ResendCodeTaied();
        Assert.True(Play.Until(() => resend == ElteTia.RegisterCode_ResendCodeResult.MustWait));
        // Neither this code nor this number is known to the server, so it answers WrongCode.
        game.RegisterCode_Register("ABCD-1234", "09121234567");
        Assert.True(Play.Until(() => register == ElteTia.RegisterCodeResult.WrongCode));
        game.RegisterCode_CheckCodeTaied("12345");
        Assert.True(Play.Until(() => code == ElteTia.CodeTaiedResult.Incorrect));
    }
}
