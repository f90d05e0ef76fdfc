using UnityEngine;
using Xunit;

namespace Galnevio.Tests
{
    /// <summary>
    /// The session jobs, each from the start of the program as example/ joins it, driven by its input commands
    /// and checked on what its "show" command prints.
    /// </summary>
    [Collection("engine")]
    public class SessionTests : ProgramTest
    {
        readonly GameServerFixture fixture;

        public SessionTests(GameServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LogInShowsNameAndBalanceOrWhyNot()
        {
            LogIn("demo", "");
            UntilShown("Canvas/FrontPanel/Login/LoginErrorTxt: \"Empty username or password..\"");
            LogIn("nobody", "secret");
            UntilShown("Canvas/FrontPanel/Login/LoginErrorTxt: \"Invalid Username\"");
            LogIn("demo", "wrong");
            UntilShown("Canvas/FrontPanel/Login/LoginErrorTxt: \"Incorrect pasword\"");

            LogIn("demo", "demo123");
            UntilShown("Canvas/Header/UsernameTxt: \"Welcome, DEMO\"");
            string screen = Screen();
            Assert.Contains("Canvas/Header/Balance/BalChipTxt: \"10000\"", screen);
            Assert.DoesNotContain("Canvas/FrontPanel/Login/", screen);
        }

        [Fact]
        public void RememberMeFillsTheFormAtTheNextStart()
        {
            Run("toggle RememberMe");
            LogIn("demo", "demo123");
            UntilShown("\"Welcome, DEMO\"");
            Run("quit");
            StartProgram();
            string screen = Screen();
            Assert.Contains("Canvas/FrontPanel/Login/NameInput: input \"demo\"", screen);
            Assert.Contains("Canvas/FrontPanel/Login/PasswordInput: input \"demo123\"", screen);
            Assert.Contains("Canvas/FrontPanel/Login/RememberMe: toggle on", screen);

            Run("toggle RememberMe");
            Run("click LoginButton");
            UntilShown("\"Welcome, DEMO\"");
            Run("quit");
            StartProgram();
            screen = Screen();
            Assert.Contains("Canvas/FrontPanel/Login/NameInput: input \"\"", screen);
            Assert.Contains("Canvas/FrontPanel/Login/PasswordInput: input \"\"", screen);
            Assert.Contains("Canvas/FrontPanel/Login/RememberMe: toggle off", screen);
        }

        [Fact]
        public void TheLobbyShowsTheAssignedGamesAndJoinsOne()
        {
            LogIn("wheels", "wheels123");
            UntilShown("\"Welcome, WHEELS\"");
            string screen = Screen();
            foreach (string room in new[] { "TC1", "DC1", "STW1", "STW2" })
            {
                Assert.Contains("Canvas/FrontPanel/Lobby/" + room + "/Text:", screen);
            }
            foreach (string room in new[] { "LC12_1", "JJ1", "RT1", "RT2", "RT3" })
            {
                Assert.DoesNotContain("Canvas/FrontPanel/Lobby/" + room + "/", screen);
            }

            Run("click DC1");
            RunUntil(() => UIManager.Instance.gameType == UIManager.GameType.DOUBLE_CHANCE_P);
            Assert.Contains("Canvas/GameLoader/Text: \"Loading...\"", Screen());
        }

        [Fact]
        public void ChangePasswordChecksTheFieldsAndChangesIt()
        {
            LogIn("broke", "broke123");
            UntilShown("\"Welcome, BROKE\"");
            Run("click KeyBtn");
            Run("click ChangeButton");
            UntilShown("Canvas/AlertDialog/Message: \"Password can't be empty!\"");
            Run("click Canvas/AlertDialog/CloseButton");
            Run("type CurPassword broke123");
            Run("type NewPassword fresh456");
            Run("type ConfirmPassword fresh457");
            Run("click ChangeButton");
            UntilShown("Canvas/AlertDialog/Message: \"Confirm password is not same as current password!\"");
            Run("click Canvas/AlertDialog/CloseButton");
            Run("type ConfirmPassword fresh456");
            Run("click ChangeButton");
            Run("wait 0.5");
            Assert.DoesNotContain("Canvas/AlertDialog/", Screen());
            Run("click CancelButton");

            Run("click ExitBtn");
            Run("click YesButton");
            UntilShown("Canvas/FrontPanel/Login/NameInput");
            LogIn("broke", "broke123");
            UntilShown("Canvas/FrontPanel/Login/LoginErrorTxt: \"Incorrect pasword\"");
            LogIn("broke", "fresh456");
            UntilShown("\"Welcome, BROKE\"");

            // back to the password the other tests know
            Run("click KeyBtn");
            Run("type CurPassword fresh456");
            Run("type NewPassword broke123");
            Run("type ConfirmPassword broke123");
            Run("key Return");
            Run("wait 0.5");
        }

        [Fact]
        public void LogOutThenExitQuits()
        {
            LogIn("demo", "demo123");
            UntilShown("\"Welcome, DEMO\"");
            Run("click ExitBtn");
            Run("click YesButton");
            UntilShown("Canvas/FrontPanel/Login/LoginButton/Text: \"LOGIN\"");
            Assert.DoesNotContain("Canvas/Header/", Screen());
            Assert.False(Engine.QuitRequested);

            Run("click ExitButton");
            Run("click YesButton");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void ALostConnectionRetriesThenShowsTheNetworkError()
        {
            LogIn("demo", "demo123");
            UntilShown("\"Welcome, DEMO\"");
            fixture.Server.Stop();
            try
            {
                UntilShown("Canvas/RetryConnection/Text: \"Connection lost. Reconnecting...\"");
                Assert.Contains("Canvas/FrontPanel/Login/LoginButton", Screen());
                UntilShown("Canvas/NetworkErrorPanel/AlertDialog/Message:", 10);
                Assert.DoesNotContain("Canvas/RetryConnection/", Screen());
                Run("click Canvas/NetworkErrorPanel/AlertDialog/CloseButton");
                Assert.True(Engine.QuitRequested);
            }
            finally
            {
                fixture.Server.Start();
            }
        }
    }
}
