// Stand-in for the chat client: the chat server can't be had here. One shared channel: what is
// sent reaches every listener, this process's own included.
using VideoOS.Platform.Messaging;

namespace Chat.Client
{
    public class ChatData
    {
        public string szIp;
        public string szData;
        public string szType;
    }

    public class ChatClient
    {
        private static readonly ChatClient _objInstance = new ChatClient();

        public static ChatClient GetInstance()
        {
            return _objInstance;
        }

        public event MessageReceiver ChatEvent;

        public void OnClickSend(ChatData chatData)
        {
            MessageReceiver handlers = ChatEvent;
            if (handlers != null)
            {
                handlers(new Message("Chat", chatData), null, null);
            }
        }
    }
}
