/*
 * Looks up a userinfo row that matches both username and password through a parameterized query.
 * It returns a UserInfo built from the row's first three columns, or null when no row matches.
 */
using Message.IDAL;
using System.Data.SqlClient;
using System.Data;
namespace Message.SQLServerDAL
{
	/// <summary>
	/// user 的摘要说明。
	/// </summary>
	class user:IUser

	{

		private const string SELECT_USER="SELECT * FROM userinfo WHERE username=@username and password=@password";

		#region IUser Members

		public Message.Model.UserInfo GetUser(string username, string password)
		{

			SqlParameter[] parms = new SqlParameter[]{
														 new SqlParameter("@username",SqlDbType.VarChar,50),
														 new SqlParameter("@password",SqlDbType.VarChar,50)
													 };
			parms[0].Value = username;
			parms[1].Value = password;
			using SqlDataReader dr=DBUtility.SQLHelper.ExecuteReader (DBUtility.SQLHelper.Conn,CommandType.Text,SELECT_USER,parms);
			if(dr.Read()){
				// SELECT * makes these positions follow the table's column order, and each of the
				// first three columns must hold a non-null string.
				return new Message.Model.UserInfo(dr.GetString(0),dr.GetString(1),dr.GetString(2));
			}
			return null;
		}

		#endregion
	}
}
