using ZalmeMex.Conditions;
using System.Collections.Generic;

namespace DHPeopleCounting
{
    /// <summary>
    /// class of select camera and search conditions
    /// </summary>
    public class PeopleCountingDataAndParams
    {
        /// <summary>
        /// search conditions
        /// </summary>
        public SCWorkSpaceSidePanelUserControl.ConditionsParam conditionParams { get; set; }

        /// <summary>
        /// select camera
        /// </summary>
        public List<SCWorkSpaceSidePanelUserControl.DataMap> peopleCountingData { get; set; }
    }
}
