using Message.Model;

namespace Message.IDAL
{
    /// <summary>
    /// What a DAL's user class offers the BLL.
    /// </summary>
    public interface IUser
    {
        UserInfo GetUser(string username, string password);
    }
}
