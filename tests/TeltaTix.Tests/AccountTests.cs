/*
 * Drives the account forms of a running game scene against Scene.Server and checks what each
 * action shows, stores and sends. Seed puts a user straight into the server's list, Code reads the
 * newest verification code the server issued, Login fills and submits LoginForm without stepping,
 * and Dialog waits for the DialogForm, returns its text and confirms it. Rejections made before
 * sending are checked by their localised message and by the absence of the matching request in
 * RequestsNamed, while server rejections come back as plain text.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using TeltaTix;
using UnityEngine;
using Xunit;

namespace TeltaTix.Tests
{
    public class AccountTests : SceneTest
    {
        const string Phone = "13900000001";

        /// <summary>
        /// Keys are resolved at run time, so the assertions follow the loaded language table
        /// instead of fixed strings.
        /// </summary>
        static string L(string key) => GameEntry.Localization.GetString(key);

        // An account already on the server (as one registered earlier would be).
        GameServer.User Seed(string pwd)
        {
            // The stored hash is the lowercase hex of SHA-256 over the UTF-8 password, so logging
            // in with "abc123" only succeeds if the sent password gives the same digest.
            var u = new GameServer.User { Id = "20001", Phone = Phone, Username = Phone, Nickname = "Seeded",
                PasswordHash = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(pwd))) };
            // Takes the same Server.Sync lock that Code takes around the server's lists.
            lock (Scene.Server.Sync) Scene.Server.Users.Add(u);
            return u;
        }

        // Waits for the dialog, reads its message and confirms it.
        string Dialog()
        {
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            var d = Form<DialogForm>();
            string message = d.messageText.text;
            d.OnConfirmButtonClick();
            // The short step lets the confirmed dialog close, so a following Dialog call waits for
            // a new dialog instead of reading this one again.
            Scene.Step(0.1f);
            return message;
        }

        /// <summary>
        /// Last throws when no code has been issued yet, so this must follow a successful
        /// SendCodeButtonClick.
        /// </summary>
        string Code() { lock (Scene.Server.Sync) return Scene.Server.Codes.Last().Code; }

        void Login(string phone, string pwd)
        {
            var login = Form<LoginForm>();
            login.PhoneInputField.text = phone;
            login.PwdInputField.text = pwd;
            login.LoginButtonClick();
        }

        [Fact]
        public void LoginOpensMainFormAndTheNextStartFillsTheInputs()
        {
            var user = Seed("abc123");
            Login(Phone, "abc123");
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null));
            Assert.Equal(user.Id, GameEntry.GameData.userId);
            Assert.Equal(Phone, GameEntry.GameData.userSign);
            Assert.Equal(Phone, PlayerPrefs.GetString("user"));
            Assert.Equal("abc123", PlayerPrefs.GetString("pwd"));

            // A second start on the same persistentDataPath acts as the next launch: the phone and
            // password saved under "user" and "pwd" are filled back into LoginForm.
            var next = GameScene.Start(Scene.ServerUrl, Application.persistentDataPath);
            Assert.True(next.StepUntil(() => Form<LoginForm>() != null));
            Assert.Equal(Phone, Form<LoginForm>().PhoneInputField.text);
            Assert.Equal("abc123", Form<LoginForm>().PwdInputField.text);
        }

        [Fact]
        public void LoginErrorsShowTheirDialogs()
        {
            Seed("abc123");
            Login("", "abc123");
            Assert.Equal(L("Register.PhoneNil"), Dialog());
            Login(Phone, "");
            Assert.Equal(L("Register.PasswordNil"), Dialog());
            // Neither empty field reaches the server: both checks happen before any auth/login
            // request.
            Assert.Empty(Scene.Server.RequestsNamed("auth/login"));
            Login(Phone, "wrong1");
            // The server's refusal is shown as sent, with no localisation key.
            Assert.Equal("Wrong password", Dialog());
            Assert.Null(Form<MainForm>());

            Scene.Server.Stop();
            Login(Phone, "abc123");
            // With the server stopped, the first failed send only shows the send-failure dialog;
            // the ConnectForm opened for it is closed again.
            Assert.Equal(L("Message.SendFaile"), Dialog());
            Assert.Null(Form<ConnectForm>());   // one failure: ConnectForm opens and closes again
            Login(Phone, "abc123");
            Assert.Equal(L("Message.SendFaile"), Dialog());
            // The failures are counted across attempts, so the second one in a row leaves
            // ConnectForm open with its reconnect dialog.
            Assert.True(Form<ConnectForm>().UIConnectDialog.activeSelf);   // the second: the reconnect dialog
        }

        [Fact]
        public void RegisterThenLogInWithTheNewAccount()
        {
            Form<LoginForm>().RegisterButtonClick();
            Assert.True(Scene.StepUntil(() => Form<RegisterForm>() != null));
            var reg = Form<RegisterForm>();
            reg.PhoneInput.text = Phone;
            reg.SendCodeButtonClick();
            Assert.Equal(L("Code.Success"), Dialog());
            reg.PasswordInput.text = reg.PasswordAgainInput.text = "pw1234";
            // The code comes from the server's own record, so the form sends exactly the code
            // issued for this phone.
            reg.CodeInputField.text = Code();
            reg.RegisterButtonClick();
            Assert.Equal(L("Register.Success"), Dialog());
            Assert.True(Scene.StepUntil(() => Form<LoginForm>() != null));
            // A successful registration closes RegisterForm and returns to LoginForm, where the
            // new password works at once.
            Assert.Null(Form<RegisterForm>());

            Login(Phone, "pw1234");
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null));
            Assert.Equal(Scene.Server.Users.Single(u => u.Phone == Phone).Id, GameEntry.GameData.userId);
        }

        [Fact]
        public void RegisterRulesEachShowTheirDialogAndBackOrEscapeReturn()
        {
            Seed("abc123");
            Form<LoginForm>().RegisterButtonClick();
            Assert.True(Scene.StepUntil(() => Form<RegisterForm>() != null));
            var reg = Form<RegisterForm>();
            reg.PhoneInput.text = "12345";
            reg.SendCodeButtonClick();
            Assert.Equal(L("Register.PhoneError"), Dialog());
            // A malformed phone is rejected before any sendCode request, and the phone field is
            // cleared.
            Assert.Equal("", reg.PhoneInput.text);
            Assert.Empty(Scene.Server.RequestsNamed("rong/sendCode"));

            // Each call sets a well-formed phone again, so only the password and code fields
            // decide which rule fails.
            void Try(string pwd, string again, string code, string key)
            {
                reg.PhoneInput.text = "13900000002";
                reg.PasswordInput.text = pwd; reg.PasswordAgainInput.text = again; reg.CodeInputField.text = code;
                reg.RegisterButtonClick();
                Assert.Equal(L(key), Dialog());
            }
            Try("ab", "ab", "1234", "Register.PasswordLength");
            // "ab!@#" is long enough to pass the length rule but fails on its symbols; the next
            // call's passwords are each valid but differ.
            Try("ab!@#", "ab!@#", "1234", "Register.PasswordError");
            Try("abc123", "abc124", "1234", "Register.PasswordEquals");
            Try("abc123", "abc123", "", "Register.CodeNil");
            reg.PhoneInput.text = "13900000002";
            reg.SendCodeButtonClick();
            Assert.Equal(L("Code.Success"), Dialog());
            // "0000" differs from the issued code; none of these failures sends a
            // userInfo/register request.
            Try("abc123", "abc123", "0000", "Register.CodeError");
            Assert.Empty(Scene.Server.RequestsNamed("userInfo/register"));

            reg.PhoneInput.text = Phone;   // already registered
            reg.SendCodeButtonClick();
            Dialog();
            reg.PasswordInput.text = reg.PasswordAgainInput.text = "abc123";
            reg.CodeInputField.text = Code();
            reg.RegisterButtonClick();
            // For a phone already on the server, sending a code still succeeds; only the register
            // request is refused, with the server's own message.
            Assert.Equal("This phone is already registered", Dialog());

            reg.BackButtonClick();
            Assert.True(Scene.StepUntil(() => Form<LoginForm>() != null && Form<RegisterForm>() == null));
            Form<LoginForm>().RegisterButtonClick();
            Assert.True(Scene.StepUntil(() => Form<RegisterForm>() != null));
            Input.Press(KeyCode.Escape);
            Assert.True(Scene.StepUntil(() => Form<LoginForm>() != null && Form<RegisterForm>() == null));
        }

        [Fact]
        public void ResetPasswordThenOnlyTheNewOneLogsIn()
        {
            Seed("old123");
            Form<LoginForm>().ForgetButtonClick();
            Assert.True(Scene.StepUntil(() => Form<ForgetForm>() != null));
            var forget = Form<ForgetForm>();
            forget.PhoneInput.text = Phone;
            forget.SendCodeButtonClick();
            Assert.Equal(L("Code.Success"), Dialog());
            forget.PasswordInput.text = forget.PasswordAgainInput.text = "new456";
            forget.CodeInputField.text = Code();
            forget.ResetButtonClick();
            Assert.Equal(L("Change.Success"), Dialog());
            Assert.True(Scene.StepUntil(() => Form<LoginForm>() != null && Form<ForgetForm>() == null));

            Login(Phone, "old123");
            // After the reset the server refuses the old password, and only the new one opens
            // MainForm.
            Assert.Equal("Wrong password", Dialog());
            Login(Phone, "new456");
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null));
        }
    }
}
