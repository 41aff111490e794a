/*
 * Raises a tab event when a workspace toolbar button is activated. SetTitle has to run before
 * Init, because Init copies the stored title into the base Title. Activate then compares that
 * title with the two tab names and raises TabClickNotify with Realtime or History.
 */
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace ZalmeMex.Tab
{
    public class SetViewItemBackgroundColorWorkSpaceToolbarPluginInstance : WorkSpaceToolbarPluginInstance
    {
        private string _title;
        private Item _window;

        public enum CurrentTab : byte
        {
            Realtime,
            History
        }
        
        public delegate void TabChangedAlarmEvent(CurrentTab enumCurTab);

        public event TabChangedAlarmEvent TabClickNotify;
        
        private void OnAlarm(CurrentTab enumCurTab)
        {
            // Checking for subscribers first avoids a NullReferenceException when nobody listens.
            if (TabClickNotify != null)
            {
                TabClickNotify(enumCurTab);
            }
        }


        public override void Init(Item window)
        {
            _window = window;
            
            Title = _title;
        }

        public override void Activate()
        {
            // A title that matches neither name raises no event.
            if (_title == ZalmeMexDefinition.g_szRealtimeTabName)
            {
                OnAlarm(CurrentTab.Realtime);
            }
            else if (_title == ZalmeMexDefinition.g_szHistoryTabName)
            {
                OnAlarm(CurrentTab.History);
                
            }
        }

        public override void Close()
        {
            
        }

        public void SetTitle(string title)
        {
            _title = title;
        }

    }
}
