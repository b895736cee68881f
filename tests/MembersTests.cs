using System.Linq;
using Xunit;

namespace Backend.Tests
{
    public class MembersTests
    {
        [Fact]
        public void AllMembersListsEachMember()
        {
            Backend.Member("5101", "Asha Patil", "9800005101");
            Backend.Member("5102", "Ravi Kale", "9800005102");

            var members = Backend.Get("GetPersonsDataJsons").EnumerateArray().ToList();

            var asha = members.Single(m => m.GetProperty("CustNo").GetString() == "5101");
            Assert.Equal("Asha Patil", asha.GetProperty("membername").GetString());
            Assert.Equal("9800005101", asha.GetProperty("phonenumber").GetString());
            Assert.Equal("2040-05-31", asha.GetProperty("retdate").GetString());
            Assert.Contains(members, m => m.GetProperty("CustNo").GetString() == "5102");
        }
    }
}
