/*
 * Business-layer user lookup: forwards the username and password to a factory-created data-access
 * object and returns its result unchanged.
 */
using Message.DALFactory;
using Message.IDAL;

namespace Message.BLL
{
    public class user
    {

        private IUser dal = DataAccess.CreateUserInstance();

        public Message.Model.UserInfo GetUser(string username, string password)
        {
            return dal.GetUser(username, password);
        }




        
    }
}
