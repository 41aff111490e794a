using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DHPeopleCounting
{
    public class PluginIntenalData
    {
        public PluginIntenalData()
        {

        }

        public class PeopleCountData
        {
            /// <summary>
            /// Values are set only through the constructor; the list field stays public and can be
            /// changed.
            /// </summary>
            public int _residenceTime { get; private set; }//residence time
            public string _axisXTitle { get; private set; }//X-axis title
            /// <summary>
            /// People count data,outer layer represents number of cameras, inner layer represents statistical dimension(ex.:total in, total out, etc.)
            /// </summary>
            public List<ObservableCollection<KeyValuePair<string, int>>> _peopleAllList;
            public PeopleCountData(int residenceTime, string axisXTitle, List<ObservableCollection<KeyValuePair<string, int>>> peopleAllList)
            {
                _residenceTime = residenceTime;
                _axisXTitle = axisXTitle;
                _peopleAllList = peopleAllList;
            }
        }

        internal static string SearchPeopleCountData = "DHPeopleCountingDefinition.SearchPeopleCountData";
    }

    /// <summary>
    /// To maintain the session service workflow, it uses a singleton way to record historical search parameters and results
    /// </summary>
    public class PeopleCountingHistoricalData
    {
        public static DateTime startDateTime;//start date
        public static DateTime endDateTime;//end date
        public static VideoOS.Platform.Item selectedItem;//checked equipment
        /// <summary>
        /// Only 0 and 1 have a defined meaning here; this class checks no other value.
        /// </summary>
        public static int ruleType;//people counting type,0- daily traffic count,1- count by specific time period
        public static int reportType;//report statistical metrics
        public static int residenceTime;//residence time
        public static PluginIntenalData.PeopleCountData chartData;//people count data
    }

}
