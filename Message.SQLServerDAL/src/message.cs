/*
 * Reads, adds, deletes and replies to guestbook messages in SQL Server for the IMessage interface,
 * going through SQLHelper with its shared connection setting. Listing and single lookups use
 * inline SQL read through a data reader. Deleting and replying call stored procedures. Each method
 * opens its own command, so no call order is needed between them.
 */
using Message.IDAL;
using Message.DBUtility;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
namespace Message.SQLServerDAL
{
	/// <summary>
	/// 留言数据操作Class
	/// </summary>
	public class message:IMessage
	{
		/// <summary>
		/// 得到单条留言的SQL语句
		/// </summary>
		private const string SELECT_MESSAGE="select message.id,message.content from message where id=@id";
		/// <summary>
		/// Left join pairs each message with the answer row whose id equals the message id, newest
		/// first; a message with no answer gets null in the last three columns.
		/// </summary>
		private const string SELECT_MESSAGES="select message.id,message.username,message.content,message.writetime,answer.id,answer.content,answer.answertime from message left join answer on message.id=answer.id order by writetime desc";
		/// <summary>
		/// 留言ID参数
		/// </summary>
		private const string	PARM_MESSAGEID="@id";
		/// <summary>
		/// 添加留言的SQL语句
		/// </summary>
		private const string INSERT_MESSAGE="insert into message(username,content) values(@username,@content)";
		/// <summary>
		/// 删除留言的SP名称
		/// </summary>
		private const string DELETE_MESSAGE="deletemessage";
		/// <summary>
		/// 回复留言方法的SP名称
		/// </summary>
		private const string REPLY_MESSAGE="reply";
		#region 处理DataReader者--调用SQLHelper及组织数据库访问业务逻辑的部分
		
		/// <summary>
		/// 得到留言表中的全部数据
		/// </summary>
		/// <returns>留言信息数组</returns>
		public Message.Model.messageInfo[] GetMessages()
		{
			ArrayList al=new ArrayList();
			using SqlDataReader dr=SQLHelper.ExecuteReader (SQLHelper.Conn,CommandType.Text,SELECT_MESSAGES);
			while(dr.Read()){
				// Column 4 is answer.id; null means the join found no answer, so only the
				// three-argument constructor is used, because GetInt32 or GetString on a null
				// column throws.
				if(!dr.IsDBNull(4)){//有回复
					using(Message.Model.messageInfo Info=new Message.Model.messageInfo(dr.GetInt32(0),dr.GetDateTime(3),
						dr.GetString(2),//留言内容
						dr.GetString(1),
						dr.GetInt32(4),dr.GetString(5),dr.GetDateTime(6))){
						al.Add(Info);
					}
				}
				else{
					using(Message.Model.messageInfo Info=new Message.Model.messageInfo(dr.GetInt32(0),dr.GetDateTime(3),
						dr.GetString(2),//留言内容
						dr.GetString(1))){
						al.Add(Info);
					}
				}
			}
			// An empty table gives a zero-length array, not null.
			return (Message.Model.messageInfo[])al.ToArray(typeof(Message.Model.messageInfo));//转换成需要的对象
		}

		/// <summary>
		/// 留言
		/// </summary>
		/// <param name="UserInput">客户输入</param>
		/// <returns>标识</returns>
		public bool SetMessage(Message.Model.messageInfo UserInput)
		{
			SqlParameter[] parms = new SqlParameter[]{
														 new SqlParameter("@username",SqlDbType.VarChar,50),
														 new SqlParameter("@content",SqlDbType.Text)
													 };
			parms[0].Value = UserInput.MessageUser;
			parms[1].Value = UserInput.MessageBody;
			// Returns true only when exactly one row was inserted.
			return SQLHelper.ExecuteNonQuery (SQLHelper.Conn,CommandType.Text,INSERT_MESSAGE,parms)==1;
		}

		/// <summary>
		/// 删除一条留言
		/// </summary>
		/// <param name="id">留言ID</param>
		public void DelMessage(int id)
		{
			SqlParameter parm=new SqlParameter(PARM_MESSAGEID,SqlDbType.Int,4);
			parm.Value=id;
			// The row count is discarded, so deleting an id that does not exist reports nothing to
			// the caller.
			SQLHelper.ExecuteNonQuery (SQLHelper.Conn,CommandType.StoredProcedure,DELETE_MESSAGE,parm);
		}
		/// <summary>
		/// 回复留言
		/// </summary>
		/// <param name="id">留言ID</param>
		/// <param name="content">回复内容</param>
		public void ReplyMessage(int id,string content)
		{
			SqlParameter[] parms = new SqlParameter[]{
														 new SqlParameter(PARM_MESSAGEID,SqlDbType.Int,4),
														 new SqlParameter("@content",SqlDbType.Text)
													 };
			parms[0].Value = id;
			parms[1].Value = content;

			// The stored procedure receives the message id and reply text; nothing is returned, so
			// the caller gets no sign of success.
			SQLHelper.ExecuteNonQuery (SQLHelper.Conn,CommandType.StoredProcedure,REPLY_MESSAGE,parms);

		}

		/// <summary>
		/// 实现IMessage的GetMessage方法
		/// </summary>
		/// <param name="id">留言ID</param>
		/// <returns>留言内容</returns>
		public Message.Model.messageInfo GetMessage(int id)
		{
			SqlParameter parm=new SqlParameter(PARM_MESSAGEID,SqlDbType.Int,4);
			parm.Value=id;
			using SqlDataReader dr= SQLHelper.ExecuteReader (SQLHelper.Conn,CommandType.Text,SELECT_MESSAGE,parm);
			if(dr.Read()){
				// Only id and content are selected, so the other fields of the returned object are
				// not set from the database.
				return new Message.Model.messageInfo(dr.GetInt32(0),dr.GetString(1));
			}
			// Null is returned when no message has this id.
			return null;
		}
		#endregion
	}
}
