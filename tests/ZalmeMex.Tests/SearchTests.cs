using System;
using System.IO;
using System.Windows.Forms;
using DHPeopleCounting;
using Xunit;
using RecvPeopleListMsg = DHPeopleCounting.DeviceMessageXML.GetPeopleCountRecvMsg.RecvPeopleListMsg;

namespace ZalmeMex.Tests
{
    /// <summary>
    /// A search from the side panel, answered by the camera stand-in, shown by the display
    /// </summary>
    public class SearchTests
    {
        /// <summary>
        /// Combo-box indexes passed to Host.Search: an item of the rule box, an item of the report
        /// box, and the entered and exited items of the statistics box.
        /// </summary>
        private const int _iRegion = 1;
        private const int _iMonth = 1;
        private const int _iEntered = 0;
        private const int _iExited = 1;

        /// <summary>
        /// Records are offsets from midnight three days ago
        /// </summary>
        private static readonly DateTime _day = DateTime.Today.AddDays(-3);

        /// <summary>
        /// Builds an expected table row: the time cell first, then one cell per camera in column
        /// order.
        /// </summary>
        private static string[] Row(string szTime, params string[] cells)
        {
            string[] row = new string[cells.Length + 1];
            row[0] = szTime;
            cells.CopyTo(row, 1);
            return row;
        }

        /// <summary>
        /// Label for hour iHour after _day's midnight, in the display's MM/dd HH:mm form; for
        /// example Hour(25) is the next day at 01:00.
        /// </summary>
        private static string Hour(int iHour)
        {
            return _day.AddHours(iHour).ToString("MM/dd HH:mm");
        }

        [Fact]
        public void DayReportShowsEachHoursInCountsPerCameraAndOutCountsForExited()
        {
            using (Host host = new Host("<Group Name='Lobby'><Camera Name='North' Channel='1'>"
                + "<Record Time='09:10:00' In='4' Out='1' Stay='9'/><Record Time='09:50:00' In='2' Out='3' Stay='9'/><Record Time='10:30:00' In='7' Out='5' Stay='9'/></Camera>"
                + "<Camera Name='South' Channel='2'><Record Time='10:05:00' In='6' Out='2' Stay='9'/><Record Time='11:20:00' In='1' Out='9' Stay='9'/></Camera></Group>", _day))
            {
                host.SelectCameras("North", "South");
                // North's 09:10 in 4 and 09:50 in 2 make 6 for hour 9, and its 10:30 in 7 fills
                // hour 10. South has in 6 at 10:05 and in 1 at 11:20. The end hour 11 gets its own
                // row, so the table has three rows, with 0 where a camera has no record.
                host.Search(_day.AddHours(9), _day.AddHours(11));
                string[][] entered = new[] { Row("Time", "North", "South"), Row(Hour(9), "6", "0"), Row(Hour(10), "7", "6"), Row(Hour(11), "0", "1") };
                Assert.Equal(entered, host.Table("HistoryListView"));

                // Exited reads the Out counts: North 1 + 3 = 4 at hour 9 and 5 at hour 10; South 2
                // at hour 10 and 9 at hour 11. The rule and report boxes keep their earlier
                // values.
                host.Search(_day.AddHours(9), _day.AddHours(11), iStatistics: _iExited);
                Assert.Equal(new[] { Row("Time", "North", "South"), Row(Hour(9), "4", "0"), Row(Hour(10), "5", "2"), Row(Hour(11), "0", "9") }, host.Table("HistoryListView"));

                // A range that ends part way into an hour still has that hour's row
                host.Search(_day.AddHours(9).AddMinutes(40), _day.AddHours(11).AddMinutes(10), iStatistics: _iEntered);
                Assert.Equal(entered, host.Table("HistoryListView"));

                // Over a day a daily report has no rows: the cameras' hours are passed over
                host.Search(_day.AddHours(9), _day.AddHours(35));
                Assert.Equal(new[] { Row("Time", "North", "South") }, host.Table("HistoryListView"));
            }
        }

        [Fact]
        public void MonthReportHasOneRowPerWholeDayOfTheRangeWithThatDaysCounts()
        {
            using (Host host = new Host("<Group Name='Lobby'><Camera Name='North' Channel='1'><Record Time='08:00:00' In='2' Out='1' Stay='9'/>"
                + "<Record Time='1.12:00:00' In='5' Out='1' Stay='9'/><Record Time='1.23:00:00' In='1' Out='1' Stay='9'/><Record Time='2.08:00:00' In='9' Out='1' Stay='9'/></Camera></Group>", _day))
            {
                host.SelectCameras("North");
                // The range runs from day 0 at 10:00 to day 2 at 09:00 on the month report. Day 0
                // shows 2 from its 08:00 record, even though that record is before the start. Day
                // 1 sums 5 and 1 into 6. Day 2 gets no row, so its 9 entered never appear.
                host.Search(_day.AddHours(10), _day.AddDays(2).AddHours(9), iReport: _iMonth);
                Assert.Equal(new[] { Row("Time", "North"), Row(_day.ToString("MM/dd"), "2"), Row(_day.AddDays(1).ToString("MM/dd"), "6") }, host.Table("HistoryListView"));
            }
        }

        [Fact]
        public void RegionCountingShowsThePeopleWhoStayedAtLeastTheResidenceTime()
        {
            using (Host host = new Host("<Group Name='Lobby'><Camera Name='North' Channel='1'><Record Time='09:10:00' In='4' Out='0' Stay='45'/>"
                + "<Record Time='09:40:00' In='3' Out='0' Stay='10'/><Record Time='10:20:00' In='5' Out='0' Stay='30'/></Camera></Group>", _day))
            {
                host.SelectCameras("North");
                // The residence time is set by text, not by index.
                Host.Get<System.Windows.Forms.ComboBox>(host.SidePanel, "residenceTimeCbx").Text = "30S";
                // Only records that stayed at least 30 seconds count: 4 at 09:10 (45 s) and 5 at
                // 10:20 (exactly 30 s). The 3 at 09:40 stayed only 10 s and drop out.
                host.Search(_day.AddHours(9), _day.AddHours(10), iStatistics: _iExited, iRule: _iRegion);
                Assert.Equal(new[] { Row("Time", "North"), Row(Hour(9), "4"), Row(Hour(10), "5") }, host.Table("HistoryListView"));
            }
        }

        [Fact]
        public void ResultsSpreadOverSeveralPagesArriveWhole()
        {
            using (Host host = new Host("<Group Name='Lobby'><Camera Name='North' Channel='1'><Record Time='09:10:00' In='4' Out='1' Stay='9'/>"
                + "<Record Time='15:10:00' In='6' Out='1' Stay='9'/><Record Time='21:10:00' In='8' Out='1' Stay='9'/></Camera></Group>", _day))
            {
                host.SelectCameras("North");
                host.Search(_day.AddHours(9), _day.AddHours(21));
                string[][] table = host.Table("HistoryListView");
                // Hours 9 to 21 make 13 rows plus the header. Index 7 is hour 15 and index 13 is
                // hour 21, with zeros in the hours between.
                Assert.Equal(14, table.Length);
                Assert.Equal(Row(Hour(9), "4"), table[1]);
                Assert.Equal(Row(Hour(15), "6"), table[7]);
                Assert.Equal(Row(Hour(21), "8"), table[13]);

                // A last page with no points still ends the camera's search
                host.HoldCommands();
                host.Search(_day.AddHours(9), _day.AddHours(10));
                string szEmptyLastPage = DeviceMessageXML.SerializeXml(new RecvPeopleListMsg.Envelope { Body = new RecvPeopleListMsg.EnvelopeBody { GetPeopleCountResultResponse = new RecvPeopleListMsg.GetPeopleCountResultResponse { RuleType = DeviceMessageXML.PeopleCountMetadata.RuleTypeLine, State = "End" } } });
                host.AnswerCommands(command => command.Parameter.Contains("GetPeopleCountResult") ? szEmptyLastPage : null);
                // The search still finishes, giving a row of zeros for each hour in the range.
                Assert.Equal(new[] { Row("Time", "North"), Row(Hour(9), "0"), Row(Hour(10), "0") }, host.Table("HistoryListView"));
            }
        }

        [Fact]
        public void CamerasAnsweringInTurnKeepTheirOwnPagesAndTheReportGoesOutOnce()
        {
            using (Host host = new Host("<Group Name='Lobby'><Camera Name='North' Channel='1'><Record Time='09:10:00' In='4' Out='1' Stay='9'/><Record Time='21:10:00' In='8' Out='1' Stay='9'/></Camera>"
                + "<Camera Name='South' Channel='2'><Record Time='15:10:00' In='6' Out='1' Stay='9'/><Record Time='20:10:00' In='3' Out='1' Stay='9'/></Camera></Group>", _day))
            {
                host.SelectCameras("North", "South");
                host.HoldCommands();
                host.Search(_day.AddHours(9), _day.AddHours(21));
                // Both cameras' commands wait, then are answered in the order sent, followed by
                // the commands those answers lead to, so the two cameras' pages arrive
                // interleaved.
                host.AnswerCommands();
                string[][] table = host.Table("HistoryListView");
                Assert.Equal(14, table.Length);
                // Each camera's counts land in its own column: North's 4 at hour 9 and 8 at hour
                // 21, South's 6 at hour 15 and 3 at hour 20 (index 12).
                Assert.Equal(Row(Hour(9), "4", "0"), table[1]);
                Assert.Equal(Row(Hour(15), "0", "6"), table[7]);
                Assert.Equal(Row(Hour(20), "0", "3"), table[12]);
                Assert.Equal(Row(Hour(21), "8", "0"), table[13]);
                // HoldCommands cleared Reports, so exactly one report went out for both cameras.
                Assert.Single(host.Reports);
            }
        }

        [Fact]
        public void RepliesToAnEarlierSearchDoNotReachTheNextOne()
        {
            using (Host host = new Host("<Group Name='Lobby'><Camera Name='North' Channel='1'><Record Time='09:10:00' In='4' Out='0' Stay='45'/>"
                + "<Record Time='10:20:00' In='5' Out='0' Stay='10'/></Camera></Group>", _day))
            {
                host.SelectCameras("North");
                host.HoldCommands();
                host.Search(_day.AddHours(9), _day.AddHours(10));
                Host.Get<ComboBox>(host.SidePanel, "residenceTimeCbx").Text = "30S";
                // The first search, with the default rule, is still waiting when the region search
                // with 30 s is sent.
                host.Search(_day.AddHours(9), _day.AddHours(10), iRule: _iRegion);
                host.AnswerCommands();
                // One report, one camera, two buckets. Hour 9 has 4 (stay 45 s) and hour 10 has 0
                // (stay 10 s), which is the region result; nothing from the first search arrives.
                Assert.Equal(new[] { new[] { new[] { 4, 0 } } }, host.Reports);
            }
        }

        [Fact]
        public void CameraWithoutChannelIsSentNoRequestAndGivesNoTable()
        {
            using (Host host = new Host("<Group Name='Lobby'><Camera Name='Nowhere'><Record Time='09:10:00' In='4' Out='1' Stay='9'/></Camera></Group>", _day))
            {
                StringWriter log = new StringWriter();
                TextWriter error = Console.Error;
                // Console.Error is captured so the camera's name can be looked for in it. It is
                // put back in finally so that a failing call leaves later output alone.
                Console.SetError(log);
                try
                {
                    host.HoldCommands();
                    host.SelectCameras("Nowhere");
                    host.Search(_day.AddHours(9), _day.AddHours(10));
                }
                finally
                {
                    Console.SetError(error);
                }
                // No command was sent for the camera without a Channel, and the display shows a
                // single empty header row.
                Assert.Equal(0, host.AnswerCommands());
                Assert.Contains("Nowhere", log.ToString());
                Assert.Equal(new[] { new string[0] }, host.Table("HistoryListView"));
            }
        }

        [Fact]
        public void CameraWithoutChannelLastLeavesTheOthersOneReportWithoutItsColumn()
        {
            using (Host host = new Host("<Group Name='Lobby'><Camera Name='North' Channel='1'><Record Time='09:10:00' In='4' Out='1' Stay='9'/></Camera>"
                + "<Camera Name='South' Channel='2'><Record Time='10:05:00' In='6' Out='2' Stay='9'/></Camera>"
                + "<Camera Name='Nowhere'><Record Time='09:20:00' In='3' Out='1' Stay='9'/></Camera></Group>", _day))
            {
                // Nowhere has no column: North shows 4 at hour 9 and South shows 6 at hour 10.
                string[][] table = new[] { Row("Time", "North", "South"), Row(Hour(9), "4", "0"), Row(Hour(10), "0", "6") };
                host.SelectCameras("North", "South", "Nowhere");
                // Cleared so that Reports covers only the next search.
                host.Reports.Clear();
                host.Search(_day.AddHours(9), _day.AddHours(10));
                Assert.Equal(table, host.Table("HistoryListView"));
                Assert.Single(host.Reports);

                // The same when the replies come only after every request is sent
                host.HoldCommands();
                host.Search(_day.AddHours(9), _day.AddHours(10));
                host.AnswerCommands();
                Assert.Equal(table, host.Table("HistoryListView"));
                // Still one report, although Nowhere, last of the three cameras, has no request to
                // wait for.
                Assert.Single(host.Reports);
            }
        }
    }
}
