/*
 * Checks the program's sign-in and its argument handling. TestEnv.SignIn writes Config.xml and
 * calls Program.SignIn, which fills the static UserInfo and Utility values, and Program.Start
 * gives null for argument lists it cannot use.
 */
using System.Linq;
using NORLERIO.LBLL;
using Xunit;

namespace NORLERIO.Tests
{
    public class StartTests
    {
        [Fact]
        public void SignInFromReachableServerFillsUserAndTables()
        {
            TestEnv.SignIn();

            // The user name and business spot come from Config.xml, while the agreement, creator
            // and print flag come from the company's tb_Company row.
            Assert.True(UserInfo.bIsOnNet);
            Assert.Equal(100746, UserInfo.iCompanyID);
            Assert.Equal("tester", UserInfo.strUinName);
            Assert.Equal("白云营业部", UserInfo.strBusinessSpot);
            Assert.Equal("jwl", UserInfo.CreatEEID);
            Assert.Equal("协议A", UserInfo.strTransitAgreement);
            Assert.False(UserInfo.IsTransPrintShowCount);
            Assert.Equal(100746, Utility.dsCompanyInfo.Tables[0].Rows[0][3]);
            // The stations come back in the order they were inserted.
            Assert.Equal(new[] { "广州", "上海", "南京" }, UserInfo.dsComAllStation.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => (string)r["fName"]));
        }

        [Fact]
        public void SignInWithUnreachableServerIsOfflineWithEmptyTables()
        {
            // The offline connection string points at port 1, so the connection fails, the tables
            // are left with no rows, and the company id still comes from Config.xml.
            TestEnv.SignIn(online: false);

            Assert.False(UserInfo.bIsOnNet);
            Assert.Equal(100746, UserInfo.iCompanyID);
            Assert.Equal(0, Utility.dsCompanyInfo.Tables[0].Rows.Count);
            Assert.Equal(0, UserInfo.dsComAllStation.Tables[0].Rows.Count);
        }

        [Fact]
        public void WrongArgumentsGiveNoWindow()
        {
            TestEnv.SignIn();

            // Each of these lists, from no arguments at all to one argument too many, starts no
            // window.
            Assert.Null(Program.Start(new string[0]));
            Assert.Null(Program.Start(new[] { "trans", "YD001" }));
            Assert.Null(Program.Start(new[] { "trans", "YD001", "pdf" }));
            Assert.Null(Program.Start(new[] { "trans", "YD001", "all", "x", "上海" }));
            Assert.Null(Program.Start(new[] { "allot", "DB001", "Other" }));
            Assert.Null(Program.Start(new[] { "allot", "DB001", "SelfAllot", "print", "2", "上海", "more" }));
        }
    }
}
