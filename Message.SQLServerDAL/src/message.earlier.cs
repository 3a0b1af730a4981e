using System.Data;
using System.Data.SqlClient;
using Message.DBUtility;
using Message.Model;
using System.Collections;

namespace Message.SQLServerDAL
{
    public class message:Message.IDAL.IMessage 
    {
        private const string SELECT_MESSAGE = "select message.id,username,message.content,message.writetime,answer.content,answer,answertime from message left join answer on message.id=answer.id where id=@id";
        /// <summary>
        /// Left join keeps messages with no reply; for those the answer columns come back NULL.
        /// </summary>
        private const string SELECT_MESSAGES ="select message.id,message.username,message.content,message.writetime,answer.content,answer.answertime from message left join answer on message.id=answer.id";
        private const string PARM_MESSAGEID ="@id";
       
        public messageInfo[] GetMessages()
        {
            ArrayList arrList = new ArrayList();
            using SqlDataReader dr = SQLHelper.ExecuteReader(SQLHelper.Conn, CommandType.Text, SELECT_MESSAGES);
            // An empty result gives null, not an empty array, so callers must check for null.
            if(!dr.HasRows)
            {
                return null;
            }

            while(dr.Read())
            {
                // The constructor takes columns out of select order: id, writetime, content,
                // username, then the answer id (the message id it joins on), content and time;
                // a message with no reply has NULL answer columns and takes the constructor without them.
                using(Message.Model.messageInfo  messageInfo=dr.IsDBNull(4)?new  Message.Model.messageInfo(dr.GetInt32(0),dr.GetDateTime(3),dr.GetString(2),dr.GetString(1))
                    :new  Message.Model.messageInfo(dr.GetInt32(0),dr.GetDateTime(3),dr.GetString(2),dr.GetString(1),dr.GetInt32(0),dr.GetString(4),dr.GetDateTime(5)))
                {
                    arrList.Add(messageInfo);
                }
                
            }
            
            // The typed ToArray turns the ArrayList into a messageInfo array.
            return (messageInfo[])arrList.ToArray(typeof(messageInfo));
        }
    }
}
