/*
 * Exercises member sign-in and verification against the backend through the Backend helper,
 * reading each reply as a JsonElement where JSON null means refusal. A password check issues a
 * one-time code that the tests read back from the memberOTP endpoint and then submit. The
 * constructor resets member 5201 before each test. Later calls depend on earlier ones, because a
 * code exists only after a password or mobile check.
 */
using System.Text.Json;
using Xunit;

namespace Backend.Tests
{
    public class SignInTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test and
        /// tests do not depend on their order.
        /// </summary>
        public SignInTests()
        {
            Backend.Member("5201", "Meena Joshi", "9800005201");
            Backend.Sql("DELETE FROM member_otps WHERE CustNo = '5201'");
            // REPLACE overwrites any login row left by ChangePass in an earlier test, so the
            // password is back to secret1.
            Backend.Sql("REPLACE INTO logins (Lname, LPass, CustNo) VALUES ('meena', SHA2('secret1', 256), '5201')");
        }

        static string PendingCode()
        {
            // Throws if no code is pending, so call it only after a successful IsValidUser.
            return Backend.Get("memberOTP/5201").GetProperty("custOTP").GetInt64().ToString();
        }

        [Fact]
        public void PasswordThenOneTimeCodeSignsIn()
        {
            var user = Backend.Get("IsValidUser?userid=meena&password=secret1");
            Assert.Equal("5201", user.GetProperty("CustNo").GetString());
            Assert.Equal("9800005201", user.GetProperty("Mobno").GetString());

            var signedIn = Backend.Get("IsValidUserOTP?userid=meena&otpcode=" + PendingCode());
            Assert.Equal("5201", signedIn.GetProperty("CustNoOTP").GetString());
        }

        [Fact]
        public void WrongPasswordOrCodeIsRefusedAndACodeWorksOnce()
        {
            Assert.Equal(JsonValueKind.Null, Backend.Get("IsValidUser?userid=meena&password=wrong").ValueKind);
            // A refused password must not leave a pending code.
            Assert.Equal(JsonValueKind.Null, Backend.Get("memberOTP/5201").ValueKind);

            Backend.Get("IsValidUser?userid=meena&password=secret1");
            string code = PendingCode();
            // Picks a surely wrong code: 999999, or 100000 if the real code happens to be 999999.
            Assert.Equal(JsonValueKind.Null, Backend.Get("IsValidUserOTP?userid=meena&otpcode=" + (code == "999999" ? "100000" : "999999")).ValueKind);
            Assert.Equal(JsonValueKind.Null, Backend.Get("IsValidUserOTP?userid=meena&otpcode=12ab").ValueKind);
            Assert.Equal("5201", Backend.Get("IsValidUserOTP?userid=meena&otpcode=" + code).GetProperty("CustNoOTP").GetString());
            // The same code fails a second time, and no pending code remains after use.
            Assert.Equal(JsonValueKind.Null, Backend.Get("IsValidUserOTP?userid=meena&otpcode=" + code).ValueKind);
            Assert.Equal(JsonValueKind.Null, Backend.Get("memberOTP/5201").ValueKind);
        }

        [Fact]
        public void MobileNumberIsVerifiedByCode()
        {
            // A mobile number that does not match the member is refused.
            Assert.Equal(JsonValueKind.Null, Backend.Get("IsValidUsersendOTP?userid=5201&mobileno=9800000000").ValueKind);
            var sent = Backend.Get("IsValidUsersendOTP?userid=5201&mobileno=9800005201");
            Assert.Equal("9800005201", sent.GetProperty("Mobno").GetString());

            var pending = Backend.Get("memberOTP/5201");
            Assert.Equal("9800005201", pending.GetProperty("MobNo").GetString());
            string code = pending.GetProperty("custOTP").GetInt64().ToString();
            Assert.Equal(JsonValueKind.Null, Backend.Get("IsValidrUserOTP?MobNo=9800005201&LOTP=" + (code == "999999" ? "100000" : "999999") + "&CustNo=5201").ValueKind);
            Assert.Equal("5201", Backend.Get("IsValidrUserOTP?MobNo=9800005201&LOTP=" + code + "&CustNo=5201").GetProperty("CustNoOTP").GetString());
        }

        [Fact]
        public void ChangePassNeedsTheOldPassword()
        {
            Assert.Equal(JsonValueKind.Null, Backend.Get("ChangePass?custno=5201&userid=meena&password=wrong&npassword=secret2").ValueKind);
            Assert.Equal("5201", Backend.Get("ChangePass?custno=5201&userid=meena&password=secret1&npassword=secret2").GetProperty("CustNo").GetString());

            // After a change, the old password no longer signs in.
            Assert.Equal(JsonValueKind.Null, Backend.Get("IsValidUser?userid=meena&password=secret1").ValueKind);
            Assert.Equal("5201", Backend.Get("IsValidUser?userid=meena&password=secret2").GetProperty("CustNo").GetString());
        }
    }
}
