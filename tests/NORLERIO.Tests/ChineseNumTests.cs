/*
 * Checks Utility.ConvertToChineseNum, which writes an amount in capital numerals from either a
 * string or a decimal, and which, given a place name, gives the single digit standing at that
 * place.
 */
using System.Linq;
using NORLERIO.LBLL;
using Xunit;

namespace NORLERIO.Tests
{
    public class ChineseNumTests
    {
        [Fact]
        public void AmountsInCapitalNumerals()
        {
            Assert.Equal("壹仟贰佰元整", Utility.ConvertToChineseNum("1200.00"));
            Assert.Equal("壹仟零伍元整", Utility.ConvertToChineseNum(1005m));
            Assert.Equal("壹拾万零壹拾元整", Utility.ConvertToChineseNum(100010m));
            Assert.Equal("壹亿零壹元整", Utility.ConvertToChineseNum(100000001m));
            Assert.Equal("壹拾贰元伍角", Utility.ConvertToChineseNum(12.5m));
            Assert.Equal("壹拾贰元零伍分", Utility.ConvertToChineseNum(12.05m));
            Assert.Equal("伍分", Utility.ConvertToChineseNum(0.05m));
            Assert.Equal("零元整", Utility.ConvertToChineseNum(0m));
            Assert.Equal("负伍拾元整", Utility.ConvertToChineseNum(-50m));
            Assert.Equal("", Utility.ConvertToChineseNum(""));
        }

        [Fact]
        public void DigitAtEachPlaceForPrePrintedBoxes()
        {
            // 1200 has no ten-thousands digit, so Wan gives the zero numeral, while Qian and Bai
            // give its 1 and 2; an empty amount gives "" in both forms.
            Assert.Equal(new[] { "零", "壹", "贰", "零", "零" }, new[] { "Wan", "Qian", "Bai", "Shi", "Ge" }.Select(p => Utility.ConvertToChineseNum("1200", p)));
            Assert.Equal("叁", Utility.ConvertToChineseNum("34567.8", "Wan"));
            Assert.Equal("", Utility.ConvertToChineseNum("", "Qian"));
        }
    }
}
