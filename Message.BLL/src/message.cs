/*
 * Business layer for guestbook messages. Every method except CheckInput forwards directly to a
 * data-access object, which the factory creates once for each instance. CheckInput validates
 * content locally and never touches storage.
 */
using Message.DALFactory;
using Message.IDAL;

namespace Message.BLL
{
    public class message
    {

        private IMessage dal = Message.DALFactory.DataAccess.CreateMessageInstance();

        public Message.Model.messageInfo[] GetMessages()
        {
            return dal.GetMessages();
        }

        public Message.Model.messageInfo GetMessage(int id)
        {
            return dal.GetMessage(id);
        }

        /// <summary>
        /// Returns an error text to show the user, or null when the content is acceptable; username
        /// is not examined. For example, 9-character content gets the second message, while 10
        /// characters pass.
        /// </summary>
        public string CheckInput(string username,string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return "请输入你的留言";
            }
            else if(content.Length<10)
            {
                return "输入的文字太少";
            }

            return null;
        }
        /// <summary>
        /// 添加留言
        /// </summary>
        public bool SetMessage(Message.Model.messageInfo UserInput)
        {
            return dal.SetMessage(UserInput);
        }

        public void DelMessage(int id)
        {
            dal.DelMessage(id);
        }

        public void ReaplyMessage(int id,string content)
        {
            dal.ReplyMessage(id,content);
        }

    }
}
