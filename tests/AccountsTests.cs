/*
 * Checks the account endpoints against four fixed accounts of one member: a live savings deposit,
 * a live recurring deposit, a fixed deposit stored as not live, and a live loan. xUnit builds a
 * new instance for each test, so the constructor rewrites these rows before every test, while the
 * tests that read transactions or ledger rows clear and insert their own. A JSON null reply is
 * what the tests expect for a wrong owner, a wrong type or a bad date.
 */
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Backend.Tests
{
    public class AccountsTests
    {
        public AccountsTests()
        {
            Backend.Member("5301", "Sita Desai", "9800005301");
            Backend.Sql("DELETE FROM accounts WHERE CustNo = '5301'");
            Backend.Sql("INSERT INTO accounts (AccType, Accno, CustNo, kind, date1, amt, intrate, AccPeriod, AccPScale, date2, MaturityAmt, live) VALUES "
                + "('SB', '5311', '5301', 'deposit', '2020-01-01', 0, 4, NULL, NULL, NULL, NULL, 1), "
                + "('RD', '5321', '5301', 'RD', '2024-01-05', 1000, 7.5, 24, 'M', '2026-01-05', 25900, 1), "
                + "('FD', '5331', '5301', 'FD', '2023-03-01', 50000, 8, 12, 'M', '2024-03-01', 54000, 0), "
                + "('LN', '5341', '5301', 'loan', '2025-06-01', 30000, 11, 24, 'M', '2027-06-01', NULL, 1)");
        }

        /// <summary>
        /// GetString throws on a JSON number, so this also checks that the service sends the field
        /// as text.
        /// </summary>
        static string[] Field(JsonElement list, string name)
        {
            return list.EnumerateArray().Select(a => a.GetProperty(name).GetString()).ToArray();
        }

        [Fact]
        public void AccountListsFilterLiveAndDepositAccounts()
        {
            // The full list keeps the fixed deposit and comes back in AccType order, which here
            // also sets the Accno order.
            Assert.Equal(new[] { "5331", "5341", "5321", "5311" }, Field(Backend.Get("GetPersonsAccJsons/5301"), "Accno"));
            Assert.Equal(new[] { "FD", "LN", "RD", "SB" }, Field(Backend.Get("GetPersonsAccJsons/5301"), "AccType"));
            // memaccountnos drops only the row inserted with live = 0, and the mdep list keeps
            // only the row of kind deposit.
            Assert.Equal(new[] { "5341", "5321", "5311" }, Field(Backend.Get("memaccountnos/5301"), "Accno"));
            Assert.Equal(new[] { "5311" }, Field(Backend.Get("GetPersonsAccJsonsmdep/5301"), "Accno"));
        }

        [Fact]
        public void RdFdAndLoanListsHaveDatesAndAmounts()
        {
            var rd = Assert.Single(Backend.Get("GetPersonsAccJsonsmrd/5301").EnumerateArray());
            Assert.Equal(new[] { "5321", "2024-01-05", "2026-01-05", "RD" }, new[] { "Accno", "date1", "date2", "AccType" }.Select(f => rd.GetProperty(f).GetString()));
            Assert.Equal(1000, rd.GetProperty("amt").GetDouble());
            Assert.Equal(new[] { "5331" }, Field(Backend.Get("GetPersonsAccJsonsmfd/5301"), "Accno"));
            var loan = Assert.Single(Backend.Get("GetPersonsAccJsonsmloan/5301").EnumerateArray());
            Assert.Equal(30000, loan.GetProperty("amt").GetDouble());
            Assert.Equal("2027-06-01", loan.GetProperty("date2").GetString());
        }

        [Fact]
        public void AccountDetailsOnlyForTheMembersAccount()
        {
            var rd = Backend.Get("GetAccdetails/5301/5321/RD");
            Assert.Equal(7.5, rd.GetProperty("intrate").GetDouble());
            Assert.Equal(new[] { "24", "M", "25900", "2026-01-05", "RD" }, new[] { "AccPeriod", "AccPScale", "MaturityAmt", "date2", "AccType" }.Select(f => rd.GetProperty(f).GetString()));
            // 5331 belongs to this member but is an FD, so asking for it as RD gives null, and
            // 5302 owns none of these accounts.
            Assert.Equal(JsonValueKind.Null, Backend.Get("GetAccdetails/5301/5331/RD").ValueKind);
            Assert.Equal(JsonValueKind.Null, Backend.Get("GetAccdetails/5302/5321/RD").ValueKind);
        }

        [Fact]
        public void TransactionsAndStatementRunTheBalanceFromTheFirst()
        {
            Backend.Sql("DELETE FROM transactions WHERE Accno = '5311'");
            // Rows are inserted out of date order, so the expected order comes from sorting, and
            // the balance runs 500, then 500 - 200 = 300, then 300 + 300 = 600.
            Backend.Sql("INSERT INTO transactions (AccType, Accno, Date1, Cr1, Dr1, Part) VALUES ('SB', '5311', '2026-03-10', 300, 0, 'cash'), "
                + "('SB', '5311', '2026-01-10', 500, 0, 'cash'), ('SB', '5311', '2026-02-10', 0, 200, 'withdrawal')");

            var all = Backend.Get("GetAccTranJsons/5301/5311/SB");
            Assert.Equal(new[] { "2026-01-10", "2026-02-10", "2026-03-10" }, Field(all, "Date1"));
            Assert.Equal(new[] { 500.0, 300, 600 }, all.EnumerateArray().Select(t => t.GetProperty("Bal1").GetDouble()));

            var statement = Backend.Get("GetAccStatement/5301/5311/SB/2026-02-10/2026-03-10");
            // The statement returns only the last two rows but keeps their serial numbers and
            // balances from the whole history, so its first balance of 300 counts the earlier
            // credit of 500.
            Assert.Equal(new[] { 2, 3 }, statement.EnumerateArray().Select(t => t.GetProperty("Srno").GetInt32()));
            Assert.Equal(new[] { 300.0, 600 }, statement.EnumerateArray().Select(t => t.GetProperty("Bal1").GetDouble()));
            Assert.Equal(JsonValueKind.Null, Backend.Get("GetAccStatement/5301/5311/SB/notadate/2026-03-10").ValueKind);
        }

        [Fact]
        public void LedgerTotalIsTheSumOfTheHeads()
        {
            Backend.Sql("DELETE FROM ledger WHERE CustNo = '5301'");
            Backend.Sql("INSERT INTO ledger (CustNo, date1, vargani, share, slp, sli, rd, skm) VALUES ('5301', '2026-02-01', 100, 0, 0, 0, 1000, 0), ('5301', '2026-01-01', 100, 200, 1500, 120.5, 1000, 50)");

            var ledger = Backend.Get("GetAccTotalLedger/5301").EnumerateArray().ToList();
            Assert.Equal(new[] { "2026-01-01", "2026-02-01" }, ledger.Select(l => l.GetProperty("date1").GetString()));
            Assert.Equal(new long[] { 1, 2 }, ledger.Select(l => l.GetProperty("srno").GetInt64()));
            // Each total adds the six heads of its row: 100 + 200 + 1500 + 120.5 + 1000 + 50 =
            // 2970.5 and 100 + 1000 = 1100, listed by date with srno counting from 1.
            Assert.Equal(new[] { 2970.5, 1100 }, ledger.Select(l => l.GetProperty("total").GetDouble()));
            Assert.Equal(1500, ledger[0].GetProperty("slp").GetDouble());
        }
    }
}
