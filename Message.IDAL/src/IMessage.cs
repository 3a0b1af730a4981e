using Message.Model;

namespace Message.IDAL
{
    /// <summary>
    /// What a DAL's message class offers the BLL.
    /// </summary>
    public interface IMessage
    {
        messageInfo[] GetMessages();

        messageInfo GetMessage(int id);

        bool SetMessage(messageInfo UserInput);

        void DelMessage(int id);

        void ReplyMessage(int id, string content);
    }
}
