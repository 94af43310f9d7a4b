/*
 * Holds two static form references shared application-wide; both stay null until assigned.
 */
using System.Windows.Forms;
namespace NORLERIO
{
    public class ClsPrintForm
    {
        public static frmTransReport StaticfrmTransReport;
        public static frmAllotReport StaticfrmAllotReport;

    }
}
