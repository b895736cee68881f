/*
 * Checks the member endpoints: one member's profile, the list of all members, guarantor links seen
 * from the borrower's side and from the guarantor's side, and the document and image lists. The
 * constructor runs before each test. It recreates three members and gives the second one a
 * different retirement date, so that guarantor rows can be told apart by it, and it replaces the
 * first member's guarantor rows with G1 and G2 on one loan account.
 */
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Backend.Tests
{
    public class MembersTests
    {
        public MembersTests()
        {
            Backend.Member("5101", "Asha Patil", "9800005101");
            Backend.Member("5102", "Ravi Kale", "9800005102");
            Backend.Sql("UPDATE members SET retdate = '2038-01-31' WHERE Acc_no = '5102'");
            Backend.Sql("DELETE FROM guarantors WHERE CustNo IN ('5101', '5102')");
            Backend.Sql("INSERT INTO guarantors VALUES ('5101', '5102', 'G1', 'STL', '701'), ('5101', '5103', 'G2', 'STL', '701')");
            Backend.Member("5103", "Kiran Rao", "9800005103");
        }

        [Fact]
        public void MemberProfileHasEachFieldFromItsColumn()
        {
            // Sets every optional column so that each field in the profile below can be checked
            // against its own value.
            Backend.Sql("UPDATE members SET mailid = 'asha@example.org', nominee = 'Sunil', bankname = 'State Bank', bankbname = 'Pune', bankaccno = '1234', bankifsc = 'SBIN0001', "
                + "CAdd = 'Kothrud', BasicSalary = 25000, TicketNo = 'T7', designation = 'Clerk', Department = 'Stores' WHERE Acc_no = '5101'");

            var member = Backend.Get("memberdata/5101");

            string[] fields = { "CustNo", "membername", "phonenumber", "dob1", "retdate", "mailid", "nominee", "bankname", "bankbname", "bankaccno", "bankifsc", "CAdd", "BasicSalary", "TicketNo", "designation", "Department" };
            string[] values = { "5101", "Asha Patil", "9800005101", "1980-05-02", "2040-05-31", "asha@example.org", "Sunil", "State Bank", "Pune", "1234", "SBIN0001", "Kothrud", "25000", "T7", "Clerk", "Stores" };
            // Every field comes back as a JSON string, BasicSalary included, since GetString would
            // throw on a number.
            Assert.Equal(values, fields.Select(f => member.GetProperty(f).GetString()));
            Assert.Equal(JsonValueKind.Null, Backend.Get("memberdata/5999").ValueKind);
        }

        [Fact]
        public void AllMembersListsEachMember()
        {
            var members = Backend.Get("GetPersonsDataJsons").EnumerateArray().ToList();

            var asha = members.Single(m => m.GetProperty("CustNo").GetString() == "5101");
            Assert.Equal("Asha Patil", asha.GetProperty("membername").GetString());
            Assert.Equal("9800005101", asha.GetProperty("phonenumber").GetString());
            Assert.Equal("2040-05-31", asha.GetProperty("retdate").GetString());
            Assert.Contains(members, m => m.GetProperty("CustNo").GetString() == "5102");
        }

        [Fact]
        public void GuarantorsAreListedFromBothSides()
        {
            var guarantors = Backend.Get("getpersonsuritydatajsons/5101").EnumerateArray().ToList();
            // Guarantors of member 5101's loans come back in gaccno order, each with the
            // guarantor's own name and retirement date, which is why 5102 shows its changed date.
            Assert.Equal(new[] { "5102", "5103" }, guarantors.Select(g => g.GetProperty("gaccno").GetString()));
            Assert.Equal("Ravi Kale", guarantors[0].GetProperty("sname").GetString());
            Assert.Equal("2038-01-31", guarantors[0].GetProperty("retdate").GetString());
            Assert.Equal("G1", guarantors[0].GetProperty("stype").GetString());
            Assert.Equal("701", guarantors[0].GetProperty("accno").GetString());
            // The constructor leaves no guarantor rows with 5102 as borrower, so this list is
            // empty.
            Assert.Empty(Backend.Get("getpersonsuritydatajsons/5102").EnumerateArray());

            // Seen from the guarantor's side, sname and retdate belong to the borrower, not the
            // guarantor.
            var loans = Backend.Get("getpersonnomineedatajsons/5102").EnumerateArray().ToList();
            Assert.Single(loans);
            Assert.Equal("5101", loans[0].GetProperty("CustNo").GetString());
            Assert.Equal("Asha Patil", loans[0].GetProperty("sname").GetString());
            Assert.Equal("2040-05-31", loans[0].GetProperty("retdate").GetString());
        }

        [Fact]
        public void DocumentsAndImagesAreListed()
        {
            // All documents are deleted first because the list is not per member; title comes back
            // under Accno and link under AccType.
            Backend.Sql("DELETE FROM documents; INSERT INTO documents (title, link) VALUES ('Bye-laws', 'http://localhost/docs/bylaws.pdf'), ('Loan rules', 'http://localhost/docs/loans.pdf')");
            Backend.Sql("DELETE FROM images WHERE CustNo = '5101'; INSERT INTO images (CustNo, url) VALUES ('5101', 'http://localhost/img/5101.jpg')");

            var documents = Backend.Get("GetDocumentList").EnumerateArray().ToList();
            Assert.Equal(new[] { "Bye-laws", "Loan rules" }, documents.Select(d => d.GetProperty("Accno").GetString()));
            Assert.Equal("http://localhost/docs/loans.pdf", documents[1].GetProperty("AccType").GetString());

            var image = Assert.Single(Backend.Get("GetImageUrls/5101").EnumerateArray());
            // The test does not insert an id, so only its being positive is checked.
            Assert.True(image.GetProperty("id").GetInt32() > 0);
            Assert.Equal("http://localhost/img/5101.jpg", image.GetProperty("url").GetString());
        }
    }
}
