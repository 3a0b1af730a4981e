/*
 * Creates data-access objects at runtime by loading the assembly named in the MessageDAL setting
 * and instantiating its message or user type behind shared interfaces.
 */
using System.Reflection;
using System.Configuration;
using Message.IDAL;
namespace Message.DALFactory
{
	/// <summary>
	/// 抽象方法工厂,目的是为了实例化一个AccessDAL例子
	///当对多数据库操作时,我们只需按下面方式来生成一个数据库访问对象
    ///方式1: DataAccess.CreateUserInstance()
    ///方式2: IUser objUser=DataAccess.CreateUserInstance()
	/// </summary>
    public sealed class DataAccess
	{
		/// <summary>
		/// Read once, when the class is first used.
		/// </summary>
		private static readonly string path=ConfigurationManager.AppSettings["MessageDAL"];
  		

		public static IMessage CreateMessageInstance()
		{
			string className=path+".message";			
			// With setting "X", this loads assembly X and creates type "X.message"; if no such
			// type exists, null is returned.
			return (IMessage)Assembly.Load(path).CreateInstance(className);
		}
		public static IUser CreateUserInstance()
		{
			string className=path+".user";			
			return (IUser)Assembly.Load(path).CreateInstance(className);
		}
	}
}
