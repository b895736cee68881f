/*
 * Checks the loan and deposit application endpoints for one borrower who has a short-term loan
 * account of 20000 and two guarantor members, G1 and G2. The constructor runs before each test and
 * clears that borrower's applications, accounts, loan transactions and guarantor rows, so each
 * test starts with no application and no repayments. Later steps in a test depend on earlier ones:
 * an application must be saved before guarantor codes can be sent, and each consent code is read
 * straight from the database.
 */
using System;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Backend.Tests
{
    public class LoansTests
    {
        public LoansTests()
        {
            Backend.Member("5401", "Anil More", "9800005401");
            Backend.Member("5402", "Guarantor One", "9800005402");
            Backend.Member("5403", "Guarantor Two", "9800005403");
            Backend.Sql("DELETE FROM stl_applications WHERE CustNo = '5401'; DELETE FROM rd_applications WHERE custno = '5401'; DELETE FROM accounts WHERE CustNo = '5401'");
            Backend.Sql("DELETE FROM transactions WHERE Accno = '5441'; DELETE FROM guarantors WHERE CustNo = '5401'");
            Backend.Sql("INSERT INTO accounts (AccType, Accno, CustNo, kind, date1, amt) VALUES ('STL', '5441', '5401', 'loan', '2025-06-01', 20000)");
            Backend.Sql("INSERT INTO guarantors VALUES ('5401', '5402', 'G1', 'STL', '5441'), ('5401', '5403', 'G2', 'STL', '5441')");
        }

        [Fact]
        public void EmiChartHasEqualInstallmentsOrEqualPrincipal()
        {
            // The path gives a start date, principal 12000, yearly rate 12, three installments and
            // mode 1 for equal installments. At 1% a month the installment is 12000 × 0.01 / (1 −
            // 1.01^−3) ≈ 4080.27, the first interest is 120, and each balance falls by that row's
            // principal part Cr.
            var emi = Backend.Get("GetLpaysheettrans/2026-01-15/12000/12/3/1").EnumerateArray().ToList();
            Assert.Equal(new[] { "2026-02-15", "2026-03-15", "2026-04-15" }, emi.Select(r => r.GetProperty("tDate1").GetString()));
            Assert.All(emi, r => Assert.Equal(4080.27, r.GetProperty("Dr").GetDouble(), 2));
            Assert.Equal(120, emi[0].GetProperty("Inamt").GetDouble(), 6);
            Assert.Equal(0, emi[2].GetProperty("Balance").GetDouble(), 6);
            Assert.Equal(12000 - emi[0].GetProperty("Cr").GetDouble(), emi[0].GetProperty("Balance").GetDouble(), 6);
            Assert.Equal(emi[0].GetProperty("Balance").GetDouble() - emi[1].GetProperty("Cr").GetDouble(), emi[1].GetProperty("Balance").GetDouble(), 6);

            var flat = Backend.Get("GetLpaysheettrans/2026-01-15/12000/12/3/2").EnumerateArray().ToList();
            // Mode 2 repays 12000 / 3 = 4000 of principal each month, so the 1% interest falls
            // with the balance: 120, 80, 40.
            Assert.Equal(new[] { 4000.0, 4000, 4000 }, flat.Select(r => Math.Round(r.GetProperty("Cr").GetDouble(), 6)));
            Assert.Equal(new[] { 120.0, 80, 40 }, flat.Select(r => Math.Round(r.GetProperty("Inamt").GetDouble(), 6)));
            Assert.Equal(new[] { 8000.0, 4000, 0 }, flat.Select(r => Math.Round(r.GetProperty("Balance").GetDouble(), 6)));
            Assert.Equal(JsonValueKind.Null, Backend.Get("GetLpaysheettrans/2026-01-15/12000/twelve/3/1").ValueKind);
        }

        [Fact]
        public void OnlineRdIsSavedAndListed()
        {
            Assert.Empty(Backend.Get("GetApplyonline/5401").EnumerateArray());

            // The path order is member, installment amount, period, rate, maturity amount and
            // first installment date; an unknown member gets null.
            var saved = Backend.Get("SaveRd/5401/1000/12/7.5/12500/2026-02-01");
            Assert.Equal("2026-02-01", saved.GetProperty("first_install_date").GetString());
            Assert.Equal(12500, saved.GetProperty("amt_after_maturity").GetDouble());
            Assert.Equal(JsonValueKind.Null, Backend.Get("SaveRd/5499/1000/12/7.5/12500/2026-02-01").ValueKind);

            var application = Assert.Single(Backend.Get("GetApplyonline/5401").EnumerateArray());
            Assert.Equal("Pending", application.GetProperty("status").GetString());
            Assert.Equal(new[] { 7.5, 12500, 12, 1000 }, new[] { "Rdint", "Matramt", "Rdperiod", "amt" }.Select(f => application.GetProperty(f).GetDouble()));
        }

        [Fact]
        public void ShortTermLoanShowsHalfRepaidAndTakesAnApplication()
        {
            // A single repayment of 9999 leaves 20000 − 9999 = 10001 owed, just under half repaid,
            // so L50P is N.
            Backend.Sql("INSERT INTO transactions (AccType, Accno, Date1, Cr1) VALUES ('STL', '5441', '2025-07-01', 9999)");
            var before = Backend.Get("Getstlloanapply/5401");
            Assert.Equal("5441", before.GetProperty("AccNo").GetString());
            Assert.Equal(10001, before.GetProperty("PLoanBalance").GetDouble());
            Assert.Equal("N", before.GetProperty("L50P").GetString());
            Assert.Equal(50000, before.GetProperty("maxLoanAmt").GetDouble());
            Assert.Equal("", before.GetProperty("PStatus").GetString());

            // One more unit brings repayments to exactly 10000, half of the loan, which the test
            // expects to turn L50P to Y.
            Backend.Sql("INSERT INTO transactions (AccType, Accno, Date1, Cr1) VALUES ('STL', '5441', '2025-08-01', 1)");
            var saved = Backend.Get("Savestlloanapply/5401/20000/10000/30000");
            Assert.Equal("Y", saved.GetProperty("L50P").GetString());
            Assert.Equal(30000, saved.GetProperty("ALoanAmt").GetDouble());
            Assert.Equal("0", saved.GetProperty("PStatus").GetString());
            Assert.Equal(30000, Backend.Get("Getstlloanapply/5401").GetProperty("ALoanAmt").GetDouble());
        }

        static string ConsentCode(string stype)
        {
            // Convert.ToString turns a missing row, where Sql returns null, into an empty string.
            return Convert.ToString(Backend.Sql("SELECT OTP FROM stl_consents WHERE CustNo = '5401' AND stype = @p0", stype));
        }

        [Fact]
        public void GuarantorsConsentByCode()
        {
            // Before any application is saved, the send call is expected to give null.
            Assert.Equal(JsonValueKind.Null, Backend.Get("G1sendOTP?userid=5401").ValueKind);
            Backend.Get("Savestlloanapply/5401/20000/10000/30000");

            Assert.Equal("9800005402", Backend.Get("G1sendOTP?userid=5401").GetProperty("Mob").GetString());
            string code = ConsentCode("G1");
            // Picks a six-digit code that is sure to differ from the real one, so the wrong-code
            // case cannot pass by chance.
            Assert.Equal(JsonValueKind.Null, Backend.Get("G1VerifyOTP?LOTP=" + (code == "999999" ? "100000" : "999999") + "&CustNo=5401").ValueKind);
            var first = Backend.Get("G1VerifyOTP?LOTP=" + code + "&CustNo=5401");
            Assert.Equal(new[] { "1", "30000", "0" }, new[] { "Status", "stlamt", "astatus" }.Select(f => first.GetProperty(f).GetString()));

            Assert.Equal("9800005403", Backend.Get("G2sendOTP?userid=5401").GetProperty("Mob").GetString());
            // The second consent sets astatus to 1 and moves the application's PStatus from 0 to
            // 1.
            var second = Backend.Get("G2VerifyOTP?LOTP=" + ConsentCode("G2") + "&CustNo=5401");
            Assert.Equal("1", second.GetProperty("astatus").GetString());
            Assert.Equal("1", Backend.Get("Getstlloanapply/5401").GetProperty("PStatus").GetString());
        }
    }
}
