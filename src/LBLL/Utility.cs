/*
 * Provides PostgreSQL queries through Npgsql, loaders for company, station and route data, the
 * offline waybill cache dsUser, copying of query results into dsTrans, and conversion of amounts
 * to Chinese capital numerals. Every query opens its own connection with the connection string
 * from Config.xml and passes its arguments as positional parameters. The route lookups swallow
 * errors and return null or 0, while the company and station loaders let exceptions reach the
 * caller.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using Npgsql;
using NORLERIO.IBLL;

namespace NORLERIO.LBLL
{
    public static class Utility
    {
        /// <summary>
        /// 离线缓存中还没有上传到服务器的运单：第一个表为运单，第二个表为运单明细（程序目录下的dsUser.xml）
        /// </summary>
        public static DataSet dsUser = CreatedsUser();
        /// <summary>
        /// 公司信息(tb_Company)，第4列为fCompanyID
        /// </summary>
        public static DataSet dsCompanyInfo = new DataSet();

        /// <summary>
        /// Indexed by digit value, so strDigits[3] is the capital form of 3.
        /// </summary>
        private const string strDigits = "零壹贰叁肆伍陆柒捌玖";
        /// <summary>
        /// Indexed by a digit's position within a four-digit section: ones, tens, hundreds and
        /// thousands.
        /// </summary>
        private static readonly string[] strUnits = { "", "拾", "佰", "仟" };
        /// <summary>
        /// The index equals how many times the integer is divided by ten, so Ge is 0 and Wan is 4.
        /// </summary>
        private static readonly string[] strPlaces = { "Ge", "Shi", "Bai", "Qian", "Wan" };

        private static DataSet CreatedsUser()
        {
            DataSet ds = new DataSet("dsUser");
            dsTrans.AddTable(ds, "tTrans", "fTransId fTransIdSplit fCompanyID fTransTab fInputDate fOptPerson fTransDate fSourcePlace fSendPerson fSendPhone fSendAddress fSendMobile fGetPerson fGetPhone fGetAddress fGetMobile fPayMode fReturn fServiceMode fRemark fPieceNumber fTotalTransPrice");
            dsTrans.AddTable(ds, "tTransDetail", "fTransId fTransIdSplit fGoodID fChiClass fGoodName fGoodPackage fGoodPiece fGoodWeight fGoodVolumn fFreightPrice fIsNeedInsurance fInsuranceValue fInsurancePrice fSayWorth fPackPrice fGetPrice fOtherPrice");
            return ds;
        }

        /// <summary>
        /// 程序目录下的文件路径
        /// </summary>
        public static string GetAppFilePath(string strFileName)
        {
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strFileName);
        }

        /// <summary>
        /// 在公司服务器上查询，参数依次为 @p0、@p1 ...
        /// </summary>
        public static DataTable Query(string strSql, params object[] values)
        {
            // Config.xml is reloaded for every query, and each call uses a fresh connection that
            // the adapter opens and closes around Fill.
            using (NpgsqlConnection conn = new NpgsqlConnection(new AppConfig("Config").GetConnectionString()))
            using (NpgsqlCommand cmd = new NpgsqlCommand(strSql, conn))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    // Parameter i is named "p" + i to match @p0, @p1 and so on in the SQL; .NET
                    // arrays are sent as PostgreSQL arrays.
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                }
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        private static DataSet ToDataSet(params DataTable[] tables)
        {
            DataSet ds = new DataSet();
            // Tables keep their argument order, so callers index the result by position.
            ds.Tables.AddRange(tables);
            return ds;
        }

        /// <summary>
        /// 公司信息
        /// </summary>
        public static DataSet GetCompanyInfo(int iCompanyID)
        {
            return ToDataSet(Query("select * from tb_Company where fCompanyID = @p0", iCompanyID));
        }

        /// <summary>
        /// 公司的所有网点
        /// </summary>
        public static DataSet GetComAllStation(int iCompanyID)
        {
            return ToDataSet(Query("select * from tb_Station where fCompanyID = @p0 order by fUID", iCompanyID));
        }

        /// <summary>
        /// 网点的自有(IsSelf)或外包线路：第一个表为线路，第二个表为线路的城市；服务器无法应答时为null
        /// </summary>
        private static DataSet GetRouteAndCityByStationID(int iStationID, bool IsSelf)
        {
            try
            {
                // Both queries use the same filter, so the second table holds the cities of
                // exactly the lines in the first.
                return ToDataSet(
                    Query("select * from tb_Line where fStationID = @p0 and fIsSelf = @p1 order by fLineID", iStationID, IsSelf),
                    Query("select c.* from tb_LineCity c join tb_Line l on l.fLineID = c.fLineID where l.fStationID = @p0 and l.fIsSelf = @p1 order by c.fID", iStationID, IsSelf));
            }
            catch (Exception)
            {
                // Any failure, including a connection error, yields null, so callers must check
                // for null before reading tables.
                return null;
            }
        }

        public static DataSet GetAllSelfRouteAndCityByStationID(int iStationID)
        {
            return GetRouteAndCityByStationID(iStationID, true);
        }

        public static DataSet GetAllDefinitRouteAndCityByStationID(int iStationID)
        {
            return GetRouteAndCityByStationID(iStationID, false);
        }

        /// <summary>
        /// 网点的线路上接收该城市货物的网点ID，自有线路优先；没有时为0
        /// </summary>
        public static int GetStationIDByDestPlace(int iStationID, string strDest)
        {
            try
            {
                // Sorting fIsSelf descending puts self-run lines first, and among equal lines the
                // lowest city fID wins. Both sides are trimmed, so surrounding spaces in the
                // destination do not affect the match.
                DataTable dt = Query("select c.fStationID from tb_LineCity c join tb_Line l on l.fLineID = c.fLineID where l.fStationID = @p0 and trim(c.fCityName) = trim(@p1) order by l.fIsSelf desc, c.fID limit 1", iStationID, strDest);
                // Both no matching row and a NULL station ID give 0, as does any exception below.
                return dt.Rows.Count > 0 && !(dt.Rows[0][0] is DBNull) ? Convert.ToInt32(dt.Rows[0][0]) : 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 将PrintMethods.GetTransReport返回的运单、运单明细、货物类型按列名复制到dsTrans
        /// </summary>
        public static dsTrans ArrayTodsTrans(DataTable[] tables)
        {
            dsTrans ds = new dsTrans();
            // Source tables map by position: 0 to tTrans, 1 to tTransDetail and 2 to tb_GoodsType.
            // Extra source tables are ignored, and missing ones leave their targets empty.
            DataTable[] targets = { ds.tTrans, ds.tTransDetail, ds.tb_GoodsType };
            for (int t = 0; t < targets.Length && t < tables.Length; t++)
            {
                foreach (DataRow drSource in tables[t].Rows)
                {
                    DataRow dr = targets[t].NewRow();
                    foreach (DataColumn column in tables[t].Columns)
                    {
                        // Source columns the target lacks are skipped, and target columns the
                        // source lacks stay DBNull.
                        if (targets[t].Columns.Contains(column.ColumnName))
                        {
                            dr[column.ColumnName] = drSource[column];
                        }
                    }
                    targets[t].Rows.Add(dr);
                }
            }
            return ds;
        }

        /// <summary>
        /// 金额的中文大写，如1200.00为壹仟贰佰元整，12.5为壹拾贰元伍角；不是金额时为""
        /// </summary>
        public static string ConvertToChineseNum(string strMoney)
        {
            decimal dclMoney;
            // The string is parsed with the current culture, so group separators are accepted, as
            // in "1,200.00" under an English culture.
            return decimal.TryParse(strMoney, NumberStyles.Number, CultureInfo.CurrentCulture, out dclMoney) ? ConvertToChineseNum(dclMoney) : "";
        }

        public static string ConvertToChineseNum(decimal dclMoney)
        {
            // The sign is written first, and the rest of the method works on the absolute value
            // rounded to cents.
            StringBuilder sb = new StringBuilder(dclMoney < 0 ? "负" : "");
            dclMoney = Math.Round(Math.Abs(dclMoney), 2);
            string strInteger = decimal.Truncate(dclMoney).ToString(CultureInfo.InvariantCulture);
            // Cents are the two decimals as an integer: 12.5 gives 50 and 3.05 gives 5.
            int iCents = (int)((dclMoney - decimal.Truncate(dclMoney)) * 100);
            bool IsZero = false;
            for (int i = 0; i < strInteger.Length; i++)
            {
                // iPos is the power of ten of the current digit, so the 1 in "1200" has iPos 3.
                int iPos = strInteger.Length - 1 - i;
                int iDigit = strInteger[i] - '0';
                if (iDigit == 0)
                {
                    // A zero sets a pending "零" only once something other than the sign has been
                    // written, and the next non-zero digit consumes it. For 10005 this gives 壹,
                    // then 万, three zeros, then 零伍, so the result is 壹万零伍元整.
                    IsZero = sb.Length > 0 && sb[sb.Length - 1] != '负';
                }
                else
                {
                    sb.Append(IsZero ? "零" : "").Append(strDigits[iDigit]).Append(strUnits[iPos % 4]);
                    IsZero = false;
                }
                // 每四位一节，节中有非零数字时加上万、亿
                if (iPos > 0 && iPos % 4 == 0 && strInteger.Substring(Math.Max(0, i - 3), Math.Min(4, i + 1)).Trim('0') != "")
                {
                    // The substring is the section of up to four digits ending at this digit. For
                    // 100000 at iPos 4 it is "10", which is non-zero, so 万 follows 壹拾. Positions
                    // that are multiples of 8 take 亿 instead of 万.
                    sb.Append(iPos % 8 == 0 ? "亿" : "万");
                }
            }
            // The integer part is followed by 元 unless it is zero and cents remain, so 0.05 reads
            // 伍分 and 0 reads 零元整.
            if (strInteger != "0" || iCents == 0)
            {
                sb.Append(strInteger == "0" ? "零元" : "元");
            }
            if (iCents == 0)
            {
                return sb.Append("整").ToString();
            }
            // Tens of cents give 角. When there is no 角 and the integer part is non-zero, 零 bridges
            // to 分, as in 3.05 giving 叁元零伍分.
            if (iCents >= 10)
            {
                sb.Append(strDigits[iCents / 10]).Append("角");
            }
            else if (strInteger != "0")
            {
                sb.Append("零");
            }
            // A whole number of 角, such as 12.5, ends without 分 and without 整.
            if (iCents % 10 > 0)
            {
                sb.Append(strDigits[iCents % 10]).Append("分");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 金额整数部分某一位(Wan、Qian、Bai、Shi、Ge)的大写数字，用于套打的格子，如1200的Qian为壹；金额为空时为""
        /// </summary>
        public static string ConvertToChineseNum(string strMoney, string strPlace)
        {
            decimal dclMoney;
            if (!decimal.TryParse(strMoney, NumberStyles.Number, CultureInfo.CurrentCulture, out dclMoney))
            {
                // Unparsable input, including an empty string, gives "".
                return "";
            }
            // Only the integer part counts; the sign and the cents are dropped.
            decimal dclInteger = decimal.Truncate(Math.Abs(dclMoney));
            // An unknown place name gives index -1, so no division happens and the ones digit is
            // returned.
            for (int i = 0; i < Array.IndexOf(strPlaces, strPlace); i++)
            {
                dclInteger = decimal.Truncate(dclInteger / 10);
            }
            // Example: 1200 with Qian is divided three times (120, 12, 1) and gives 壹, while 1200
            // with Wan gives 零. For 100000 or more only the last digit of the quotient is kept, so
            // 123456 with Wan gives 贰.
            return strDigits[(int)(dclInteger % 10)].ToString();
        }
    }
}
